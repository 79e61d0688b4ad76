/*
 * Builds a region node with four zeroed float leaves and a module node whose enable_section holds
 * an int fusion leaf. It then drives XCFARemosaic_201's setters and checks that each value landed
 * in those same nodes and that the getters return the very node objects.
 */
using ChromatixCommon;
using XCFARemosaic;
using Xunit;

public class RegionParameterTests
{
    [Fact]
    public void EditsReachTheRegionAndModuleTrees()
    {
        var region = new Parameter("rgn",
            new Parameter("rgbw_r_coeff") { Value = 0f },
            new Parameter("rgbw_g_coeff") { Value = 0f },
            new Parameter("rgbw_b_coeff") { Value = 0f },
            new Parameter("rgbw_wg_gain") { Value = 0f });
        var fusion = new Parameter("rgbw_fusion_en") { Value = 0 };
        var module = new Parameter("xcfaremosaic20", new Parameter("enable_section", fusion));

        // The middle argument is a reserve node with no children; nothing here reads it.
        var view = new XCFARemosaic_201(region, new Parameter("reserve"), module);
        view.SetRGBW_RCoeff(0.25f);
        view.SetRGBW_GCoeff(0.5f);
        view.SetRGBW_BCoeff(0.75f);
        view.SetRGBW_WBGain(1.5f);
        view.SetRGBWFusion_Enable(1);

        // Value is typed as object, so these compare boxed floats; 0.25, 0.5, 0.75 and 1.5 are
        // exact in binary, so the equality holds.
        Assert.Equal(0.25f, region.FindChild("rgbw_r_coeff").Value);
        Assert.Equal(0.5f, region.FindChild("rgbw_g_coeff").Value);
        Assert.Equal(0.75f, region.FindChild("rgbw_b_coeff").Value);
        Assert.Equal(1.5f, region.FindChild("rgbw_wg_gain").Value);
        // A boxed int 1 does not equal a boxed 1f, so this passes only if an int was stored.
        Assert.Equal(1, fusion.Value);
        Assert.Equal(1, view.GetRGBWFusion_Value());

        // Assert.Same checks reference identity, proving the view hands back the caller's own
        // nodes.
        Assert.Same(region, view.GetRegionParameter());
        Assert.Same(region.FindChild("rgbw_r_coeff"), view.GetRGBW_RCoeff());
        Assert.Same(region.FindChild("rgbw_g_coeff"), view.GetRGBW_GCoeff());
        Assert.Same(region.FindChild("rgbw_b_coeff"), view.GetRGBW_BCoeff());
        Assert.Same(region.FindChild("rgbw_wg_gain"), view.GetRGBW_WBGain());
        Assert.Same(fusion, view.GetRGBWFusion_EnableParameter());
    }
}
