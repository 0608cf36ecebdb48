// Stand-in for IrisSkin's Sunisoft.IrisSkin.SkinEngine (IrisSkin4.dll), a commercial skinning
// component that is not to be had. It keeps the settings the program gives it and paints nothing:
// forms keep their own look. Only the members DataViewClient.MainForm uses.
using System.ComponentModel;
using System.Drawing;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public SkinEngine()
        {
        }

        public bool __DrawButtonFocusRectangle { get; set; }
        public Color DisabledButtonTextColor { get; set; } = Color.Gray;
        public Color DisabledMenuFontColor { get; set; } = SystemColors.GrayText;
        public Color InactiveCaptionColor { get; set; } = SystemColors.InactiveCaptionText;
        public string SerialNumber { get; set; } = "";
        /// <summary>The .ssk skin file; held only.</summary>
        public string SkinFile { get; set; }
        public bool SkinDialogs { get; set; } = true;
        public bool Active { get; set; } = true;
    }
}
