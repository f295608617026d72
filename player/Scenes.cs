// The engine's part: the two scenes, built in code as a scene file would hold them. Every object
// and material is named after the field that holds it; art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Program fills one instance from the command-line flags before the Player is built. Register
/// captures that same instance in both scene builders, so it is read each time a scene is loaded,
/// not when it is registered.
/// </summary>
public class SceneOptions
{
	/// <summary>
	/// Copied into the GetStarted panel of either scene and into DorroTorUI, which choose their
	/// texts by it.
	/// </summary>
	public Language language = Language.en;
	/// <summary>
	/// Read only by BuildMain, as DorroTorUI.kioskMode; the entry scene ignores it.
	/// </summary>
	public bool kiosk;
	/// <summary>
	/// True starts the main scene's radial menu in Explore; false, the default, starts it in
	/// Discover.
	/// </summary>
	public bool explore;
}

public static class Scenes
{
	/// <summary>
	/// These names are the keys given to Engine.RegisterScene and Engine.LoadScene. Program picks
	/// Main only for "--scene main"; any other value gives Entry.
	/// </summary>
	public const string Entry = "GetStarted";
	public const string Main = "DorroTor650S";

	// The 3D view's showcase pose (DorroTorUI.CameraARUpdate) and the points, as fractions of the
	// screen from the top left, where a tap in that view hits each hotspot (1024x768: 400,450 and
	// 650,450).
	static readonly Vector3 showcasePosition = new Vector3(3, 1, 3.5f);
	/// <summary>
	/// Used twice: for the rays that place the hotspots, and for the offset that places the two
	/// inside entry points.
	/// </summary>
	static readonly Quaternion showcaseRotation = Quaternion.Euler(6.2f, 220.5f, 0);
	/// <summary>
	/// Worked numbers: 400/1024 = 0.390625 and 450/768 = 0.5859375. They are scaled by Screen.width
	/// and Screen.height when the scene is built, so the taps land on the hotspots at whatever size
	/// was set before the load.
	/// </summary>
	static readonly Vector2[] hotspotTaps = { new Vector2(400f / 1024f, 450f / 768f), new Vector2(650f / 1024f, 450f / 768f) };

	/// <summary>The AR trackers of the scene last built, which the host's track command sets.</summary>
	public static readonly List<Tracking> Trackers = new List<Tracking>();

	/// <summary>
	/// Nothing is built here; each lambda runs on every load of its scene, so a reload makes a
	/// fresh set of objects from the current options.
	/// </summary>
	public static void Register(SceneOptions options)
	{
		Engine.RegisterScene(Entry, () => BuildEntry(options));
		Engine.RegisterScene(Main, () => BuildMain(options));
	}

