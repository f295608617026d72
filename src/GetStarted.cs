/*
 * Draws a start panel with immediate-mode GUI, placing every rectangle as a fraction of the
 * current screen size. Start sets the language, begins the entry-scene camera feed and a held-back
 * scene load, then flags the styles for rebuilding. OnGUI re-fits fonts through si when flagged or
 * when the resolution changes. The second button either releases the held scene load or clears
 * dorroTorUI.showStartScene. Update advances a fading title that OnGUI draws, and ShowWebView
 * swaps the panel for an embedded page with its own bar and close button.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Opening panel for both the AR entry scene and the main scene. In the entry scene it runs the
/// camera preview and preloads the car scene. In the main scene it is drawn only while dorroTorUI
/// asks for it.
/// </summary>
[System.Serializable]
public class GetStarted : MonoBehaviour {
    
    /// <summary>
    /// Chooses between the two behaviours throughout: the entry scene runs the camera and scene
    /// preload, while the main scene defers to dorroTorUI and uses its button sound.
    /// </summary>
    public bool isMainScene;
    
    /// <summary>
    /// Read only in the main scene, for showStartScene and buttonSound.
    /// </summary>
    public DorroTorUI dorroTorUI;
    /// <summary>
    /// Supplies resolution-change tracking, font fitting, colours and tinted drawing helpers used
    /// by every draw call here.
    /// </summary>
    public ScreenInformation si;

    public GUISkin guiSkin;

    public float fadeIn;
    /// <summary>
    /// Copied into startWait by StartLoadingLevel; neither value is read anywhere else in this
    /// class.
    /// </summary>
    public float wait = 5;
    public float alpha;
    private float startWait;
    public AudioSource buttonSound;

    /// <summary>
    /// Picks which of the three localised string sets the Init methods and the connection warning
    /// use.
    /// </summary>
    public Language language;

    /// <summary>
    /// Screen width, height and aspect, refreshed at the start of each OnGUI pass and reused by
    /// DisplayTitle and WebviewUI.
    /// </summary>
    private float w, h, a;
    /// <summary>
    /// A bare style with no background, so the buttons drawn with it are invisible hit areas laid
    /// over the boxes and labels beneath them.
    /// </summary>
    GUIStyle invisible;

    /// <summary>
    /// Created and started in Start only when not in the main scene; the second button stops it, so
    /// that path relies on Start having run in the entry scene.
    /// </summary>
    private WebCamTexture webcamTexture;
    public GameObject backgroundPlane;

    /// <summary>
    /// Runs as a coroutine, so in the entry scene the style flag and texture setup come after the
    /// one-second wait, while the main scene does them at once.
    /// </summary>
    public IEnumerator Start() {
        // set default language to English
        language = Language.en;

        invisible = new GUIStyle();

        // Start level loading coroutine
        if (!isMainScene) {
            // Started first so the scene load and the permission request run alongside the camera
            // setup below.
            StartCoroutine(StartLoadingLevel());

            // The plane is hidden while the new camera texture starts and is shown again one
            // second later.
            backgroundPlane.renderer.enabled = false;
            webcamTexture = new WebCamTexture();
            webcamTexture.Play();
            backgroundPlane.renderer.material.mainTexture = webcamTexture;
            yield return new WaitForSeconds(1f);
            backgroundPlane.renderer.enabled = true;
        }

        // Makes the next OnGUI rebuild all styles and fonts, because the language was set above.
        started_update = true;

        // Must run before DisplayTitle or WebviewUI draw, since they read buttonTextures and the
        // atlas rectangles set here.
        SetupTextures();
    }

    /// <summary>
    /// The pending scene load; it stays paused before activation until the second button sets
    /// allowSceneActivation in the entry scene.
    /// </summary>
    private AsyncOperation async;

    /// <summary>
    /// Starts the preload, then asks for camera permission only if it is not already granted,
    /// waiting for the user's answer.
    /// </summary>
    public IEnumerator StartLoadingLevel() {
        startWait = wait;
        StartCoroutine(LoadLevel());
        if (!Application.HasUserAuthorization(UserAuthorization.WebCam)) {
            yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        }
        
    }

    // Load the level
    public IEnumerator LoadLevel() {
        // Loads the car scene in the background. The scene switch happens only when
        // allowSceneActivation becomes true.
        async = Application.LoadLevelAsync("DorroTor650S");
        // With activation off, the operation does not complete and the yield below keeps waiting
        // until the button allows it.
        async.allowSceneActivation = false;

        yield return async;
    }
    
    private GUIStyle titleStyle;
    private GUIContent titleContent;
    private float titleFontSize;
    private string title_text;

    /// <summary>
    /// Copies the skin's "Title" style so later font-size changes do not alter the shared skin. The
    /// previous size is kept in titleFontSize until it is re-fitted.
    /// </summary>
    public void InitTitleStyles() {
        titleStyle = new GUIStyle(guiSkin.GetStyle("Title"));
        titleStyle.alignment = TextAnchor.UpperLeft;
        titleFontSize = titleStyle.fontSize;
        titleContent = new GUIContent("DorroTor 650S");
    }

    private GUIStyle textStyle;
    private GUIContent textContent;
    private GUIContent textContentMain;
    private float textFontSize;
    private string text_text;

    /// <summary>
    /// Builds fresh copies of the text style and contents. A language outside these three leaves
    /// the previous contents in place.
    /// </summary>
    public void InitTextStyles() {
        textStyle = new GUIStyle(guiSkin.GetStyle("Info"));
        textStyle.alignment = TextAnchor.UpperLeft;
        textFontSize = textStyle.fontSize;
        if(language == Language.en) {
            // textContent is the entry-scene body and textContentMain the main-scene body; OnGUI
            // picks one by isMainScene.
            textContent = new GUIContent(textContentEn);
            textContentMain = new GUIContent(textContentMainEn);
        } else if(language == Language.cn) {
            textContent = new GUIContent(textContentCn);
            textContentMain = new GUIContent(textContentMainCn);
        } else if (language == Language.de) {
            textContent = new GUIContent(textContentDe);
            textContentMain = new GUIContent(textContentMainDe);
        }
    }
    
    private GUIStyle buttonStyle;
    private GUIContent buttonContent;
    private GUIContent getTheMarkerContent;

    private float buttonFontSize;
    private string button_text;

    /// <summary>
    /// The second button's label depends on the scene: the "get started" text in the main scene and
    /// the "continue" text in the entry scene. The first button's label is the same in both.
    /// </summary>
    public void InitButtonStyles() {
        buttonStyle = new GUIStyle(guiSkin.GetStyle("start_button"));
        buttonFontSize = buttonStyle.fontSize;
        if(language == Language.en) {
            buttonContent = new GUIContent( isMainScene ? getStartedEn : continueEn );
            getTheMarkerContent = new GUIContent(getTheMarkerEn);
        } else if(language == Language.cn) {
            buttonContent = new GUIContent( isMainScene ? getStartedCn : continueCn );
            getTheMarkerContent = new GUIContent(getTheMarkerCn);
        } else if (language == Language.de) {
            buttonContent = new GUIContent(isMainScene ? getStartedDe : continueDe);
            getTheMarkerContent = new GUIContent(getTheMarkerDe);
        }
    }
    
    // True when the style info is to be updated.
    public bool started_update;
    // Localised text content
    public string textContentEn;
    public string textContentMainEn;
    public string textContentCn;
    public string textContentMainCn;
    public string textContentDe;
    public string textContentMainDe;
    public string getTheMarkerEn;
    public string getStartedEn;
    public string continueEn;
    public string getTheMarkerCn;
    public string getStartedCn;
    public string continueCn;
    public string getTheMarkerDe;
    public string getStartedDe;
    public string continueDe;
    
    /// <summary>
    /// Advances the fading title timer once per frame, separately from OnGUI, so the fade follows
    /// game time rather than GUI event count.
    /// </summary>
    public void Update() {
        DisplayTitleUpdate();
    }
    
    /// <summary>
    /// OnGUI assigns true on every pass before testing it.
    /// </summary>
    public bool isiPad;

    public void OnGUI() {
        // Sizes are read every pass so all rectangles follow resizes and orientation changes.
        w = Screen.width;
        h = Screen.height;
        a = w/h;

        // Resets the GUI colour to full opacity at the start of each pass, using a local that
        // hides the alpha field.
        float alpha = 1f;

        Color originalColor = GUI.color;
        originalColor.a = alpha;
        GUI.color = originalColor;
        
        // Set before the early return so any later GUI code in this pass uses this skin.
        GUI.skin = guiSkin;
        
        if (isMainScene) {
            // only display this screen when needed.
            if (!dorroTorUI.showStartScene) return;
        }

        // DisplayTitle clears the resolution change, so the panel reads it first.
        bool resChanged = si.resChanged;
        // The fading title is drawn only in the entry scene, behind the panel drawn below.
        if (!isMainScene) {
            DisplayTitle();
        }

        // First rectangle coords
        Rect panelRect = new Rect(w*0.264f, h*0.231f, w*0.472f, h*0.538f);
        // The outline is the panel grown by 12 pixels on each side. At 1024×768 the panel is about
        // (270, 177, 483, 413) and the outline about (258, 165, 507, 437).
        Rect panelOutlineRect = new Rect(w*0.264f-12, h*0.231f-12, w*0.472f+24, h*0.538f+24);
        // Title rect coords
        Rect titleRect = new Rect(w*0.3f, h*0.28f, w*0.4f, h*0.1f);
        // Main rect coords
        Rect mainRect = new Rect(w*0.3f, h*0.45f, w*0.4f, h*0.11f);
        // Button 1 rect coords
        Rect button1Rect = new Rect(w*0.3f, h*0.6f, w*0.231f, h*0.052f);
        // Button 2 rect coords
        Rect button2Rect = new Rect(w*0.3f, h*0.66f, w*0.231f, h*0.052f); 
        // Orange square coords
        Rect orangeLineRect = new Rect(w*0.3f, h*0.27f, w*0.3f, w/1024f);
        // Grey square coords
        Rect greyLineRect = new Rect(w*0.3f, h*0.41f, w*0.3f, w/1024f);
        // Button width scale
        float buttonWidthScale = 0.7f;
        // Button height scale
        float buttonHeightScale = 0.7f;

        // The layout below is laid out for the tablet proportions; the block after it holds a
        // wider alternative.
        isiPad = true;
        // Use alternative coords when not on iPad
        if(!isiPad) {
            // First rectangle coords
            panelRect = new Rect(w*0.164f, h*0.131f, w*0.672f, h*0.738f);
            // In the alternative layout the panel covers about two thirds of the screen and the
            // two buttons sit side by side instead of stacked.
            panelOutlineRect = new Rect(w*0.164f-12, h*0.131f-12, w*0.672f+24, h*0.738f+24);
            // Title rect coords
            titleRect = new Rect(w*0.2f, h*0.18f, w*0.6f, h*0.12f);
            // Main rect coords
            mainRect = new Rect(w*0.2f, h*0.32f, w*0.6f, h*0.25f);
            // Button 1 rect coords
            button1Rect = new Rect(w*0.2f, h*0.64f, w*0.25f, h*0.132f);
            // Button 2 rect coords
            button2Rect = new Rect(w*0.55f, h*0.64f, w*0.25f, h*0.132f);
            // Orange square coords
            orangeLineRect = new Rect(w*0.2f, h*0.17f, w*0.6f, w/1024f);
            // Grey square coords
            greyLineRect = new Rect(w*0.2f, h*0.31f, w*0.6f, w/1024f);
            // Button width scale
            buttonWidthScale = 0.9f;
            // Button height scale
            buttonHeightScale = 1.0f;
        }

        // Fonts are fitted only on the first pass after Start or after a resolution change, not
        // every frame, because fitting measures text repeatedly.
        if (resChanged || started_update) {
            InitTitleStyles();
            InitTextStyles();
            InitButtonStyles();

            // Each fitted size is written back into the copied style so the draws below use it.
            titleFontSize = si.CalculateIdealMaximumFontSize(titleStyle, titleContent, titleRect.width, titleRect.height, true);
            titleStyle.fontSize = (int)titleFontSize;
            if (isMainScene) {
                textFontSize = si.CalculateIdealMaximumFontSize(textStyle, textContentMain, mainRect.width, mainRect.height, false);
                textStyle.fontSize = (int)textFontSize;
            } else {
                textFontSize = si.CalculateIdealMaximumFontSize(textStyle, textContent, mainRect.width, mainRect.height, false);
                textStyle.fontSize = (int)textFontSize;
            }
            // The button font is fitted to the first button's label in a 70% inner area, and the
            // second button reuses it, so both labels share one size.
            buttonFontSize = si.CalculateIdealMaximumFontSize(buttonStyle, getTheMarkerContent, (button1Rect.width*buttonWidthScale), (button1Rect.height*buttonHeightScale), true);
            buttonStyle.fontSize = (int)buttonFontSize;

            // Cleared only after every style is rebuilt, so a later resolution change is the only
            // other trigger.
            started_update = false;
        }
        
        // While the web view is active the panel is replaced entirely by the web view bar.
        if (showWebView) {
            WebviewUI();
        } else {
            // MAIN CONTENT ///////////////////////////////////////////////////////////////
            // Box around main content
            GUI.Box(panelOutlineRect, string.Empty, "border");
            // BG box for main content
            GUI.Box(panelRect, string.Empty, "white_box");
            // Title rect label
            si.DrawTextWithColour(titleRect, titleContent, titleStyle, si.mcorange);
            // Orange square
            si.DrawBoxWithColour(orangeLineRect, "white_box", si.mcorange);
            // Grey square
            si.DrawBoxWithColour(greyLineRect, "white_box", si.dark_grey);
            // Main Rect label
            if (isMainScene) {
                // The main scene shows the main-scene body text and the entry scene shows its own.
                si.DrawTextWithColour(mainRect, textContentMain, textStyle, si.dark_grey);
            } else {
                si.DrawTextWithColour(mainRect, textContent, textStyle, si.dark_grey);
            }

            // Forces full opacity again before the buttons, in case a draw above changed
            // GUI.color.
            alpha = 1f;
            originalColor = GUI.color;
            originalColor.a = alpha;
            GUI.color = originalColor;
            // The visible button is an orange box plus a white label, with an invisible GUI.Button
            // over the same rectangle taking the click.
            GUI.Box(button1Rect, string.Empty, "orange_box");
            si.DrawTextWithColour(button1Rect, getTheMarkerContent, buttonStyle, Color.white);
            if (GUI.Button(button1Rect, string.Empty, invisible)) {
                if (isMainScene) {
                    // Each scene plays its own sound source: the main scene uses dorroTorUI's and
                    // the entry scene uses the field here.
                    dorroTorUI.buttonSound.Play();
                } else {
                    buttonSound.Play();
                }
                // Opens an external page in the system browser.
                Application.OpenURL("http://cars.example/app-ar-markers.html");
            }

            GUI.Box(button2Rect, string.Empty, "orange_box");
            si.DrawTextWithColour(button2Rect, buttonContent, buttonStyle, Color.white);
            if (GUI.Button(button2Rect, string.Empty, invisible)) {
                if (isMainScene) {
                    dorroTorUI.buttonSound.Play();
                    // Toggling the flag to false makes the early return above skip the panel from
                    // the next pass.
                    dorroTorUI.showStartScene = !dorroTorUI.showStartScene;
                } else {
                    buttonSound.Play();
                    // The camera is stopped before the preloaded scene is allowed to activate.
                    webcamTexture.Stop();
                    // Lets the paused background load finish and switch to the car scene.
                    async.allowSceneActivation = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Shorthand for a small title with no delay: the fade starts at once.
    /// </summary>
    public void SetDisplayTitle(string title) {
        SetDisplayTitle(title, 0f, false);
    }
    
    /// <summary>
    /// State shared by SetDisplayTitle, DisplayTitleUpdate and DisplayTitle: the visible flag, the
    /// timer and its start value, the text, a re-fit request and the panel size.
    /// </summary>
    public bool display_show;
    public float display_time;
    public float display_time_start;
    public string display_title;
    public bool display_update;
    public bool display_large;

    /// <summary>
    /// Stores the title upper-cased and starts the timer at -newTime. With newTime 3 the timer runs
    /// from -3 up to 6 at twice real time, so the title lasts 4.5 seconds.
    /// </summary>
    public void SetDisplayTitle(string title, float newTime, bool large) {
        display_title = title.ToUpper();
        display_time = -newTime;
        display_time_start = -newTime;
        display_show = true;
        // Requests a font re-fit for the new text on the next DisplayTitle pass.
        display_update = true;
        display_large = large;
    }

    public void DisplayTitleUpdate() {
        if (display_show) {
            // The timer advances at twice game time and is held within -24 to 6, so a start delay
            // beyond 24 is shortened to 24.
            display_time = Mathf.Clamp(display_time + Time.deltaTime*2f, -24f, 6f);
            // The exact comparison works because the clamp lands the value on 6 exactly.
            if (display_time == 6)
                display_show = false;
        } else {
            // While hidden the timer is held at zero.
            display_time = 0;
        }
    }

    private GUIStyle dtitleStyle;
    private GUIContent dtitleContent;
    private float dtitleFontSize;

    /// <summary>
    /// Copies the "Title" style, like InitTitleStyles, but leaves its alignment unchanged.
    /// </summary>
    public void InitDTitleStyles() {
        dtitleStyle = new GUIStyle(guiSkin.GetStyle("Title"));
        dtitleFontSize = dtitleStyle.fontSize;
        dtitleContent = new GUIContent(display_title);
    }

    /// <summary>
    /// Draws the fading title over a band across the middle of the screen, or over the whole screen
    /// when display_large is set.
    /// </summary>
    public void DisplayTitle() {
        if (display_show) {
            Color originalColor = GUI.color;

            if (display_time < 5) {
                // The fade-in alpha is the time elapsed since start. With a start of -3, the alpha
                // is 0.5 when the timer reaches -2.5 and 1 at -2, a quarter and half a second in.
                float timeCalc = display_time - display_time_start;
                Color newColor = GUI.color;
                newColor.a = timeCalc;
                GUI.color = newColor;
            } else {
                // Over the last timer unit the alpha falls from 1.01 at 5 to 0.01 at 6, which is
                // half a real second.
                float newAlpha = 6.01f - display_time;
                Color newColor = GUI.color;
                newColor.a = newAlpha;
                GUI.color = newColor;
            }

            // The band is 16% of the screen height, centred vertically: at height 768 it spans y
            // 322.56 to 445.44.
            Rect textBox = new Rect(0, h/2-h*0.08f, w, h*0.16f);

            if (display_large) {
                // Stretches the atlas "Panel" cell over the whole screen for large titles.
                GUI.DrawTextureWithTexCoords (new Rect(0, 0, w, h), buttonTextures, GetCoords("Panel"));
            } else {
                GUI.DrawTextureWithTexCoords (textBox, buttonTextures, GetCoords("Panel"));
            }

            // Re-fits the title font to 80% of the band height when the text changes or the
            // resolution changes.
            if (si.resChanged || display_update) {
                InitDTitleStyles();
                dtitleFontSize = si.CalculateIdealMaximumFontSize(dtitleStyle, new GUIContent(display_title), textBox.width, textBox.height*0.8f, true);
                dtitleStyle.fontSize = (int)dtitleFontSize;
                display_update = false;
                // Clears the resolution flag in si, which is why OnGUI reads it before calling
                // this method.
                si.ResChangeUpdatesMade();
            }
            GUI.Label(textBox, new GUIContent(display_title), dtitleStyle);
            // Restores the colour saved before the fade so later draws are not faded.
            GUI.color = originalColor;
        }
    }
    
    /// <summary>
    /// The web view component, if any. It is created on demand by ShowWebView and set to null
    /// whenever it is closed or destroyed.
    /// </summary>
    private UniWebView _webView;
    private bool showWebView;
    private string _errorMessage;
    private Rect webviewBarRect;

    /// <summary>
    /// Marks the web view active so OnGUI draws the bar, then loads the page hidden. OnLoadComplete
    /// shows it on success. A separate request then checks the connection.
    /// </summary>
    public IEnumerator ShowWebView(string url) {
        showWebView = true;

        _webView = GetComponent<UniWebView>();
        // Handlers are attached only when the component is newly added, so an existing component
        // keeps the handlers it already has.
        if (_webView == null) {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        }
        _webView.url = url;
        // The page stays hidden until OnLoadComplete calls Show, so failed loads are never
        // displayed.
        _webView.autoShowWhenLoadComplete = false;
        _webView.Load();

        _errorMessage = null;
        if (_webView.toolBarShow) {
            _webView.HideToolBar(true);
        }

        // A fixed request used only to test connectivity. Any error closes the web view and shows
        // a large warning for 4.5 seconds.
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null) {
            if (language == Language.en) {
                SetDisplayTitle("INTERNET CONNECTION REQUIRED", 3f, true);
            } else if (language == Language.cn) {
                SetDisplayTitle("INTERNET CONNECTION REQUIRED", 3f, true);
            } else if (language == Language.de) {
                SetDisplayTitle("INTERNET CONNECTION REQUIRED", 3f, true);
            }
            showWebView = false;
            CloseWebView();
        }

    }

    /// <summary>
    /// Hides the view, detaches all five handlers and destroys the component. It expects _webView
    /// to be set.
    /// </summary>
    public void CloseWebView() {
        _webView.Hide();
        _webView.OnReceivedMessage -= OnReceivedMessage;
        _webView.OnLoadComplete -= OnLoadComplete;
        _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
        Destroy(_webView);
        _webView = null;
    }

    public void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
        // Any title still fading is hidden once the page finishes loading, whether or not the load
        // succeeded.
        display_show = false;
        if (success) {
            webView.Show();
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            // The error text is stored here but not read anywhere else in this class.
            _errorMessage = errorMessage;
        }
    }

    /// <summary>
    /// A message whose path is "close" tears the view down and returns the GUI to the panel.
    /// </summary>
    public void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
        Debug.Log(message.rawMessage);
        if (string.Equals(message.path, "close")) {
            webView.Hide ();
            // Clean the local reference to this webview.
            Destroy (webView);
            // The handlers are detached from the passed view after Destroy is called. The C#
            // reference stays usable for this because Destroy takes effect at the end of the
            // frame.
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
            _webView = null;
            showWebView = false;
        }
    }

    /// <summary>
    /// Requires an open web view, since it calls through _webView without checking it.
    /// </summary>
    public void ShowAlertInWebview(float time, bool first) {
        // Only the first call sends the script. The time is written with a decimal point whatever
        // the device's locale.
        if (first) _webView.EvaluatingJavaScript("sample(" + time.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
    }

    public void OnEvalJavaScriptFinished(UniWebView webView, string result) {
        Debug.Log("js result: " + result);
    }

    /// <summary>
    /// Allows the close only for the view this class holds, clearing its state. Any other view is
    /// refused.
    /// </summary>
    public bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView) {
            _webView = null;
            showWebView = false;
            return true;
        }
        return false;
    }

    public UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
        if (orientation == UniWebViewOrientation.Portrait) {
            // Both orientations reserve a top inset of 6% of the screen width, matching the bar
            // height WebviewUI draws. At 1024 pixels wide this is 61 pixels.
            return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenWidth * 0.06f), 0, 0, 0);
        } else {
            return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenWidth * 0.06f), 0, 0, 0);
        }
    }

    /// <summary>
    /// Draws a black bar across the top, the atlas logo and a close button. The page sits below the
    /// bar because of the inset above.
    /// </summary>
    public void WebviewUI() {
        webviewBarRect = new Rect(0, 0, w, w*0.06f);
        si.DrawTextureWithTexCoordsColor(webviewBarRect, buttonTextures, GetCoords("White"), Color.black);
        GUI.DrawTextureWithTexCoords(new Rect(w*0.05f, w*0.01f, w*0.16f, w*0.04f), buttonTextures, GetCoords("Logo"));
        // The close button is 5% of the width square, placed 8% in from the right edge. At width
        // 1024 it is about 51 pixels wide at x 942.
        Rect btn = new Rect(w-w*0.08f, w*0.0025f, w*0.05f, w*0.05f);
        si.DrawTextureWithTexCoordsColor(btn, buttonTextures, GetCoords("ButtonWhite"), Color.white);
        si.DrawTextureWithTexCoordsColor(btn, buttonTextures, GetCoords("Close"), Color.black);  
        // The clickable area is twice the drawn button's size around the same centre, for easier
        // tapping.
        btn = UpsizeRect(btn, 2f);
        if (GUI.Button(btn, string.Empty, invisible)) {
            display_show = false;
            showWebView = false;
            CloseWebView();
        }
    }

    /// <summary>
    /// Scales a rectangle about its centre. For (100, 10, 50, 50) with scale 2 the result is (75,
    /// -15, 100, 100), still centred at (125, 35).
    /// </summary>
    public Rect UpsizeRect(Rect rect, float scale) {
        rect = new Rect(rect.x-rect.width*(scale/2)+rect.width/2, rect.y-rect.height*(scale/2)+rect.height/2, rect.width*scale, rect.height*scale);
        return rect;
    }
    
    /* Texturing */
    private Texture2D buttonTextures;
    /// <summary>
    /// Atlas rectangles in normalised texture coordinates, filled by SetupTextures and looked up by
    /// name through GetCoords.
    /// </summary>
    private Rect ButtonGreyCoords, ButtonWhiteCoords;
    private Rect DorroTorCoords, XrayCoords, TrimCoords, WheelsCoords, CalipersCoords, PaintCoords, DoorsCoords, AirflowCoords, InfoCoords, TCCoords;
    private Rect LocatorCoords, RegisterCoords, ComCoords, NodeCoords, LogoCoords, ColourCoords, Wheel1Coords, Wheel2Coords, Wheel3Coords;
    private Rect HotspotCoords, PanelCoords, FlowSelectCoords, MinusCoords, PlusCoords, CameraCoords, ConfigureCoords, CloseCoords, DiskCoords, FacebookCoords, TwitterCoords;
    private Rect BlackCoords, WhiteCoords, SilverCoords, StealthCoords, DiamondCoords, CamoCoords;
    
    /// <summary>
    /// Loads the full atlas on screens wider than 1136 pixels and the smaller one otherwise. Both
    /// share the same layout of cells.
    /// </summary>
    public void SetupTextures() {
        if (Screen.width > 1136) {
            buttonTextures = (Texture2D) Resources.Load("UI_buttons", typeof(Texture2D));
        } else {
            buttonTextures = (Texture2D) Resources.Load("UI_buttons_1k", typeof(Texture2D));
        }

        // Each entry is (x, y, width, height) as a fraction of the atlas, measured from the
        // bottom-left. Cells are a quarter, an eighth or a sixteenth of the atlas wide.
        ButtonGreyCoords = new Rect(0.0f, 0.75f, 0.25f, 0.25f);
        ButtonWhiteCoords = new Rect(0.0f, 0.5f, 0.25f, 0.25f);
        DorroTorCoords = new Rect(0.25f, 0.875f, 0.125f, 0.125f);
        XrayCoords = new Rect(0.25f, 0.75f, 0.125f, 0.125f);
        TrimCoords = new Rect(0.25f, 0.625f, 0.125f, 0.125f);
        WheelsCoords = new Rect(0.25f, 0.5f, 0.125f, 0.125f);
        CalipersCoords = new Rect(0.375f, 0.875f, 0.125f, 0.125f);
        PaintCoords = new Rect(0.375f, 0.75f, 0.125f, 0.125f);
        DoorsCoords = new Rect(0.375f, 0.625f, 0.125f, 0.125f);
        AirflowCoords = new Rect(0.375f, 0.5f, 0.125f, 0.125f);
        TCCoords = new Rect(0.5f, 0.875f, 0.125f, 0.125f);
        LocatorCoords = new Rect(0.5f, 0.75f, 0.125f, 0.125f);
        RegisterCoords = new Rect(0.5f, 0.625f, 0.125f, 0.125f);
        ComCoords = new Rect(0.5f, 0.5f, 0.125f, 0.125f);
        InfoCoords = new Rect(0.625f, 0.875f, 0.125f, 0.125f);
        NodeCoords = new Rect(0.625f, 0.75f, 0.125f, 0.125f);
        LogoCoords = new Rect(0.0f, 0.0f, 1.0f, 0.25f);
        ColourCoords = new Rect(0.0f, 0.25f, 0.25f, 0.25f);
        Wheel1Coords = new Rect(0.25f, 0.375f, 0.125f, 0.125f);
        Wheel2Coords = new Rect(0.375f, 0.375f, 0.125f, 0.125f);
        Wheel3Coords = new Rect(0.5f, 0.375f, 0.125f, 0.125f);
        HotspotCoords = new Rect(0.625f, 0.625f, 0.125f, 0.125f);
        // This one lies just inside the eighth-size cell at (0.625, 0.5) rather than on its edges.
        PanelCoords = new Rect(0.626f, 0.501f, 0.124f, 0.124f);
        FlowSelectCoords = new Rect(0.75f, 0.875f, 0.125f, 0.125f);
        MinusCoords = new Rect(0.75f, 0.75f, 0.125f, 0.125f);
        PlusCoords = new Rect(0.75f, 0.625f, 0.125f, 0.125f);
        CameraCoords = new Rect(0.75f, 0.5f, 0.125f, 0.125f);
        ConfigureCoords = new Rect(0.875f, 0.875f, 0.125f, 0.125f);
        CloseCoords = new Rect(0.875f, 0.75f, 0.125f, 0.125f);
        DiskCoords = new Rect(0.9375f, 0.6875f, 0.0625f, 0.0625f);
        FacebookCoords = new Rect(0.875f, 0.625f, 0.0625f, 0.0625f);
        TwitterCoords = new Rect(0.875f, 0.6875f, 0.0625f, 0.0625f);
        BlackCoords = new Rect(0.0625f, 0.8125f, 0.125f, 0.125f);
        WhiteCoords = new Rect(0.0625f, 0.5625f, 0.125f, 0.125f);
        SilverCoords = new Rect(0.25f, 0.25f, 0.125f, 0.125f);
        StealthCoords = new Rect(0.375f, 0.25f, 0.125f, 0.125f);
        DiamondCoords = new Rect(0.5f, 0.25f, 0.125f, 0.125f);
        CamoCoords = new Rect(0.625f, 0.375f, 0.125f, 0.125f);
    }
    
    /// <summary>
    /// Turns an index into the name of the matching Button enum value and looks that name up. An
    /// index outside the enum throws from Array.GetValue, and a name with no case below gets an
    /// empty rectangle.
    /// </summary>
    public Rect GetCoords(int type) {
        return GetCoords (System.Enum.GetValues(typeof(Button)).GetValue(type).ToString ());
    }
    
    /// <summary>
    /// Maps a cell name to its rectangle. Before SetupTextures has run, every name returns an
    /// all-zero rectangle.
    /// </summary>
    public Rect GetCoords(string type) {
        Rect coords = new Rect ();
        switch (type) {
            case "ButtonGrey":
                coords = ButtonGreyCoords;
                break;
            case "ButtonWhite":
                coords = ButtonWhiteCoords;
                break;
            case "DorroTor":
                coords = DorroTorCoords;
                break;
            case "Xray":
                coords = XrayCoords;
                break;
            case "Trim":
                coords = TrimCoords;
                break;
            case "Wheels":
                coords = WheelsCoords;
                break;
            case "Calipers":
                coords = CalipersCoords;
                break;
            case "Paint":
                coords = PaintCoords;
                break;
            case "Doors":
                coords = DoorsCoords;
                break;
            case "Airflow":
                coords = AirflowCoords;
                break;
            case "Info":
                coords = InfoCoords;
                break;
            case "TC":
                coords = TCCoords;
                break;
            case "Locator":
                coords = LocatorCoords;
                break;
            case "Register":
                coords = RegisterCoords;
                break;
            case "Com":
                coords = ComCoords;
                break;
            case "Node":
                coords = NodeCoords;
                break;
            case "Logo":
                coords = LogoCoords;
                break;
            case "Colour":
                coords = ColourCoords;
                break;
            case "Wheel1":
                coords = Wheel1Coords;
                break;
            case "Wheel2":
                coords = Wheel2Coords;
                break;
            case "Wheel3":
                coords = Wheel3Coords;
                break;
            case "Hotspot":
                coords = HotspotCoords;
                break;
            case "Panel":
                coords = PanelCoords;
                break;
            case "FlowSelect":
                coords = FlowSelectCoords;
                break;
            case "Minus":
                coords = MinusCoords;
                break;
            case "Plus":
                coords = PlusCoords;
                break;
            case "Camera":
                coords = CameraCoords;
                break;
            case "Configure":
                coords = ConfigureCoords;
                break;
            case "Close":
                coords = CloseCoords;
                break;
            case "Disk":
                coords = DiskCoords;
                break;
            case "Facebook":
                coords = FacebookCoords;
                break;
            case "Twitter":
                coords = TwitterCoords;
                break;
            case "Black":
                coords = BlackCoords;
                break;
            case "White":
                coords = WhiteCoords;
                break;
            case "Silver":
                coords = SilverCoords;
                break;
            case "Stealth":
                coords = StealthCoords;
                break;
            case "Diamond":
                coords = DiamondCoords;
                break;
            case "Camo":
                coords = CamoCoords;
                break;
            default:
                // Unknown names fall through with the default zero rectangle, so the draw samples
                // nothing useful.
                print ("Incorrect coords type.");
                break;
        }
        return coords;
    }
    
    public void Main() {}
}
