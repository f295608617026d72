/*
 * Holds the DorroTorUI component's inspector references and private UI state, and drives the UI
 * from Unity's frame callbacks. Awake creates the shared ShareHelper. Start subscribes to the
 * ScreenshotManager save events and runs the setup steps in a fixed order. Update calls the
 * per-frame update of the menu, info menu, hotspot panel, airflow, title, AR camera, screenshot
 * UI, blur and turntable in that order, and LateUpdate does the AR camera's late step. OnGUI
 * redraws everything in layers on each GUI event, reading the times, flags and rects stored in the
 * fields below, such as those DorroTorMenu uses.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;


[System.Serializable]
public partial class DorroTorUI : MonoBehaviour {
    /// <summary>
    /// Kiosk mode sets arToggle in Start. In OnGUI it skips the info menu, paint-colour UI, 3D
    /// toggle and screenshot UI.
    /// </summary>
    public bool kioskMode;
    public Tracking[] trackingP13;
    private ScreenInformation si;
    public InteriorColours interiorColours;
    public ScreenshotManager screenshotManager;
    public CameraNavigation cameraNavigation;
    public PostRenderGlow postRenderGlow;
    [System.NonSerialized]
    public static ShareHelper helperScript;
    public bool showStartScene;
    public Camera arCamera;
    public GameObject ARCamera;
    public Blur blur;
    public GameObject cheapBlur;
    /// <summary>
    /// doBlur follows dorrotorMenuShow whenever the corner menu button is clicked.
    /// </summary>
    private bool doBlur;
    private float blurTime;
    /// <summary>
    /// Every icon in DorroTorMenu is drawn from this single texture, with a coordinate rect that
    /// GetCoords returns by name.
    /// </summary>
    private Texture2D buttonTextures;
    private Rect ButtonGreyCoords;
    private Rect ButtonWhiteCoords;
    private Rect DorroTorCoords;
    private Rect XrayCoords;
    private Rect TrimCoords;
    private Rect WheelsCoords;
    private Rect CalipersCoords;
    private Rect PaintCoords;
    private Rect DoorsCoords;
    private Rect AirflowCoords;
    private Rect InfoCoords;
    private Rect TCCoords;
    private Rect LocatorCoords;
    private Rect RegisterCoords;
    private Rect ComCoords;
    private Rect NodeCoords;
    private Rect LogoCoords;
    private Rect ColourCoords;
    private Rect Wheel1Coords;
    private Rect Wheel2Coords;
    private Rect Wheel3Coords;
    private Rect HotspotCoords;
    private Rect PanelCoords;
    private Rect FlowSelectCoords;
    private Rect MinusCoords;
    private Rect PlusCoords;
    private Rect CameraCoords;
    private Rect ConfigureCoords;
    private Rect CloseCoords;
    private Rect DiskCoords;
    private Rect FacebookCoords;
    private Rect TwitterCoords;
    private Rect BlackCoords;
    private Rect WhiteCoords;
    private Rect SilverCoords;
    private Rect StealthCoords;
    private Rect DiamondCoords;
    private Rect CamoCoords;
    private Rect CarbonIconCoords;
    private Rect CarbonCoords;
    private Rect NoCarbonCoords;
    private Rect InteriorBrownCoords;
    private Rect InteriorWhiteCoords;
    private Rect InteriorRedCoords;
    private Rect InteriorBlackCoords;
    public Language language;
    public GUISkin guiSkin;
    public Texture2D hotspotPanel;
    public Texture2D hotspotPanel_trans;
    public Texture2D hotspotPanel_tyres;
    public Texture2D video_duration_tex;
    public Texture2D mode_toggler;
    /// <summary>
    /// This is an empty GUIStyle created in SetupStyles and passed to GUI.Button, so a button draws
    /// nothing and acts only as a hit area.
    /// </summary>
    private GUIStyle invisible;
    /// <summary>
    /// The slider styles start null and are filled from GUI.skin the first time the paint page
    /// draws.
    /// </summary>
    private GUIStyle sliderBar;
    private GUIStyle sliderThumb;
    private DorroTorColour DorroTorColours;
    public Material DorroTorPaint;
    public Texture2D PaintAO;
    public GameObject caliper;
    public Material[] caliperMaterials;
    public int caliperMaterialID;
    [Header("Mirrors")]
    public Material mirror;
    [Header("Doors")]
    public bool hasDoors;
    public bool canGoInside;
    public GameObject car;
    public SkinnedMeshRenderer doorHinge;
    public GameObject doorseal;
    /// <summary>
    /// When this is set, the x-ray and airflow toggles in DorroTorMenu run OpenDoors.
    /// </summary>
    private bool openDoors;
    private float openDoorsTime;
    [Header("X-Ray")]
    public bool xrayModeOn;
    public XrayMode xrayMode;
    public GameObject techObjects;
    [Header("Carbon")]
    public bool carbonMode;
    public GameObject carbonModel;
    public GameObject nocarbonModel;
    public GameObject[] paintCarbons;
    public GameObject[] palladiumCarbons;
    public Material carbonOptonPaint;
    public Material carbonOptonPalladium;
    public Material carbonOptonCarbon;
    public GameObject[] carbonExterior;
    [Header("Wheels")]
    public WheelOption[] wheelOptions;
    public Material wheelMaterial_Silver;
    public Material wheelMaterial_Stealth;
    public Material wheelMaterial_DiamondA;
    public Material wheelMaterial_DiamondB;
    public Material wheelMaterial_filler;
    public Material wheelMaterial_hubs;
    public Texture2D wheelTextureHub_stealth;
    public Texture2D wheelTextureHub_other;
    [Header("Hotspots")]
    public Hotspot[] hotspots;
    [Header("Turntable")]
    public GameObject turnTable;
    [Header("Sounds")]
    public AudioSource buttonSound;
    public AudioSource engineSound;
    [Header("Background")]
    public GameObject backgroundGradient;
    [Header("Interiors")]
    public GameObject DorroTorDash;
    public GameObject DorroTorDoorTrim;
    public GameObject DorroTorSeat;
    public GameObject DorroTorSteeringWheel;
    public GameObject[] techObjects_low;
    public GameObject[] techObjects_high;
    public GameObject interiorWindow;
    public GameObject interiorDoorLWindow;
    public GameObject interiorDoorRWindow;
    public Material interior_glassTest;
    public Material interior_glassClear;
    public Material interior_glassBlack;
    public Material interiorLiner;
    public Material interiorRear;
    [Header("Airflow")]
    private bool airflowModeOn;
    public bool airflowX;
    public bool airflowReverse;
    private float airflowTime;
    public GameObject airflowObject;
    public GameObject airflowObjectGlow;
    private float airflowSpeed = 5f;
    private float airflowPulse = 0.5f;
    private float airflowPulse2 = 0.5f;
    public GameObject airflowWheelRotationFront;
    public GameObject airflowWheelRotationBack;
    public GameObject airflowRoad;
    private UniWebView _webView;
    private bool showWebView;
    private string _errorMessage;
    private bool press;
    private Vector3 press_pos;
    /// <summary>
    /// w and h are the screen size in pixels, refreshed at the start of every OnGUI call, and a is
    /// w / h. The menu layout is scaled from these values.
    /// </summary>
    private float w;
    private float h;
    private float a;
    private bool dorrotorMenuShow;
    /// <summary>
    /// DorroTorMenu branches only on the Discover and Explore values of this field.
    /// </summary>
    public DorrotorMenuMode dorrotorMenuMode;
    /// <summary>
    /// DorroTorMenu uses this time and the other animation times below as Lerp factors, which
    /// Mathf.Lerp and Color.Lerp clamp to 0..1.
    /// </summary>
    private float dorrotorMenuTime;
    private DorrotorExploreMode dorrotorExploreMode;
    private DorrotorDiscoverMode dorrotorDiscoverMode;
    private DorrotorDiscoverMode dorrotorLastDiscoverMode;
    private float dorrotorMenuExploreTime;
    private float dorrotorMenuExploreAirflowTime;
    private float dorrotorMenuExploreDoorsTime;
    private float dorrotorMenuExploreXrayTime;
    private float dorrotorMenuExploreCarbonTime;
    private float dorrotorMenuDiscoverTime;
    private int discoverMenuSpin;
    /// <summary>
    /// discoverModePaint is the first colour index of the seven shown on the paint page.
    /// discoverModePaintSelected is the chosen colour, which may lie outside that window.
    /// </summary>
    private int discoverModePaint;
    private int discoverModeCaliper;
    private int discoverModePaintSelected;
    private int discoverModeCaliperSelected;
    /// <summary>
    /// DorroTorMenu sets both values for each category, so these initial values hold only until its
    /// first Discover or Explore call.
    /// </summary>
    private int nodeStart = 1;
    private int nodeCount = 5;
    /// <summary>
    /// This time drives the radial unfolding. At 0, every node and button rect collapses onto
    /// dorrotorButtonRect.
    /// </summary>
    private float dorrotorDeepMenuTime;
    private bool dorrotorDeepMenuSwitch;
    private float dorrotorDeepPaintSwitchTime;
    private bool dorrotorDeepPaintSwitch;
    /// <summary>
    /// This flag chooses the rotation sign and which end slot fades during a paint or caliper page
    /// switch.
    /// </summary>
    private bool dorrotorDeepPaintSwitchDirectionUp;
    private bool dorrotorDeepPaintSwitchAuto;
    private float dorrotorDeepPaintSwitchAutoTime;
    private float dorrotorDeepPaintApplyTime;
    private bool dorrotorDeepPaintApply;
    private Rect dorrotorDeepPaintApplyRect;
    private Color dorrotorDeepPaintApplyColor;
    /// <summary>
    /// Rebuilt on every DorroTorMenu call and then shifted by the Discover animations; the node and
    /// button rects are derived from it.
    /// </summary>
    private Rect dorrotorButtonRect;
    /// <summary>
    /// There are sixteen node rects, two per radial spoke; the eight button rects that follow sit
    /// further out on the same spokes.
    /// </summary>
    private Rect dorrotorNodeA;
    private Rect dorrotorNodeB;
    private Rect dorrotorNodeC;
    private Rect dorrotorNodeD;
    private Rect dorrotorNodeE;
    private Rect dorrotorNodeF;
    private Rect dorrotorNodeG;
    private Rect dorrotorNodeH;
    private Rect dorrotorNodeI;
    private Rect dorrotorNodeJ;
    private Rect dorrotorNodeK;
    private Rect dorrotorNodeL;
    private Rect dorrotorNodeM;
    private Rect dorrotorNodeN;
    private Rect dorrotorNodeO;
    private Rect dorrotorNodeP;
    private Rect dorrotorButtonA;
    private Rect dorrotorButtonB;
    private Rect dorrotorButtonC;
    private Rect dorrotorButtonD;
    private Rect dorrotorButtonE;
    private Rect dorrotorButtonF;
    private Rect dorrotorButtonG;
    private Rect dorrotorButtonH;
    /// <summary>
    /// In Discover mode these category rects are copied from the button slots on each call. In
    /// Explore mode, only the x-ray rect is copied.
    /// </summary>
    private Rect dorrotorDoorsRect;
    private Rect dorrotorXrayRect;
    private Rect dorrotorAirflowRect;
    private Rect dorrotorPaintRect;
    private Rect dorrotorCalipersRect;
    private Rect dorrotorWheelsRect;
    private Rect dorrotorTrimRect;
    private Rect dorrotorCarbonRect;
    /// <summary>
    /// These are the staggered per-spoke times, recomputed from dorrotorDeepMenuTime whenever it is
    /// above 0.
    /// </summary>
    private float timeA;
    private float timeB;
    private float timeC;
    private float timeD;
    private float timeE;
    private float timeF;
    private float timeG;
    private float timeH;
    private bool temp_mode_switcher;
    private Color paintColour_select;
    private bool showHidePaintUI;
    private bool sendingEmail;
    /// <summary>
    /// SetupStyles allocates it with eight entries, so it stays null until Start has run.
    /// </summary>
    private bool[] activeNodes;
    private bool startTouch;
    private Vector3 lastTouch;
    private int lastTouchDir;
    /// <summary>
    /// This is a 1-based index into wheelOptions; DorroTorMenu subtracts 1 from it to find the
    /// highlighted slot.
    /// </summary>
    private int wheelOption = 1;
    private int wheelMaterialOption = 1;
    public float selectedWheelRotate;
    private bool setPaintSettings;
    private bool skipPaintSettings;
    private int lastInteriorResourceId;
    private Texture2D lastDash;
    private Texture2D lastTrim;
    private Texture2D lastSeat;
    private Texture2D lastSteer;
    private Cubemap lastMirror;
    private Rect infoButtonRect;
    private Rect infoNodeA;
    private Rect infoNodeB;
    private Rect infoNodeC;
    private Rect infoNodeD;
    private Rect infoNodeE;
    private Rect infoNodeF;
    private Rect infoNodeG;
    private Rect infoNodeH;
    private Rect infoNodeI;
    private Rect infoNodeJ;
    private Rect infoConfigRect;
    private Rect infoTCRect;
    private Rect infoLocatorRect;
    private Rect infoRegisterRect;
    private Rect infoComRect;
    private bool infoMenuShow;
    private float infoMenuTime;
    private float infoTimeA;
    private float infoTimeB;
    private float infoTimeC;
    private float infoTimeD;
    private float infoTimeE;
    private Rect webviewBarRect;
    private bool hotspotPanelShow;
    private float hotspotPanelTime;
    private float hotspotPulse;
    private RaycastHit hit;
    private LayerMask mask = 256;
    private Vector3 beginPos;
    private Vector3 cameraPos;
    private Quaternion cameraRot;
    private GUIStyle titleStyle;
    private GUIContent titleContent;
    private float titleFontSize;
    private GUIStyle infoStyle;
    private GUIContent infoContent;
    private float infoFontSize;
    private String info_text;
    private Hotspot info_hs;
    private bool info_update;
    private GUIStyle videoStyle;
    private GUIContent videoContent;
    private float videoFontSize;
    private String video_text;
    private bool video_update;
    private bool display_show;
    private float display_time;
    private float display_time_start;
    private String display_title;
    private bool display_update;
    private bool display_large;
    private float wheel_rotation_x;
    private GUIStyle ar3DStyle;
    private GUIContent ar3DContent;
    private float ar3DFontSize;
    private String ar3D_text;
    private bool ar3D_update;
    public bool allowInside;
    private bool arToggle;
    private bool arToggleStart;
    private bool arToggleEnd;
    private float arToggleTime;
    private Vector3 arToggleLastPos;
    private Quaternion arToggleLastRot;
    private Vector3 arToggleLastARPos;
    private Quaternion arToggleLastARRot;
    private bool arToggleInsideAsk;
    private bool arToggleInside;
    private float arToggleInsideDelay;
    private GameObject arToggleInsideCamera;
    private GameObject arToggleInsideEntryA;
    private GameObject arToggleInsideEntryB;
    private bool arToggleInsideStart;
    private bool arToggleInsideEnd;
    private float arToggleInsideTime = -0.2f;
    private Vector3 arToggleInsideLastPos;
    private Quaternion arToggleInsideLastRot;
    private Vector3 arToggleLastPosBack;
    public bool dollyOut;
    private bool takingScreenshot;
    private bool preScreenshot;
    private bool postScreenshot;
    private Texture2D screenshotImage;
    private bool savingImage;
    private bool savingImageSilent;
    private bool savedImage;
    private bool canPostImage;
    private bool facebookImage;
    private bool twitterImage;
    private Rect saveImagePostRect;
    private GUIStyle saveImagePostStyle;
    private GUIContent saveImagePostContent;
    private float saveImagePostFontSize;
    private bool initSaveStyles;
    private Rect screenshotNodeA;
    private Rect screenshotNodeB;
    private Rect screenshotNodeC;
    private Rect screenshotNodeD;
    private Rect screenshotNodeE;
    private Rect screenshotNodeF;
    private float screenshotTimeA;
    private float screenshotTimeB;
    private float screenshotTimeC;
    private Rect cameraRect;
    private Rect twitterRect;
    private Rect facebookRect;
    private Rect saveDiskRect;
    private Rect closeSSRect;
    private float takingScreenshotTime;
    private Vector3 turntable_starttouch;
    private Vector3 turntable_lasttouch;
    private bool turntable_startTouch;
    private float turntable_momentum;
    private bool doneInitialBlend;
    [Header("CamoBlend")]
    public float intitalBlendTimeFromCamo = 2f;
    /// <summary>
    /// Awake runs before Start, so helperScript is already set when setup begins.
    /// </summary>
    public virtual void Awake() {
        helperScript = new ShareHelper();
    }

    public virtual void Start() {
        // If an object tagged GetStarted is found, it is destroyed once this UI starts.
        GameObject getStarted = GameObject.FindWithTag("GetStarted");
        if(getStarted)
            Destroy(getStarted);
        // The save events are static on ScreenshotManager, so they are subscribed through the
        // class and not through the screenshotManager field.
        ScreenshotManager.ScreenshotFinishedSaving += new ScreenshotManager.ScreenshotFinishedDelegate(ScreenshotSaved); 
        ScreenshotManager.ImageFinishedSaving += new ScreenshotManager.ImageFinishedDelegate(ImageAssetSaved); 
        // This attaches the calling thread to the Java VM through JNI.
        AndroidJNI.AttachCurrentThread();
        // GetComponent returns null when this GameObject has no ScreenInformation.
        si = (ScreenInformation)GetComponent(typeof(ScreenInformation));
        // The setup order is textures, then styles (invisible and activeNodes), then the tagged
        // inside-camera objects, and then the carbon model lookup, which runs before
        // UpdateCarbonMode(false).
        SetupTextures();
        SetupStyles();
        SetupObjects();
        GetCarbonModel();
        UpdateCarbonMode(false);
        if(kioskMode)
            arToggle = true;
        // After setup, assets that are no longer referenced are unloaded and a full garbage
        // collection is forced, on every Start.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Turns on kiosk mode at runtime, matching what Start does when kioskMode is already set.
    /// </summary>
    public virtual void EnableKioskMode() {
        kioskMode = true;
        arToggle = true;
    }

    public virtual void Update() {
        // Update runs before OnGUI in each frame, so OnGUI draws from the times and flags these
        // methods change. postRenderGlow is called unconditionally, so it must be assigned.
        DorroTorMenuUpdate();
        InfoMenuUpdate();
        HotspotPanelUpdate();
        AirFlowUpdate();
        DisplayTitleUpdate();
        CameraARUpdate();
        ScreenshotUIUpdate();
        DoBlur();
        Turntable();
        postRenderGlow.PostRenderUpdate();
    }

    public virtual void LateUpdate() {
        CameraARLateUpdate();
    }

    public virtual void SetupStyles() {
        invisible = new GUIStyle();
        // activeNodes is created here with eight entries rather than in a field initialiser.
        activeNodes = new bool[8];
    }

    public virtual void SetupObjects() {
        // FindWithTag returns null when no active object has the tag, which leaves that field
        // null.
        arToggleInsideCamera = GameObject.FindWithTag("InsideCamera");
        arToggleInsideEntryA = GameObject.FindWithTag("InsideEntryA");
        arToggleInsideEntryB = GameObject.FindWithTag("InsideEntryB");
    }

    public virtual void OnGUI() {
        w = Screen.width;
        h = Screen.height;
        // OnGUI runs once per GUI event, which can be several times a frame, so these values are
        // refreshed on each pass. An h of 0 would make a infinite.
        a = w / h;
        // While a screenshot is being taken or prepared, the title, menus and web view are not
        // drawn.
        if(!takingScreenshot && !preScreenshot) {
            DisplayTitle();
            if(!showWebView) {
                GUI.enabled = true;
                GUI.color = Color.white;
                // With the hotspot panel open, the menus beneath are drawn at half alpha with
                // GUI.enabled off, so they show but take no clicks. This reset-then-dim block is
                // repeated before each group, because an earlier group may leave GUI.color or
                // GUI.enabled changed.
                if(hotspotPanelShow) {
                    GUI.color = new Color(1, 1, 1, 0.5f);
                    GUI.enabled = false;
                }
                DorroTorMenu();
                if(!kioskMode) {
                    GUI.enabled = true;
                    GUI.color = Color.white;
                    if(hotspotPanelShow) {
                        GUI.color = new Color(1, 1, 1, 0.5f);
                        GUI.enabled = false;
                    }
                    InfoMenu();
                    PaintColourUI();
                }
                // The airflow overlay takes airflowTime as its alpha. It is drawn only when the
                // info menu and hotspot panel are closed.
                if(airflowModeOn && !infoMenuShow && !hotspotPanelShow) {
                    GUI.enabled = true;
                    GUI.color = new Color(1, 1, 1, airflowTime);
                    AirFlowUI();
                }
                if(!kioskMode) {
                    GUI.enabled = true;
                    GUI.color = Color.white;
                    if(hotspotPanelShow) {
                        GUI.color = new Color(1, 1, 1, 0.5f);
                        GUI.enabled = false;
                    }
                    Toggle3DUI();
                }
            }
            // An open web view replaces the menus entirely.
            if(showWebView) {
                WebviewUI();
            }
        }
        if(!showWebView) {
            // The logo is hidden while takingScreenshot is set and while the hotspot panel is
            // open, but it is still drawn while only preScreenshot is set.
            if(!takingScreenshot && !hotspotPanelShow) GUI.DrawTextureWithTexCoords(new Rect(w - w * 0.19f, w * 0.03f, w * 0.16f, w * 0.04f), buttonTextures, GetCoords("Logo"));
            if(!kioskMode) {
                GUI.enabled = true;
                GUI.color = Color.white;
                if(hotspotPanelShow) {
                    GUI.color = new Color(1, 1, 1, 0.5f);
                    GUI.enabled = false;
                }
                // The screenshot UI is outside the capture check above, so it is drawn while
                // takingScreenshot is set too.
                ScreenshotUI();
            }
        }
        // Restores the default GUI state at the end of the frame so the next OnGUI pass starts
        // from white and enabled, and draws the hotspot panel on top of every menu, in kiosk mode
        // too. This is skipped during screenshot capture, matching the block at the top.
        if(!takingScreenshot && !preScreenshot) {
            GUI.enabled = true;
            GUI.color = Color.white;
            HotspotPanel();
        }
    }
}