	/// <summary>
	/// A bare object at a world position; the name is what Show and Engine.FindAll look it up by.
	/// </summary>
	static GameObject Thing(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Each material gets its own Shader object, so renaming one material's shader (as BuildMain
	/// does for DorroTorPaint) leaves every other material on "Standard".
	/// </summary>
	static Material Paint(string name, Color color)
	{
		Material m = new Material(new Shader { name = "Standard" });
		m.name = name;
		m.color = color;
		return m;
	}

	/// <summary>
	/// A blank 4x4 texture, named only so it can be told apart.
	/// </summary>
	static Texture2D Art(string name)
	{
		return new Texture2D(4, 4) { name = name };
	}

	/// <summary>
	/// The materials go into the renderer's slots in argument order, so slot indices used elsewhere
	/// (caliper slot 1, wheel slots 0 to 2) follow the order of the call. It returns the typed
	/// renderer so a caller can keep a SkinnedMeshRenderer.
	/// </summary>
	static T Draw<T>(GameObject go, params Material[] materials) where T : Renderer
	{
		T r = go.AddComponent<T>();
		r.materials = materials;
		return r;
	}

	/// <summary>
	/// Uses the base Renderer type; doorHinge is the one object that calls Draw itself to get a
	/// SkinnedMeshRenderer.
	/// </summary>
	static GameObject Drawn(string name, Vector3 position, params Material[] materials)
	{
		GameObject go = Thing(name, position);
		Draw<Renderer>(go, materials);
		return go;
	}

	/// <summary>
	/// The clip is mono at 44100 Hz with seconds * 44100 samples, truncated: 0.2 s gives 8820
	/// samples and 4 s gives 176400. Each sound sits on its own object named after it.
	/// </summary>
	static AudioSource Sound(string name, float seconds)
	{
		AudioSource s = new GameObject(name).AddComponent<AudioSource>();
		s.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		return s;
	}

	/// <summary>
	/// Every call makes a new skin with eight new styles, so the two scenes' GUI scripts, and the
	/// two panels of the main scene, never share styles whose font sizes they refit.
	/// </summary>
	static GUISkin Skin()
	{
		GUISkin skin = new GUISkin { name = "guiSkin" };
		List<GUIStyle> styles = new List<GUIStyle>();
		foreach (string name in new[] { "Title", "Info", "start_button", "border", "white_box", "orange_box", "video", "ar3d" })
			styles.Add(new GUIStyle { name = name, fontSize = 24, alignment = TextAnchor.MiddleCenter });
		skin.customStyles = styles.ToArray();
		return skin;
	}

	/// <summary>
	/// ScreenInformation is added to the same object and also set as si, so the panel reads
	/// resolution changes from its own component. isMainScene tells the panel which of the two text
	/// sets (plain or Main) belongs to it.
	/// </summary>
	static GetStarted Welcome(GameObject go, bool isMainScene, SceneOptions options)
	{
		GetStarted gs = go.AddComponent<GetStarted>();
		gs.isMainScene = isMainScene;
		gs.si = go.AddComponent<ScreenInformation>();
		gs.guiSkin = Skin();
		gs.language = options.language;
		gs.textContentEn = "Point your camera at the DorroTor marker to see the car in your room.";
		gs.textContentMainEn = "Make the DorroTor 650S yours: paint, calipers, wheels and interior.";
		gs.textContentCn = "将相机对准标记，即可在您的房间里看到这辆车。";
		gs.textContentMainCn = "打造您的 DorroTor 650S：车漆、卡钳、轮毂和内饰。";
		gs.textContentDe = "Richten Sie die Kamera auf den Marker, um das Auto im Raum zu sehen.";
		gs.textContentMainDe = "Gestalten Sie Ihren DorroTor 650S: Lack, Bremssättel, Räder und Innenraum.";
		gs.getTheMarkerEn = "GET THE MARKER";
		gs.getStartedEn = "GET STARTED";
		gs.continueEn = "CONTINUE";
		gs.getTheMarkerCn = "获取标记";
		gs.getStartedCn = "开始";
		gs.continueCn = "继续";
		gs.getTheMarkerDe = "MARKER HOLEN";
		gs.getStartedDe = "LOS GEHT'S";
		gs.continueDe = "WEITER";
		return gs;
	}

	/// <summary>
	/// The entry scene has no tracker; clearing the list makes a later "track" command change
	/// nothing here.
	/// </summary>
	static void BuildEntry(SceneOptions options)
	{
		// The list is static and outlives scene loads, so it is emptied before anything else is
		// built.
		Trackers.Clear();
		GameObject go = new GameObject("GetStarted");
		go.tag = "GetStarted";
		GetStarted gs = Welcome(go, false, options);
		gs.buttonSound = Sound("buttonSound", 0.2f);
		gs.backgroundPlane = Drawn("backgroundPlane", Vector3.zero, Paint("webcam", Color.white));
	}

	/// <summary>
	/// The tracker, the UI and the hotspots are built in this order because the hotspot rays need
	/// the AR camera, which is made after the materials and objects the UI holds.
	/// </summary>
	static void BuildMain(SceneOptions options)
	{
		Trackers.Clear();
		GameObject uiObject = new GameObject("DorroTorUI");
		DorroTorUI ui = uiObject.AddComponent<DorroTorUI>();
		uiObject.AddComponent<ScreenInformation>();
		// This same instance goes into Trackers and into trackingP13, so "track on" and "track
		// off" reach what DorroTorUI reads.
		Tracking tracking = uiObject.AddComponent<Tracking>();
		// The marker counts as seen from the first frame until "track off" is run.
		tracking.track = true;
		Trackers.Add(tracking);
		ui.trackingP13 = new[] { tracking };
		ui.language = options.language;
		ui.kioskMode = options.kiosk;
		ui.dorrotorMenuMode = options.explore ? DorrotorMenuMode.Explore : DorrotorMenuMode.Discover;
		ui.guiSkin = Skin();
		ui.hotspotPanel = Art("hotspotPanel");
		ui.hotspotPanel_trans = Art("hotspotPanel_trans");
		ui.hotspotPanel_tyres = Art("hotspotPanel_tyres");
		ui.video_duration_tex = Art("video_duration_tex");
		ui.mode_toggler = Art("mode_toggler");

		// Paint and the materials that follow it.
		// The paint asset holds Ventura Orange, which quitting puts back.
		CarPaintSettings orange = new DorroTorColour().ExteriorPaints()[9];
		// Only the diffuse colour goes through Paint; the lines below copy each remaining field of
		// the same CarPaintSettings into the named shader properties.
		ui.DorroTorPaint = Paint("DorroTorPaint", orange.diffuse);
		// Changes only this material's own Shader object, as Paint makes one for each material.
		ui.DorroTorPaint.shader.name = "CarPaint";
		ui.DorroTorPaint.SetColor("_SpecColor", orange.spec);
		ui.DorroTorPaint.SetColor("_paintColor2", orange.flake);
		ui.DorroTorPaint.SetFloat("_Shininess", orange.shininess);
		ui.DorroTorPaint.SetFloat("_Gloss", orange.gloss);
		ui.DorroTorPaint.SetFloat("_Reflection", orange.reflpow);
		ui.DorroTorPaint.SetFloat("_FrezPow", orange.frezpow);
		ui.DorroTorPaint.SetFloat("_FrezFalloff", orange.frezfall);
		ui.DorroTorPaint.SetFloat("_MainBlend", orange.blend);
		ui.PaintAO = Art("PaintAO");
		ui.mirror = Paint("mirror", Color.white);
		ui.mirror.SetColor("_ReflectColor", Color.white);
		ui.interiorLiner = Paint("interiorLiner", Color.black);
		ui.interiorRear = Paint("interiorRear", Color.black);
		ui.interior_glassTest = Paint("interior_glassTest", new Color(1, 1, 1, 0.2f));
		ui.interior_glassClear = Paint("interior_glassClear", new Color(1, 1, 1, 0.1f));
		ui.interior_glassBlack = Paint("interior_glassBlack", Color.black);

		// Calipers: the painted part is slot 1 of three; the six materials follow
		// DorroTorColour.CaliperColours.
		Color[] caliperColours = new DorroTorColour().CaliperColours();
		// One material for each colour, named with its index so Show can find a single one.
		ui.caliperMaterials = new Material[caliperColours.Length];
		for (int i = 0; i < caliperColours.Length; i++)
			ui.caliperMaterials[i] = Paint("caliperMaterials[" + i + "]", caliperColours[i]);
		// Slot 1 starts with caliperMaterials[1], matching the caliperMaterialID set below; slots
		// 0 and 2 hold body and disc materials of their own.
		ui.caliper = Drawn("caliper", new Vector3(1.2f, 0.35f, 1.3f), Paint("caliperBody", Color.black), ui.caliperMaterials[1], Paint("caliperDisc", Color.white));
		ui.caliperMaterialID = 1;

		// The car, its doors and the views inside it.
		GameObject car = Thing("car", new Vector3(0, 0.5f, 0));
		ui.car = car;
		// The clip is named "doors", which is the state Show looks up to print its playing flag
		// and normalized time.
		car.AddComponent<Animation>().AddClip(new AnimationClip { name = "doors", length = 3f }, "doors");
		// A SkinnedMeshRenderer, so Show prints its blend shape 0 weight.
		ui.doorHinge = Draw<SkinnedMeshRenderer>(Thing("doorHinge", new Vector3(0.9f, 0.8f, 0.4f)), Paint("doorHingeBody", Color.white));
		ui.doorseal = Thing("doorseal", new Vector3(0.9f, 0.7f, 0.4f));
		// The seal object starts inactive.
		ui.doorseal.SetActive(false);
		ui.hasDoors = true;
		ui.canGoInside = true;
		ui.allowInside = true;
		ui.techObjects = Thing("techObjects", Vector3.zero);
		ui.techObjects_low = new[] { Drawn("techObjects_low[0]", Vector3.zero, Paint("techLow", Color.white)) };
		ui.techObjects_high = new[] { Drawn("techObjects_high[0]", Vector3.zero, Paint("techHigh", Color.white)) };
		ui.xrayMode = Thing("xrayMode", Vector3.zero).AddComponent<XrayMode>();

		// Carbon.
		ui.carbonModel = Thing("carbonModel", Vector3.zero);
		ui.nocarbonModel = Thing("nocarbonModel", Vector3.zero);
		// Each model gets one child per part: carbonSplitter and carbonDiffuser under carbonModel,
		// paintedSplitter and paintedDiffuser under nocarbonModel.
		foreach (string part in new[] { "Splitter", "Diffuser" })
		{
			Thing("carbon" + part, Vector3.zero).transform.parent = ui.carbonModel.transform;
			Thing("painted" + part, Vector3.zero).transform.parent = ui.nocarbonModel.transform;
		}
		ui.carbonOptonPaint = Paint("carbonOptonPaint", Color.white);
		ui.carbonOptonPalladium = Paint("carbonOptonPalladium", new Color(0.35f, 0.35f, 0.35f));
		ui.carbonOptonCarbon = Paint("carbonOptonCarbon", new Color(0.05f, 0.02f, 0f));
		// Both objects share the one carbonOptonPaint instance, so a change to that material shows
		// on both; the palladium pair likewise.
		ui.paintCarbons = new[] { Drawn("paintCarbons[0]", Vector3.zero, ui.carbonOptonPaint), Drawn("paintCarbons[1]", Vector3.zero, ui.carbonOptonPaint) };
		ui.palladiumCarbons = new[] { Drawn("palladiumCarbons[0]", Vector3.zero, ui.carbonOptonPalladium), Drawn("palladiumCarbons[1]", Vector3.zero, ui.carbonOptonPalladium) };

		// Wheels: each set has the hub in slot 0 and the two finishes in slots 1 and 2.
		ui.wheelMaterial_Silver = Paint("wheelMaterial_Silver", new Color(0.75f, 0.75f, 0.75f));
		ui.wheelMaterial_Stealth = Paint("wheelMaterial_Stealth", new Color(0.26f, 0.26f, 0.25f));
		ui.wheelMaterial_DiamondA = Paint("wheelMaterial_DiamondA", new Color(0.95f, 0.95f, 0.95f));
		ui.wheelMaterial_DiamondB = Paint("wheelMaterial_DiamondB", new Color(0.9f, 0.9f, 0.9f));
		ui.wheelMaterial_filler = Paint("wheelMaterial_filler", Color.black);
		ui.wheelMaterial_hubs = Paint("wheelMaterial_hubs", Color.white);
		ui.wheelTextureHub_stealth = Art("wheelTextureHub_stealth");
		ui.wheelTextureHub_other = Art("wheelTextureHub_other");
		string[] wheelTitles = { "Wheels: Ten Spoke", "Wheels: Five Twin Spoke", "Wheels: Super Lightweight" };
		ui.wheelOptions = new WheelOption[wheelTitles.Length];
		for (int i = 0; i < wheelTitles.Length; i++)
		{
			WheelOption wo = new WheelOption();
			wo.name = wheelTitles[i];
			wo.title = wheelTitles[i];
			wo.wheelCoordID = i;
			// All three options start with the same three materials: hubs in slot 0, Silver as
			// finish A in slot 1, DiamondB as finish B in slot 2, which the IDs below point to.
			wo.wheelsFront = Drawn("wheelOptions[" + i + "].wheelsFront", new Vector3(1.3f, 0.35f, 1.3f), ui.wheelMaterial_hubs, ui.wheelMaterial_Silver, ui.wheelMaterial_DiamondB);
			wo.wheelsBack = Drawn("wheelOptions[" + i + "].wheelsBack", new Vector3(1.3f, 0.35f, -1.3f), ui.wheelMaterial_hubs, ui.wheelMaterial_Silver, ui.wheelMaterial_DiamondB);
			wo.wheelsFrontHubID = wo.wheelsBackHubID = 0;
			wo.wheelsFrontAID = wo.wheelsBackAID = 1;
			wo.wheelsFrontBID = wo.wheelsBackBID = 2;
			ui.wheelOptions[i] = wo;
		}

		// Sounds, background and the interior.
		ui.buttonSound = Sound("buttonSound", 0.2f);
		ui.engineSound = Sound("engineSound", 4f);
		ui.turnTable = Thing("turnTable", Vector3.zero);
		ui.backgroundGradient = Thing("backgroundGradient", Vector3.zero);
		ui.DorroTorDash = Drawn("DorroTorDash", Vector3.zero, Paint("dash", Color.black));
		ui.DorroTorDoorTrim = Drawn("DorroTorDoorTrim", Vector3.zero, Paint("doorTrim", Color.black));
		ui.DorroTorSeat = Drawn("DorroTorSeat", Vector3.zero, Paint("seat", Color.black));
		ui.DorroTorSteeringWheel = Drawn("DorroTorSteeringWheel", Vector3.zero, Paint("steeringWheel", Color.black));
		ui.interiorWindow = Drawn("interiorWindow", Vector3.zero, ui.interior_glassClear, ui.interior_glassBlack);
		ui.interiorDoorLWindow = Drawn("interiorDoorLWindow", Vector3.zero, ui.interior_glassClear);
		ui.interiorDoorRWindow = Drawn("interiorDoorRWindow", Vector3.zero, ui.interior_glassClear);
		Material airflow = Paint("airflow", Color.white);
		airflow.SetFloat("_AlphaScale", 10f);
		airflow.SetFloat("_AlphaOffset", 0f);
		airflow.SetFloat("_Glow", 1f);
		ui.airflowObject = Drawn("airflowObject", Vector3.zero, airflow);
		// The glow copies the airflow material, with its _AlphaScale, _AlphaOffset and _Glow
		// values, but is a separate instance with its own name.
		ui.airflowObjectGlow = Drawn("airflowObjectGlow", Vector3.zero, new Material(airflow) { name = "airflowGlow" });
		Material cheapBlur = Paint("cheapBlur", Color.white);
		cheapBlur.SetFloat("_BumpAmt", 0f);
		ui.cheapBlur = Drawn("cheapBlur", Vector3.zero, cheapBlur);
		// The blur plane starts inactive.
		ui.cheapBlur.SetActive(false);
		ui.interiorColours = Interior();

		// The AR camera and what rides on it.
		GameObject arCamera = Thing("ARCamera", showcasePosition);
		ui.ARCamera = arCamera;
		ui.arCamera = arCamera.AddComponent<Camera>();
		ui.cameraNavigation = arCamera.AddComponent<CameraNavigation>();
		ui.cameraNavigation.dorroTorUI = ui;
		ui.cameraNavigation.target = car.transform;
		// Starts disabled, so drags and scrolls do not move the camera until something enables the
		// component.
		ui.cameraNavigation.enabled = false;
		ui.postRenderGlow = arCamera.AddComponent<PostRenderGlow>();
		ui.postRenderGlow.dorroTorUI = ui;
		ui.postRenderGlow.postGlow = Paint("postGlow", Color.black);
		ui.blur = arCamera.AddComponent<Blur>();

		// The hotspots lie on the rays through their tap points from the showcase pose.
		arCamera.transform.rotation = showcaseRotation;
		string[][] texts =
		{
			new[] { "Engine", "A twin-turbo V8 sits behind the seats.", "发动机", "座椅后方是一台双涡轮增压 V8 发动机。", "Motor", "Hinter den Sitzen arbeitet ein V8 mit zwei Turboladern." },
			new[] { "Tyres", "Tyres made for this car, for road and track.", "轮胎", "为这辆车打造的轮胎，适合公路与赛道。", "Reifen", "Eigens für dieses Auto gebaute Reifen, für Straße und Rennstrecke." }
		};
		ui.hotspots = new Hotspot[texts.Length];
		for (int i = 0; i < texts.Length; i++)
		{
			// The screen point has its origin at the bottom left, hence 1 - y. At 1024x768,
			// hotspot 0 gives (400, 318), the GUI point (400, 450); the hotspot sits 4.5 units
			// along that ray.
			Vector3 at = ui.arCamera.ScreenPointToRay(new Vector3(hotspotTaps[i].x * Screen.width, (1 - hotspotTaps[i].y) * Screen.height, 0)).GetPoint(4.5f);
			string[] t = texts[i];
			// The six texts go in the order of their row: English title and text, then Chinese,
			// then German. The object and its glow start at the same point.
			Hotspot h = new Hotspot(t[0], t[1], t[2], t[3], t[4], t[5], Thing("hotspots[" + i + "].go", at), Thing("hotspots[" + i + "].glow", at));
			h.glow.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "glow" };
			h.glowCollider = Thing("hotspots[" + i + "].glowCollider", at);
			// The sphere of radius 0.3 around the point is the target a tap's ray has to hit.
			h.glowCollider.layer = 8;
			h.glowCollider.AddComponent<SphereCollider>().radius = 0.3f;
			// Only the second hotspot, Tyres, has a movie.
			h.hasMovie = i == 1;
			ui.hotspots[i] = h;
		}
		// In the AR view the tracker would place the camera; it starts at the parked pose.
		arCamera.transform.position = new Vector3(3, 1, 3.5f);
		arCamera.transform.rotation = Quaternion.Euler(0, 45, 0);

		// Inside the car, and the two points where the camera enters it: one on the line from the
		// showcase pose to the car, 2.5 from the car, and its mirror image.
		Vector3 back = showcaseRotation * new Vector3(0, 0, -2.5f);
		GameObject inside = Thing("InsideCamera", new Vector3(0.3f, 0.9f, 0.1f));
		inside.tag = "InsideCamera";
		inside.transform.rotation = Quaternion.Euler(0, 220, 0);
		Thing("InsideEntryA", car.transform.position + back).tag = "InsideEntryA";
		Thing("InsideEntryB", car.transform.position + new Vector3(-back.x, back.y, -back.z)).tag = "InsideEntryB";

		// The welcome panel, which the info menu's Configure shows.
		GetStarted gs = Welcome(new GameObject("GetStarted"), true, options);
		gs.dorroTorUI = ui;
		gs.buttonSound = ui.buttonSound;
	}

