using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules the jobs rest on that need no scene.
public class RuleTests
{
	[Fact]
	public void PaintColourConvertsHexToRgbToHsvAndBack()
	{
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
		Assert.Equal(new[] { 7, 0, 1 }, paint.rgb);
	}

	[Fact]
	public void ClampRangeWrapsOnceAtBothEnds()
	{
		Engine.Reset();
		DorroTorUI ui = new GameObject("DorroTorUI").AddComponent<DorroTorUI>();
		Assert.Equal(9, ui.ClampRange(-1, 0, 9));
		Assert.Equal(0, ui.ClampRange(10, 0, 9));
		Assert.Equal(4, ui.ClampRange(4, 0, 9));
		Assert.Equal(358.5f, ui.ClampRangeFloat(-1.5f, 0, 359));
	}

	[Fact]
	public void ColourNamesAndColoursShareAnIndex()
	{
		DorroTorColour colours = new DorroTorColour();
		Assert.Equal(colours.count, colours.ExteriorColours().Length);
		Assert.Equal(colours.count, colours.ExterionColourNames().Length);
		Assert.Equal(colours.count, colours.ExteriorPaints().Length);
		Assert.Equal("Onyx", colours.ExterionColourNames()[7]);
		Assert.Equal(colours.Onyx, colours.ExteriorColours()[7]);
		Assert.Equal("Ventura Orange", colours.ExterionColourNames()[9]);
		Assert.Equal(colours.VenturaOrange, colours.ExteriorColours()[9]);
		Assert.Equal(colours.caliperCount, colours.CaliperColourNames().Length);
		Assert.Equal("Polished", colours.CaliperColourNames()[4]);
		Assert.Equal(colours.CaliperPolished, colours.CaliperColours()[4]);
	}
}
