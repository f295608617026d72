/*
 * Checks the hex, RGB and HSV conversions, range wrapping, colour-table indexing, font fitting and
 * button coordinates directly, plus some navigation, blend, hotspot and door rules through
 * Session. Tests that build a lone component without a Session call Engine.Reset first. Parallel
 * test runs are off for the whole assembly because Session swaps the shared Console.Out, and the
 * engine's object lookup and exception list are static.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules the jobs rest on that need no scene.
public class RuleTests
{
	[Fact]
	public void PaintColourConvertsHexToRgbToHsvAndBack()
	{
		// FF8000 gives 255,128,0; with a maximum of 255 and a minimum of 0, both saturation and
		// value are 100, and the hue is 30 degrees. Going the other way, HSV 240,50,50 gives
		// 64,64,128, which is hex 404080.
		PaintColour paint = new PaintColour();
		paint.hsvFromHex("FF8000");
		Assert.Equal(new[] { 255, 128, 0 }, paint.rgb);
		Assert.Equal(new[] { 30, 100, 100 }, paint.hsv);
		Assert.Equal(new Color(1f, 128f / 255f, 0f, 1f), paint.color);

		paint.hexFromHSV(new[] { 240, 50, 50 });
		Assert.Equal(new[] { 64, 64, 128 }, paint.rgb);
		Assert.Equal("404080", paint.hex);

		// A character that is not a hex digit reads as 0.
		paint.rgbFromHex("G7Z0x1");
		// The pairs G7, Z0 and x1 read as 7, 0 and 1, so x counts as a non-hex digit.
		Assert.Equal(new[] { 7, 0, 1 }, paint.rgb);
	}

	[Fact]
	public void ClampRangeWrapsOnceAtBothEnds()
	{
		Engine.Reset();
		DorroTorUI ui = new GameObject("DorroTorUI").AddComponent<DorroTorUI>();
		// A value one below the range wraps to the top, and one above wraps to the bottom. The
		// float version wraps by the range plus one, so -1.5 becomes 358.5.
		Assert.Equal(9, ui.ClampRange(-1, 0, 9));
		Assert.Equal(0, ui.ClampRange(10, 0, 9));
		Assert.Equal(4, ui.ClampRange(4, 0, 9));
		Assert.Equal(358.5f, ui.ClampRangeFloat(-1.5f, 0, 359));
	}

	[Fact]
	public void ColourNamesAndColoursShareAnIndex()
	{
		DorroTorColour colours = new DorroTorColour();
		// The colour, name and paint arrays must all have the reported count, so one index is
		// valid across them.
		Assert.Equal(colours.count, colours.ExteriorColours().Length);
		Assert.Equal(colours.count, colours.ExteriorColourNames().Length);
		Assert.Equal(colours.count, colours.ExteriorPaints().Length);
		Assert.Equal("Onyx", colours.ExteriorColourNames()[7]);
		Assert.Equal(colours.Onyx, colours.ExteriorColours()[7]);
		Assert.Equal("Ventura Orange", colours.ExteriorColourNames()[9]);
		Assert.Equal(colours.VenturaOrange, colours.ExteriorColours()[9]);
		Assert.Equal(colours.caliperCount, colours.CaliperColourNames().Length);
		Assert.Equal("Polished", colours.CaliperColourNames()[4]);
		Assert.Equal(colours.CaliperPolished, colours.CaliperColours()[4]);
	}

	[Fact]
	public void FontFitsOneLineOrWrappedAndTheStyleKeepsItsSize()
	{
		Engine.Reset();
		ScreenInformation si = new GameObject("si").AddComponent<ScreenInformation>();
		// The style starts at size 7, and the final check shows the method does not leave its
		// result in the caller's style.
		GUIStyle style = new GUIStyle { fontSize = 7 };
		// A glyph is 0.6 x the size wide: five fit 60 wide up to size 20.
		Assert.Equal(20f, si.CalculateIdealMaximumFontSize(style, new GUIContent("ABCDE"), 60, 100, true));
		// Wrapped, "ABCDE ABCDE" takes two lines of 1.2 x the size in 50 high: size 20.
		Assert.Equal(20f, si.CalculateIdealMaximumFontSize(style, new GUIContent("ABCDE ABCDE"), 60, 50, false));
		Assert.Equal(7, style.fontSize);
	}

	[Fact]
	public void EveryButtonCellHasItsCoords()
	{
		using (Session s = new Session())
		{
			DorroTorUI ui = Session.Find<GameObject>("DorroTorUI").GetComponent<DorroTorUI>();
			foreach (Button b in Enum.GetValues(typeof(Button)))
			{
				// Every Button value must give the same rect by index and by name, with a positive
				// width, and no lookup may print the wrong-type message.
				Rect byIndex = ui.GetCoords((int)b), byName = ui.GetCoords(b.ToString());
				Assert.Equal((byName.x, byName.y, byName.width, byName.height), (byIndex.x, byIndex.y, byIndex.width, byIndex.height));
				Assert.True(byIndex.width > 0, b.ToString());
			}
			Assert.DoesNotContain("Incorrect coords type.", s.Output);
		}
	}

	[Fact]
	public void NavigationKeepsItsLimitsAndLeavesAPaintSwipeAlone()
	{
		using (Session s = new Session())
		{
			Transform camera = Session.Find<GameObject>("ARCamera").transform;
			Vector3 car = Session.Find<GameObject>("car").transform.position;
			// Dragging far down caps the pitch at 80. Scrolling in by 20 stops at a distance of
			// 1.5, and scrolling out by 20 stops at 10.
			s.Run("click 555 57", "wait 1.5", "drag 500 100 500 700");
			Assert.Equal(80f, camera.eulerAngles.x, 2);
			s.Run("scroll 20");
			Assert.Equal(1.5f, Vector3.Distance(camera.position, car), 3);
			s.Run("scroll -20");
			Assert.Equal(10f, Vector3.Distance(camera.position, car), 3);

			Vector3 before = camera.position;
			// A 100-pixel drag in the paint window steps it from 6 to 7, so slot A shows paint 7,
			// and the camera has not moved: a swipe there does not orbit.
			s.Run("click 50 716", "wait 1", "click 75 556", "wait 1.5", "drag 350 740 350 640", "wait 1", "click 43 634", "wait 0.1");
			Assert.Equal(before, camera.position);
			Assert.True(s.Shows("ONYX"));
		}
	}

	[Fact]
	public void APickDuringABlendEndsOnTheLaterPaint()
	{
		using (Session s = new Session())
		{
			// Slot F is pressed 0.3 seconds into the blend towards paint 0; the result is paint 1,
			// and the mirror's reflect colour is half that paint's diffuse.
			s.Run("click 50 716", "wait 1", "click 75 556", "wait 1.5", "click 264 634", "wait 0.3", "click 231 712", "wait 1.5");
			DorroTorColour colours = new DorroTorColour();
			Assert.Equal(colours.ExteriorPaints()[1].diffuse, Session.Find<Material>("DorroTorPaint").color);
			Assert.Equal(colours.ExteriorPaints()[1].diffuse * 0.5f, Session.Find<Material>("mirror").GetColor("_ReflectColor"));
			Assert.True(s.Shows("BOURBON"));
		}
		// Inside the car a pick is applied at once; one made while an earlier pick still blends
		// stays.
		using (Session s = new Session())
		{
			// Opens the doors, picks paint 0, then scrolls inside 0.1 seconds later while that
			// blend is still running.
			s.Run("click 555 57", "wait 1.5", "click 50 716", "wait 1", "click 153 745", "wait 4", "click 75 556", "wait 1.5", "click 264 634", "wait 0.1", "scroll 2", "wait 0.3");
			Assert.True(s.Shows("INTERIOR VIEW"));
			// The second pick ends on paint 1 for the body and on the matching rear interior
			// colour.
			s.Run("click 231 712", "wait 1.5");
			DorroTorColour colours = new DorroTorColour();
			Assert.Equal(colours.ExteriorPaints()[1].diffuse, Session.Find<Material>("DorroTorPaint").color);
			Assert.Equal(Session.Find<GameObject>("DorroTorUI").GetComponent<DorroTorUI>().InteriorRearColours(1), Session.Find<Material>("interiorRear").color);
		}
	}

	[Fact]
	public void ADragOverAHotspotOpensNoPanel()
	{
		using (Session s = new Session())
		{
			// A 40-pixel drag across the engine hotspot at 400,450 counts as orbiting, not as a
			// tap.
			s.Run("click 555 57", "wait 1.5", "drag 380 450 420 450", "wait 0.3");
			Assert.False(s.Shows("A twin-turbo V8 sits behind the seats."));
			// The hotspot sits by the orbit's centre, so after the drag a tap still finds it.
			s.Run("click 400 450", "wait 0.3");
			Assert.True(s.Shows("A twin-turbo V8 sits behind the seats."));
		}
	}

	[Fact]
	public void AirflowWaitsForOpenDoorsToShut()
	{
		using (Session s = new Session())
		{
			GameObject airflow = Session.Find<GameObject>("airflowObject");
			// The doors are 3.5 seconds into opening when airflow is picked. The title shows at
			// once, but the flow stays off until the doors have shut 2.5 seconds later, with the
			// seal hidden.
			s.Run("click 50 716", "wait 1", "click 153 745", "wait 3.5", "click 75 712", "wait 1");
			Assert.True(s.Shows("AIRFLOW"));
			Assert.False(airflow.activeSelf);
			s.Run("wait 2.5");
			Assert.True(airflow.activeSelf);
			Assert.False(Session.Find<GameObject>("doorseal").activeSelf);
		}
	}
}
