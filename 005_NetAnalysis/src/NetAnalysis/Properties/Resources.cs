using System.Drawing;

namespace NetAnalysis.Properties
{
    /// <summary>
    /// The bitmaps the data tree (DataViewClient.BaseTreeView) draws: its expand arrows per level
    /// and its check boxes. Each is a PNG embedded under NetAnalysis.Properties.&lt;name&gt;.png
    /// (src/DataViewClient/Resources, blank placeholders for the original art).
    /// </summary>
    internal class Resources
    {
        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("NetAnalysis.Properties." + name + ".png"));
        }

        internal static Bitmap 绘图软件_菜单栏_下箭头1 { get { return Load("绘图软件_菜单栏_下箭头1"); } }
        internal static Bitmap 绘图软件_菜单栏_下箭头2 { get { return Load("绘图软件_菜单栏_下箭头2"); } }
        internal static Bitmap 绘图软件_菜单栏_下箭头3 { get { return Load("绘图软件_菜单栏_下箭头3"); } }
        internal static Bitmap 绘图软件_菜单栏_上箭头1 { get { return Load("绘图软件_菜单栏_上箭头1"); } }
        internal static Bitmap 绘图软件_菜单栏_上箭头2 { get { return Load("绘图软件_菜单栏_上箭头2"); } }
        internal static Bitmap 绘图软件_菜单栏_上箭头3 { get { return Load("绘图软件_菜单栏_上箭头3"); } }
        internal static Bitmap CheckBox_Drawing { get { return Load("CheckBox_Drawing"); } }
        internal static Bitmap CheckBox_Check_Drawing { get { return Load("CheckBox_Check_Drawing"); } }
    }
}
