/*
 * Drives the scenes through Session with scripted clicks, drags, scrolls and waits at 1024x768. It
 * then checks what the GUI drew in the last frame and the state of named scene objects and
 * materials. Each test opens its own Session in a using block, so the console capture is put back
 * and any script exception fails the test when the block ends. The waits are part of each script:
 * blends, menu sweeps and camera moves need that time before an assertion reads the settled value.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job the player's scenes offer, driven as a user drives them (1024x768).
public class JobTests
{
	// The radial menu's slots once it is open, and its button before and after.
	const string MenuButton = "click 50 716", OpenMenuButton = "click 153 634";
	/// <summary>
	/// The slots are drawn by the open menu, so they are clicked only after the menu button and a
	/// one-second wait. The same slot picks different things depending on the submenu: slot B opens
	/// the paint window, and slot E then picks a paint there.
	/// </summary>
	const string SlotA = "click 43 634", SlotB = "click 75 556", SlotC = "click 153 524", SlotD = "click 231 556", SlotE = "click 264 634", SlotF = "click 231 712";
	const string ThreeD = "click 555 57", AR = "click 470 57";

	/// <summary>
	/// Builds a fresh colour table so each expected colour is the preset itself, not a value read
	/// back from a material. Index 9 is the paint the scene starts with and 0 the one reached in
	/// the tests below.
	/// </summary>
	static Color PaintColour(int id)
	{
		return new DorroTorColour().ExteriorPaints()[id].diffuse;
	}

	[Fact]
	public void EntryShowsTheWelcomeOpensTheMarkerAndContinuesToTheMainScene()
	{
		using (Session s = new Session(Scenes.Entry))
		{
			Assert.True(s.Shows("DorroTor 650S"));
			Assert.True(s.Shows("Point your camera at the DorroTor marker to see the car in your room."));
			// The expected result of this click is an open-URL line in the captured output, so no
			// browser is needed to check it.
			s.Run("click 420 481");
			Assert.Contains("open URL: http://cars.example/app-ar-markers.html", s.Output);
			// The cast only succeeds if the background plane's texture is a live camera feed; the
			// continue button is expected to stop that feed.
			WebCamTexture camera = (WebCamTexture)Session.Find<GameObject>("backgroundPlane").renderer.material.mainTexture;
			Assert.True(camera.isPlaying);
			s.Run("click 420 527");
			Assert.False(camera.isPlaying);
			// After continuing, the UI object exists exactly once and the background plane is
			// gone, which is how the test tells that the main scene took over.
			Assert.Single(Engine.FindAll("DorroTorUI"));
			Assert.Empty(Engine.FindAll("backgroundPlane"));
		}
	}

	[Fact]
	public void MenuButtonOpensAndClosesTheRadialMenu()
	{
		using (Session s = new Session())
		{
			// The point 45,526 holds a button only while the radial menu is open. The one-second
			// waits let the opening and closing animations finish before a frame is checked.
			Assert.False(s.ButtonAt(45, 526));
			s.Run(MenuButton, "wait 1");
			Assert.True(s.ButtonAt(45, 526));
			Assert.True(s.ButtonAt(201, 682));
			s.Run(OpenMenuButton, "wait 1");
			Assert.False(s.ButtonAt(45, 526));
			Assert.True(s.ButtonAt(20, 686));
		}
	}

	[Fact]
	public void PaintSwatchBlendsToItsPresetAndTitlesIt()
	{
		using (Session s = new Session())
		{
			Material paint = Session.Find<Material>("DorroTorPaint");
			Assert.Equal(PaintColour(9), paint.color);
			// After the sweep the window holds paints 6, 7, 8, 9, 0, 1, 2: slot E is Vermillion Red.
			s.Run(MenuButton, "wait 1", SlotB, "wait 1.5", SlotE, "wait 0.5");
			// Half a second into the blend, the colour matches neither the old preset nor the new
			// one, yet the title is already shown. Another 0.7 seconds lets the blend land exactly
			// on paint 0.
			Assert.NotEqual(PaintColour(0), paint.color);
			Assert.NotEqual(PaintColour(9), paint.color);
			Assert.True(s.Shows("VERMILLION RED"));
			s.Run("wait 0.7");
			Assert.Equal(PaintColour(0), paint.color);
			// Landing on the preset also sets the shininess and the two interior colours checked
			// next.
			Assert.Equal(6.308295f, paint.GetFloat("_Shininess"));
			Assert.Equal(new Color(0.11f, 0.11f, 0.11f), Session.Find<Material>("interiorLiner").color);
			Assert.Equal(new Color(0.07450981f, 0.07450981f, 0.07450981f), Session.Find<Material>("interiorRear").color);
		}
	}

	[Fact]
	public void DragInTheLowerLeftStepsThePaintWindowAndWraps()
	{
		using (Session s = new Session())
		{
			// Slot B opens the paint window, whose first entry is paint 6.
			s.Run(MenuButton, "wait 1", SlotB, "wait 1.5");
			// Window start 6; three steps up and one more wrap past 9 to 0.
			s.Run("drag 350 740 350 440", "wait 1", "drag 350 740 350 640", "wait 1", SlotA, "wait 0.1");
			// The 300-pixel upward drag stepped three times and the 100-pixel one once, so 6 + 4 =
			// 10, which wraps to 0 and puts paint 0 under slot A.
			Assert.True(s.Shows("VERMILLION RED"));
			// A 100-pixel drag down steps back once, from 0 across the wrap to 9, the starting
			// paint.
			s.Run("drag 350 640 350 740", "wait 1", SlotA, "wait 0.1");
			Assert.True(s.Shows("VENTURA ORANGE"));
		}
	}

	[Fact]
	public void CaliperPickFillsItsSlotAndTitlesIt()
	{
		using (Session s = new Session())
		{
			s.Run(MenuButton, "wait 1", SlotD, "wait 1.5", SlotA, "wait 0.1");
			// Assert.Same checks that the caliper's second material slot holds the first caliper
			// material itself, not a copy with equal colour.
			Assert.Same(Session.Find<Material>("caliperMaterials[0]"), Session.Find<GameObject>("caliper").renderer.sharedMaterials[1]);
			Assert.True(s.Shows("CALIPER: RED"));
		}
	}

	[Fact]
	public void WheelPickShowsThatSetOnly()
	{
		using (Session s = new Session())
		{
			// At start finish 2 (stealth in slot B) goes on the second set alone.
			Assert.Same(Session.Find<Material>("wheelMaterial_Stealth"), Session.Find<GameObject>("wheelOptions[1].wheelsFront").renderer.sharedMaterials[2]);
			// The first set keeps its own finish.
			Assert.Same(Session.Find<Material>("wheelMaterial_DiamondB"), Session.Find<GameObject>("wheelOptions[0].wheelsFront").renderer.sharedMaterials[2]);
			// Slot C opens the wheel choices and slot B picks the second set. The other sets are
			// then switched off at both the front and the back.
			s.Run(MenuButton, "wait 1", SlotC, "wait 1", SlotB, "wait 0.1");
			Assert.True(s.Shows("WHEELS: FIVE TWIN SPOKE"));
			Assert.True(Session.Find<GameObject>("wheelOptions[1].wheelsFront").activeSelf);
			Assert.True(Session.Find<GameObject>("wheelOptions[1].wheelsBack").activeSelf);
			Assert.False(Session.Find<GameObject>("wheelOptions[0].wheelsFront").activeSelf);
			Assert.False(Session.Find<GameObject>("wheelOptions[2].wheelsBack").activeSelf);
		}
	}

	[Fact]
	public void TrimPickSetsTheEightInteriorMaterials()
	{
		using (Session s = new Session())
		{
			// The expected colours come from the scene's own red trim entry, so the test follows
			// that data rather than fixed numbers.
			InteriorColour red = Session.Find<GameObject>("interiorColours").GetComponent<InteriorColours>().interiorRed;
			s.Run(MenuButton, "wait 1", SlotE, "wait 1", SlotC, "wait 0.1");
			Assert.True(s.Shows("LEATHER AND ALCANTARA - HARISSA RED"));
			// Each of the eight materials shares its name with a field of the trim entry.
			Assert.Equal(red.piping, Session.Find<Material>("piping").color);
			Assert.Equal(red.int_stitch, Session.Find<Material>("int_stitch").color);
			Assert.Equal(red.int_leather_seat_1opt, Session.Find<Material>("int_leather_seat_1opt").color);
			Assert.Equal(red.int_leather_seat_1, Session.Find<Material>("int_leather_seat_1").color);
			Assert.Equal(red.int_leather_seat_2, Session.Find<Material>("int_leather_seat_2").color);
			Assert.Equal(red.int_leather_dash, Session.Find<Material>("int_leather_dash").color);
			Assert.Equal(red.int_leather_screensurround, Session.Find<Material>("int_leather_screensurround").color);
			Assert.Equal(red.int_leather_LOWER, Session.Find<Material>("int_leather_LOWER").color);
		}
	}

	[Fact]
	public void CarbonAndXrayToggle()
	{
		using (Session s = new Session())
		{
			DorroTorUI ui = Session.Find<GameObject>("DorroTorUI").GetComponent<DorroTorUI>();
			GameObject paintCarbon = Session.Find<GameObject>("paintCarbons[0]");
			// Carbon mode is on at start, so the first press of slot F turns it off, and the title
			// names the new state. The second press restores carbon mode.
			Assert.True(ui.carbonMode);
			s.Run(MenuButton, "wait 1", SlotF, "wait 0.1");
			Assert.True(s.Shows("NO CARBON EXTERIOR"));
			Assert.False(Session.Find<GameObject>("carbonModel").activeSelf);
			Assert.True(Session.Find<GameObject>("nocarbonModel").activeSelf);
			// The carbon part swaps its shared material between a paint version and a carbon
			// version.
			Assert.Same(Session.Find<Material>("carbonOptonPaint"), paintCarbon.renderer.sharedMaterial);
			s.Run(SlotF, "wait 0.1");
			Assert.True(s.Shows("CARBON EXTERIOR"));
			Assert.Same(Session.Find<Material>("carbonOptonCarbon"), paintCarbon.renderer.sharedMaterial);

			// Slot A toggles x-ray. The last press has no wait after it, yet the flag is already
			// off, so the toggle takes effect within that step.
			s.Run(SlotA, "wait 0.1");
			Assert.True(ui.xrayModeOn);
			Assert.True(s.Shows("X-RAY"));
			s.Run(SlotA);
			Assert.False(ui.xrayModeOn);
		}
	}

	[Fact]
	public void ConfigureShowsTheWelcomePanelAndItsButtonHidesIt()
	{
		using (Session s = new Session())
		{
			// Opens the info menu, then the entry that shows the welcome panel; the panel's button
			// hides it again.
			s.Run("click 972 716", "wait 1", "click 969 556");
			Assert.True(s.Shows("Make the DorroTor 650S yours: paint, calipers, wheels and interior."));
			Assert.True(s.Shows("GET STARTED"));
			s.Run("click 420 527", "wait 0.1");
			Assert.False(s.Shows("GET STARTED"));
		}
	}

	[Fact]
	public void ThreeDMovesToTheShowcaseAndArComesBack()
	{
		using (Session s = new Session())
		{
			GameObject camera = Session.Find<GameObject>("ARCamera");
			Tracking tracking = Session.Find<GameObject>("DorroTorUI").GetComponent<Tracking>();
			// After 1.5 seconds the 3D move has reached its fixed showcase pose. Orbit navigation
			// has replaced tracking, and a solid-colour clear over the gradient has replaced the
			// camera feed.
			s.Run(ThreeD, "wait 1.5");
			Assert.Equal(new Vector3(3, 1, 3.5f), camera.transform.position);
			// Quaternion == compares within a small tolerance, which exact equality would not
			// allow.
			Assert.True(Quaternion.Euler(6.2f, 220.5f, 0) == camera.transform.rotation);
			Assert.True(camera.GetComponent<CameraNavigation>().enabled);
			Assert.False(tracking.enabled);
			Assert.Equal(CameraClearFlags.SolidColor, camera.GetComponent<Camera>().clearFlags);
			Assert.True(Session.Find<GameObject>("backgroundGradient").activeSelf);

			// Orbiting first shows that going back to AR hands the camera to tracking even after
			// navigation has moved it.
			s.Run("drag 500 300 600 300", AR, "wait 1.5");
			Assert.False(camera.GetComponent<CameraNavigation>().enabled);
			Assert.True(tracking.enabled);
			Assert.Equal(CameraClearFlags.Depth, camera.GetComponent<Camera>().clearFlags);
			Assert.False(Session.Find<GameObject>("backgroundGradient").activeSelf);
			// With tracking off, the camera takes the showcase position again, but level and with
			// a 45-degree yaw.
			s.Run("track off", "wait 0.2");
			Assert.Equal(new Vector3(3, 1, 3.5f), camera.transform.position);
			Assert.True(Quaternion.Euler(0, 45, 0) == camera.transform.rotation);
		}
	}

	[Fact]
	public void ThreeDDragOrbitsAndScrollZooms()
	{
		using (Session s = new Session())
		{
			Transform camera = Session.Find<GameObject>("ARCamera").transform;
			Vector3 car = Session.Find<GameObject>("car").transform.position;
			s.Run(ThreeD, "wait 1.5");
			// The distance is measured after the move, so it is the orbit radius.
			float distance = Vector3.Distance(camera.position, car);
			s.Run("drag 500 300 600 300");
			// A 100-pixel drag to the right turns the yaw from 220.5 to 250.5 while keeping the
			// radius, and scroll 1 brings the camera one unit closer.
			Assert.Equal(250.5f, camera.eulerAngles.y, 2);
			Assert.Equal(distance, Vector3.Distance(camera.position, car), 3);
			s.Run("scroll 1");
			Assert.Equal(distance - 1, Vector3.Distance(camera.position, car), 3);
		}
	}

	[Fact]
	public void ScreenshotCapturesSavesSharesAndCloses()
	{
		using (Session s = new Session())
		{
			// The old file is deleted first, so File.Exists proves this run wrote it.
			string saved = Path.Combine(Path.GetTempPath(), "P13", "DorroTor.png");
			if (File.Exists(saved))
				File.Delete(saved);
			s.Run("click 50 50", "wait 1");
			Assert.True(s.ButtonAt(141, 31));
			s.Run("click 202 92", "wait 0.5");
			Assert.True(File.Exists(saved));
			Assert.Contains("saved " + saved, s.Output);
			// Both clicks share the same file, so exactly two matching share lines are expected,
			// counted line by line.
			s.Run("click 170 170", "wait 0.5", "click 92 202", "wait 0.5");
			Assert.Equal(2, s.Output.Split('\n').Count(l => l == "share " + saved + ": DorroTor P13"));
			// Closing removes the screenshot buttons and brings back the button at 20,20.
			s.Run("click 972 50", "wait 0.5");
			Assert.False(s.ButtonAt(141, 31));
			Assert.True(s.ButtonAt(20, 20));
		}
	}

	[Fact]
	public void KioskModeHasNoInfoThreeDOrScreenshotAndStartsInThreeD()
	{
		// With the kiosk option, half a second in, the two corner buttons and the 3D label are
		// absent, and the camera already sits at the showcase pose with navigation on.
		using (Session s = new Session(Scenes.Main, new SceneOptions { kiosk = true }))
		{
			s.Run("wait 0.5");
			Assert.True(s.ButtonAt(20, 686));
			Assert.False(s.ButtonAt(942, 686));
			Assert.False(s.ButtonAt(20, 20));
			Assert.False(s.Shows("3D"));
			Assert.Equal(new Vector3(3, 1, 3.5f), Session.Find<GameObject>("ARCamera").transform.position);
			Assert.True(Session.Find<GameObject>("ARCamera").GetComponent<CameraNavigation>().enabled);
		}
	}

	[Fact]
	public void QuitPutsVenturaOrangeAndTheDefaultInteriorBack()
	{
		using (Session s = new Session())
		{
			InteriorColours interior = Session.Find<GameObject>("interiorColours").GetComponent<InteriorColours>();
			// Paint 0 and the brown trim (slot E, then slot A in the trim menu) are applied before
			// quitting.
			s.Run(MenuButton, "wait 1", SlotB, "wait 1.5", SlotE, "wait 1.5", OpenMenuButton, "wait 1", SlotE, "wait 1", SlotA, "wait 0.1");
			Assert.Equal(PaintColour(0), Session.Find<Material>("DorroTorPaint").color);
			Assert.Equal(interior.interiorBrown.int_leather_dash, Session.Find<Material>("int_leather_dash").color);
			// Quitting puts back paint 9 and the colours of the default trim entry.
			s.Run("quit");
			Assert.Equal(PaintColour(9), Session.Find<Material>("DorroTorPaint").color);
			Assert.Equal(interior.interiorDefault.int_leather_dash, Session.Find<Material>("int_leather_dash").color);
			Assert.Equal(interior.interiorDefault.piping, Session.Find<Material>("piping").color);
		}
	}
}
