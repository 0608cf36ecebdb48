/*
 * Lets the configuration XML kept in the ZJY_CHART table be edited as text. The constructor reads
 * CONTENT through the shared PlotChart.DbFactory.dbOperate and shows it indented in the text box.
 * The Save button parses the box, checks each top-level element and writes the XML back as one
 * unindented string through a bound parameter. Reading and writing use the same TYPE filter.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace VelteTix
{
    /// <summary>
    /// 数据配置: edits the data configuration XML (ZJY_CHART row of TYPE '数据配置') that
    /// SpeedPlot builds its field and image trees from.
    /// </summary>
    public class DataConfig : Form
    {
        const string selectSql = "SELECT T.CONTENT FROM ZJY_CHART T WHERE T.TYPE='数据配置'";
        const string updateSql = "UPDATE ZJY_CHART SET CONTENT=:CONTENT WHERE TYPE='数据配置'";

        private TextBox Tb_Xml;
        private Button Bt_Save;
        private Button Bt_Close;

        public DataConfig()
        {
            Text = "数据配置";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(760, 560);

            Tb_Xml = new TextBox() { Name = "Tb_Xml", Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsTab = true, Dock = DockStyle.Fill };
            Panel pa = new Panel() { Dock = DockStyle.Bottom, Height = 40 };
            Bt_Save = new Button() { Name = "Bt_Save", Text = "保存", Location = new Point(560, 8), Size = new Size(80, 24) };
            Bt_Close = new Button() { Name = "Bt_Close", Text = "关闭", Location = new Point(660, 8), Size = new Size(80, 24) };
            Bt_Save.Click += new EventHandler(Bt_Save_Click);
            Bt_Close.Click += new EventHandler(Bt_Close_Click);
            pa.Controls.Add(Bt_Save);
            pa.Controls.Add(Bt_Close);
            Controls.Add(Tb_Xml);
            Controls.Add(pa);

            string content = PlotChart.DbFactory.dbOperate.ExecuteString(selectSql);
            // Blank or whitespace-only content leaves the box empty. Any other content must be
            // well-formed XML, because XElement.Parse throws on it here in the constructor, before
            // the form is shown.
            Tb_Xml.Text = content.Trim() == "" ? "" : XElement.Parse(content).ToString();
        }

        private void Bt_Save_Click(object sender, EventArgs e)
        {
            XElement xml;
            try
            {
                // A parse failure shows the parser's message and returns before anything reaches
                // the database.
                xml = XElement.Parse(Tb_Xml.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("XML格式错误：" + ex.Message);
                return;
            }
            // SpeedPlot's trees read Type, Note and Name from every top-level element.
            if (xml.Elements().Any(el => el.Attribute("Type") == null || el.Attribute("Note") == null || el.Attribute("Name") == null))
            {
                MessageBox.Show("每个表节点都必须有Type、Note和Name属性！");
                return;
            }
            // DisableFormatting stores the XML without the indentation added for display. The
            // value goes through a named parameter rather than being spliced into the SQL text.
            IDataParameter[] paras = { new OracleParameter("CONTENT", xml.ToString(SaveOptions.DisableFormatting)) };
            PlotChart.DbFactory.dbOperate.ExecuteNonQuery(updateSql, paras);
            MessageBox.Show("保存成功！");
        }

        private void Bt_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