	/// <summary>
	/// The eight materials start black and are named after their fields; the five presets hold the
	/// colours to apply to them.
	/// </summary>
	static InteriorColours Interior()
	{
		InteriorColours ic = new GameObject("interiorColours").AddComponent<InteriorColours>();
		ic.piping = Paint("piping", Color.black);
		ic.int_stitch = Paint("int_stitch", Color.black);
		ic.int_leather_seat_1opt = Paint("int_leather_seat_1opt", Color.black);
		ic.int_leather_seat_1 = Paint("int_leather_seat_1", Color.black);
		ic.int_leather_seat_2 = Paint("int_leather_seat_2", Color.black);
		ic.int_leather_dash = Paint("int_leather_dash", Color.black);
		ic.int_leather_screensurround = Paint("int_leather_screensurround", Color.black);
		ic.int_leather_LOWER = Paint("int_leather_LOWER", Color.black);
		ic.interiorWhite = Preset(new Color(0.86f, 0.82f, 0.74f), new Color(0.3f, 0.3f, 0.3f));
		ic.interiorBrown = Preset(new Color(0.4f, 0.25f, 0.15f), new Color(0.85f, 0.8f, 0.7f));
		ic.interiorRed = Preset(new Color(0.55f, 0.08f, 0.06f), new Color(0.1f, 0.1f, 0.1f));
		ic.interiorBlack = Preset(new Color(0.08f, 0.08f, 0.08f), new Color(0.5f, 0.5f, 0.5f));
		ic.interiorDefault = Preset(new Color(0.12f, 0.12f, 0.12f), new Color(0.9f, 0.45f, 0.1f));
		return ic;
	}

	/// <summary>A preset of one leather colour with stitching and piping in the second.</summary>
	static InteriorColour Preset(Color leather, Color stitch)
	{
		InteriorColour c = new InteriorColour();
		c.piping = stitch;
		c.int_stitch = stitch;
		c.int_leather_seat_1opt = leather;
		c.int_leather_seat_1 = leather;
		c.int_leather_seat_2 = Shade(leather, 0.8f);
		c.int_leather_dash = leather;
		c.int_leather_screensurround = Shade(leather, 0.6f);
		c.int_leather_LOWER = Shade(leather, 0.7f);
		return c;
	}

	/// <summary>
	/// Each channel is scaled and alpha is reset to 1; for example (0.4, 0.25, 0.15) at 0.8 gives
	/// (0.32, 0.2, 0.12).
	/// </summary>
	static Color Shade(Color c, float f)
	{
		return new Color(c.r * f, c.g * f, c.b * f);
	}
}
