/*
 * The version 2.0.1 parameter wrapper for one region. It wraps the region's own parameter in a
 * generated region class and the module parameter in a generated top-level class. Through these it
 * exposes getters and setters for the three RGBW colour coefficients, the white gain and the
 * fusion enable flag, and it reports fixed input and output bit depths.
 */
using ChromatixCommon;
using ChromatixFramework.Service;
using ChromatixFramework;

using xcfaremosaic_2_0_1;

using System.Xaml;
using System.Windows;
using TriggerPointsEditor;


namespace XCFARemosaic
{
    class XCFARemosaic_201 : ParameterBase
    {
        private xcfaremosaic20_rgn_dataTypeClass m_rgn;
        private chromatix_xcfaremosaic20TypeClass m_reserve;
        /// <summary>
        /// Fixed depths returned by GetInputBpp and GetOutputBpp; nothing here changes them after
        /// construction.
        /// </summary>
        private int m_InputBpp = 18;
        private int m_OutputBpp = 14;

        public XCFARemosaic_201(Parameter p, Parameter Reserve, Parameter ModuleParameter)
        {
	    m_rgn = new xcfaremosaic20_rgn_dataTypeClass(p);
            // Every region's wrapper is built over the same ModuleParameter, while m_rgn wraps
            // only this region's p.
            m_reserve = new chromatix_xcfaremosaic20TypeClass(ModuleParameter);
        }

        public int GetInputBpp()
        {
            return m_InputBpp;
        }
        public int GetOutputBpp()
        {
            return m_OutputBpp;
        }
        public Parameter GetRegionParameter()
        {
            return m_rgn.Parameter;
        }

	public Parameter GetRGBW_RCoeff()
        {
            return m_rgn.rgbw_r_coeffParameter;
        }

	public Parameter GetRGBW_GCoeff()
        {
            return m_rgn.rgbw_g_coeffParameter;
        }
	
	public Parameter GetRGBW_BCoeff()
        {
            return m_rgn.rgbw_b_coeffParameter;
        }

	public Parameter GetRGBW_WBGain()
        {
            return m_rgn.rgbw_wg_gainParameter;
        }

	public Parameter GetRGBWFusion_EnableParameter()
        {
            return m_reserve.enable_section.rgbw_fusion_enParameter;
        }
    public int GetRGBWFusion_Value()
    {
        return m_reserve.enable_section.rgbw_fusion_en;
    }
        /// <summary>
        /// Writes through the wrapper around ModuleParameter, unlike the coefficient and gain
        /// setters below, which write to the region wrapper.
        /// </summary>
        public void SetRGBWFusion_Enable(int val)
        {
            m_reserve.enable_section.rgbw_fusion_en = val;
        }

	public void SetRGBW_RCoeff(float val)
        {
	   m_rgn.rgbw_r_coeff = val;
        }

	public void SetRGBW_GCoeff(float val)
        {
	   m_rgn.rgbw_g_coeff = val;
        }
	
	public void SetRGBW_BCoeff(float val)
        {
	   m_rgn.rgbw_b_coeff = val;
        }

	public void SetRGBW_WBGain(float val)
        {
	   m_rgn.rgbw_wg_gain = val;
        }

    }
}
