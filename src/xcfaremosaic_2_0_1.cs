/*
 * Wraps parameter-tree nodes of data version 2.0.1 in typed properties. The region class reads and
 * writes four float coefficients stored as children of one trigger region. The module class
 * resolves the "enable_section" child once, in its constructor, and its wrapper exposes an int
 * fusion flag. Each typed property looks its child up by name on every access and converts the
 * stored object, so edits land directly in the host's tree.
 */
using System;
using ChromatixCommon;

namespace xcfaremosaic_2_0_1
{
    /// <summary>
    /// Typed access to one trigger region of data version 2.0.1; reads and writes go to the
    /// region's own child parameters.
    /// </summary>
    public class xcfaremosaic20_rgn_dataTypeClass
    {
        /// <summary>
        /// Holds the caller's region node by reference, so setter writes are visible through that
        /// same node.
        /// </summary>
        private Parameter m_Parameter;

        public xcfaremosaic20_rgn_dataTypeClass(Parameter region)
        {
            m_Parameter = region;
        }

        public Parameter Parameter
        {
            get { return m_Parameter; }
        }

        public Parameter rgbw_r_coeffParameter
        {
            // FindChild returns null when the region lacks this child, and the typed property
            // below then throws a NullReferenceException on .Value.
            get { return m_Parameter.FindChild("rgbw_r_coeff"); }
        }

        public Parameter rgbw_g_coeffParameter
        {
            get { return m_Parameter.FindChild("rgbw_g_coeff"); }
        }

        public Parameter rgbw_b_coeffParameter
        {
            get { return m_Parameter.FindChild("rgbw_b_coeff"); }
        }

        public Parameter rgbw_wg_gainParameter
        {
            get { return m_Parameter.FindChild("rgbw_wg_gain"); }
        }

        public float rgbw_r_coeff
        {
            // Convert.ToSingle accepts any convertible stored value, so an int 2 reads as 2.0f and
            // a null Value reads as 0f; the setter stores a boxed float.
            get { return Convert.ToSingle(rgbw_r_coeffParameter.Value); }
            set { rgbw_r_coeffParameter.Value = value; }
        }

        public float rgbw_g_coeff
        {
            get { return Convert.ToSingle(rgbw_g_coeffParameter.Value); }
            set { rgbw_g_coeffParameter.Value = value; }
        }

        public float rgbw_b_coeff
        {
            get { return Convert.ToSingle(rgbw_b_coeffParameter.Value); }
            set { rgbw_b_coeffParameter.Value = value; }
        }

        public float rgbw_wg_gain
        {
            get { return Convert.ToSingle(rgbw_wg_gainParameter.Value); }
            set { rgbw_wg_gainParameter.Value = value; }
        }
    }

    /// <summary>
    /// Typed access to the module parameter of data version 2.0.1: its enable section.
    /// </summary>
    public class chromatix_xcfaremosaic20TypeClass
    {
        private xcfaremosaic20_enable_sectionTypeClass m_enable_section;

        public chromatix_xcfaremosaic20TypeClass(Parameter module)
        {
            // If the module has no "enable_section" child, the wrapper keeps null and its
            // properties throw on first use rather than here.
            m_enable_section = new xcfaremosaic20_enable_sectionTypeClass(module.FindChild("enable_section"));
        }

        public xcfaremosaic20_enable_sectionTypeClass enable_section
        {
            get { return m_enable_section; }
        }
    }

    public class xcfaremosaic20_enable_sectionTypeClass
    {
        private Parameter m_Parameter;

        public xcfaremosaic20_enable_sectionTypeClass(Parameter section)
        {
            m_Parameter = section;
        }

        public Parameter rgbw_fusion_enParameter
        {
            get { return m_Parameter.FindChild("rgbw_fusion_en"); }
        }

        public int rgbw_fusion_en
        {
            // Convert.ToInt32 rounds a stored float, so 0.6 reads as 1; the setter stores a boxed
            // int.
            get { return Convert.ToInt32(rgbw_fusion_enParameter.Value); }
            set { rgbw_fusion_enParameter.Value = value; }
        }
    }
}
