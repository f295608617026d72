/*
 * Checks the UI's broader behaviour through the same Session scripting: hotspot panels, blur, the
 * turntable, doors, entering the car, airflow, the paint editor, the web link and the mirror. Some
 * tests open a second Session whose scene options select German text or explore mode. Waits are
 * sized to the animations; a full door cycle, for instance, needs about four seconds.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test for each part of DorroTorUI that the joins reach, driven as a user drives it (1024x768).
public class JoinTests
{
	/// <summary>
	/// As the tests show, slot G toggles the doors and slot H the airflow. Engine and Tyres are
	/// hotspot taps, pressed after ThreeD.
	/// </summary>
	const string MenuButton = "click 50 716", OpenMenuButton = "click 153 634", SlotG = "click 153 745", SlotH = "click 75 712";
	const string ThreeD = "click 555 57", Engine = "click 400 450", Tyres = "click 650 450", ClosePanel = "click 957 66";

	[Fact]
	public void HotspotTapOpensItsPanelInTheSceneLanguageAndCloseUndims()
	{
		using (Session s = new Session())
		{
			// The engine panel starts this audio, and closing the panel stops it.
			AudioSource engine = Session.Find<GameObject>("engineSound").GetComponent<AudioSource>();
			s.Run(ThreeD, "wait 1.5", Engine, "wait 0.5");
			Assert.True(s.Shows("ENGINE"));
			Assert.True(s.Shows("A twin-turbo V8 sits behind the seats."));
			Assert.True(s.Shows("PLAY AUDIO"));
			Assert.True(engine.isPlaying);
			// The menus are dimmed and take no press while the panel is open.
			s.Run(MenuButton, "wait 1");
			// The press on the menu button had no effect: the radial button is still absent.
			Assert.False(s.ButtonAt(45, 526));
			s.Run(ClosePanel, "wait 0.1");
			Assert.False(s.Shows("A twin-turbo V8 sits behind the seats."));
			Assert.False(engine.isPlaying);
			s.Run(MenuButton, "wait 1");
			Assert.True(s.ButtonAt(45, 526));
			// Once the panel is closed, the menu opens as normal, and the tyres panel offers a
			// video button instead of audio.
			s.Run(OpenMenuButton, "wait 1", Tyres, "wait 0.5");
			Assert.True(s.Shows("TYRES"));
			Assert.True(s.Shows("WATCH VIDEO"));
		}
		// The same tap in a German scene shows the panel's German title and text.
		using (Session s = new Session(Scenes.Main, new SceneOptions { language = Language.de }))
		{
			s.Run(ThreeD, "wait 1.5", Engine, "wait 0.5");
			Assert.True(s.Shows("MOTOR"));
			Assert.True(s.Shows("Hinter den Sitzen arbeitet ein V8 mit zwei Turboladern."));
		}
	}

	[Fact]
	public void BlurFollowsTheInfoMenu()
	{
		using (Session s = new Session())
		{
			// Opening the info menu raises the blur size to 7 and turns on the cheap blur with a
			// bump amount of 45; closing the menu turns both back down.
			Blur blur = Session.Find<GameObject>("ARCamera").GetComponent<Blur>();
			GameObject cheapBlur = Session.Find<GameObject>("cheapBlur");
			s.Run("click 972 716", "wait 0.6");
			Assert.Equal(7f, blur.blurSize);
			Assert.True(cheapBlur.activeSelf);
			Assert.Equal(45f, cheapBlur.renderer.material.GetFloat("_BumpAmt"));
			s.Run("click 891 634", "wait 0.6");
			Assert.Equal(0f, blur.blurSize);
			Assert.False(cheapBlur.activeSelf);
			// The radial menu forces the blur off.
			s.Run(MenuButton, "wait 0.6");
			Assert.Equal(0f, blur.blurSize);
		}
	}

	[Fact]
	public void TurntableEasesBackInDiscoverAndTurnsWithADragInExplore()
	{
		using (Session s = new Session())
		{
			Transform table = Session.Find<GameObject>("turnTable").transform;
			// The table is set by hand to 90 degrees; it eases back to 36 after 0.3 seconds and
			// reaches identity by 0.6.
			table.rotation = Quaternion.Euler(0, 90, 0);
			s.Run("wait 0.3");
			Assert.Equal(36f, table.eulerAngles.y, 0);
			s.Run("wait 0.3");
			Assert.True(Quaternion.identity == table.rotation);
		}
		using (Session s = new Session(Scenes.Main, new SceneOptions { explore = true }))
		{
			Transform table = Session.Find<GameObject>("turnTable").transform;
			// In explore mode, a 400-pixel drag turns the table to between 180 and 359 degrees,
			// and a second later the angle is lower.
			s.Run("drag 300 300 700 300");
			float turned = table.eulerAngles.y;
			Assert.InRange(turned, 180f, 359f);
			s.Run("wait 1");
			Assert.True(table.eulerAngles.y < turned);
		}
	}

	[Fact]
	public void DoorsOpenAndClose()
	{
		using (Session s = new Session())
		{
			AnimationState doors = Session.Find<GameObject>("car").GetComponent<Animation>()["doors"];
			SkinnedMeshRenderer hinge = Session.Find<GameObject>("doorHinge").GetComponent<SkinnedMeshRenderer>();
			GameObject seal = Session.Find<GameObject>("doorseal");
			// The doors are partway open after 1.5 seconds and fully open after 4, with the hinge
			// blend shape at 100; the seal shows meanwhile.
			s.Run(MenuButton, "wait 1", SlotG, "wait 1.5");
			Assert.True(doors.enabled);
			Assert.InRange(doors.normalizedTime, 0.3f, 0.6f);
			Assert.True(seal.activeSelf);
			s.Run("wait 2.5");
			Assert.Equal(1f, doors.normalizedTime);
			Assert.Equal(100f, hinge.GetBlendShapeWeight(0));
			// A second press of slot G closes the doors; once they are shut, the seal hides and
			// the animation state is disabled.
			s.Run(SlotG, "wait 4");
			Assert.Equal(0f, doors.normalizedTime);
			Assert.Equal(0f, hinge.GetBlendShapeWeight(0));
			Assert.False(seal.activeSelf);
			Assert.False(doors.enabled);
		}
	}

	[Fact]
	public void ScrollingInAtAnEntryWithTheDoorsOpenEntersTheCarAndScrollingOutLeaves()
	{
		using (Session s = new Session())
		{
			Transform camera = Session.Find<GameObject>("ARCamera").transform;
			Vector3 inside = Session.Find<GameObject>("InsideCamera").transform.position;
			// Doors closed: the camera passes the entry point.
			s.Run(ThreeD, "wait 1.5", "scroll 2", "wait 0.2");
			Assert.False(s.Shows("INTERIOR VIEW"));
			// The script scrolls back out, opens the doors, closes the menu and waits 4 seconds;
			// scrolling in now lands the camera on the inside camera's position.
			s.Run("scroll -2", MenuButton, "wait 1", SlotG, OpenMenuButton, "wait 4", "scroll 2", "wait 1.5");
			Assert.True(s.Shows("INTERIOR VIEW"));
			Assert.True(Vector3.Distance(inside, camera.position) < 1e-3f);
			// Leaving waits 3.2 seconds first; one scroll out then puts the camera more than 2
			// units from the inside point.
			s.Run("wait 3.2", "scroll -1", "wait 3");
			Assert.True(s.Shows("EXTERIOR VIEW"));
			Assert.True(Vector3.Distance(camera.position, inside) > 2);
		}
	}

	[Fact]
	public void AirflowTurnsOnAndItsPlusAndMinusChangeTheFlow()
	{
		using (Session s = new Session())
		{
			GameObject airflow = Session.Find<GameObject>("airflowObject");
			s.Run(MenuButton, "wait 1", SlotH, "wait 0.5");
			Assert.True(s.Shows("AIRFLOW"));
			Assert.True(airflow.activeSelf);
			Assert.True(Session.Find<GameObject>("airflowObjectGlow").activeSelf);
			// Speed 5 of 3 to 24.
			Assert.Equal(Mathf.Lerp(10, 3, 2 / 21f), airflow.renderer.material.GetFloat("_AlphaScale"), 4);
			s.Run("click 870 223", "wait 0.1");
			Assert.Equal(Mathf.Lerp(10, 3, 3 / 21f), airflow.renderer.material.GetFloat("_AlphaScale"), 4);
			s.Run("click 870 607", "click 870 607", "wait 0.1");
			Assert.Equal(Mathf.Lerp(10, 3, 1 / 21f), airflow.renderer.material.GetFloat("_AlphaScale"), 4);
			// Slot H again switches the flow off.
			s.Run(SlotH, "wait 0.1");
			Assert.False(airflow.activeSelf);
		}
	}

	[Fact]
	public void PaintEditorSlidersFieldsResetCopyAndMail()
	{
		using (Session s = new Session())
		{
			Material paint = Session.Find<Material>("DorroTorPaint");
			// Opens the paint editor on the current paint, whose hue reads 34.
			s.Run("click 358 716", "wait 0.1");
			Assert.True(s.Shows("Ventura Orange: Diffuse(HSV), Spec(HSV), Flake(HSV)"));
			Assert.True(s.Shows("34"));
			// The hue slider to its left end: red.
			s.Run("click 717 400", "wait 0.1");
			Assert.Equal(0f, paint.color.g, 2);
			Assert.True(paint.color.r > 0.9f);
			// The hue field: 120 is green.
			s.Run("click 660 400", "type 120", "wait 0.1");
			Assert.True(s.Shows("120"));
			Assert.True(paint.color.g > 0.9f && paint.color.r < 0.01f);
			// 360 is red again, and a saturation above 100 is taken as full.
			s.Run("click 660 400", "type 360", "wait 0.1");
			Assert.True(paint.color.r > 0.9f && paint.color.g < 0.01f);
			s.Run("click 660 441", "type 150", "wait 0.1");
			Assert.True(paint.color.r > 0.9f && paint.color.b < 0.01f);
			// The diffuse swatch resets Ventura Orange.
			s.Run("click 560 440", "wait 0.1");
			// The hue is read back by passing the material colour through a PaintColour, which
			// gives the same integer hue the editor shows.
			PaintColour diffuse = new PaintColour();
			diffuse.color = paint.color;
			diffuse.updateRGBFromColor();
			diffuse.updateColorFromRGB();
			Assert.Equal(34, diffuse.hsv[0]);
			// Copy puts the paint name and its diffuse RGBA, to three decimals, on the clipboard.
			// Mail prints a line carrying the same text and shows the sending message.
			s.Run("click 700 326");
			Assert.StartsWith("Ventura Orange\nDiffuse: RGBA(0.973, 0.553, 0.000, 1.000)\n", GUIUtility.systemCopyBuffer);
			s.Run("click 900 326", "wait 0.1");
			Assert.Contains("mail to Reviewer <reviewer@studio.example>, Client <client@customer.example>: DorroTor P13 Paint Update : Ventura Orange\nVentura Orange\nDiffuse: ", s.Output);
			Assert.True(s.Shows("SendingEmail"));
		}
	}

	[Fact]
	public void WebLinkEndsInTheConnectionMessageWithTheWebViewClosed()
	{
		using (Session s = new Session())
		{
			s.Run("click 972 716", "wait 1", "click 812 556", "wait 0.1");
			// Polls for up to 40 half-second waits (20 seconds), since the failure message arrives
			// after a delay.
			for (int i = 0; i < 40 && !s.Shows("INTERNET CONNECTION REQUIRED"); i++)
				s.Run("wait 0.5");
			Assert.True(s.Shows("INTERNET CONNECTION REQUIRED"));
			Assert.Contains("web view hidden", s.Output);
			// The web view component is removed, not just hidden.
			Assert.Null(Session.Find<GameObject>("DorroTorUI").GetComponent<UniWebView>());
			// The menus are drawn again.
			Assert.True(s.ButtonAt(20, 20));
		}
	}

	[Fact]
	public void MirrorHoldsThePaintsCubemap()
	{
		using (Session s = new Session())
		{
			Material mirror = Session.Find<Material>("mirror");
			// The cubemap follows the paint: slot B and then slot E pick paint 0 and swap in its
			// cubemap.
			Assert.Equal("reflect-etx-1-orange", mirror.GetTexture("_Cube").name);
			s.Run(MenuButton, "wait 1", "click 75 556", "wait 1.5", "click 264 634", "wait 1.5");
			Assert.Equal("reflect-etx-1-red", mirror.GetTexture("_Cube").name);
		}
	}
}
