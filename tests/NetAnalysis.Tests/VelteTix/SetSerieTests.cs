/*
 * Tests the SetSerie style editor: deleting a node through the tree's context menus, and saving
 * the series style XML to ZJY_CHART. Editor selects the "属性" group so its value editors are built,
 * then picks the one control whose Tag is the Setter element for the named property. Setter reads
 * the saved CONTENT back from the database and returns the same Setter. The save test inserts a
 * new style, reopens it by id and saves again, then checks that only one row exists. Its finally
 * block deletes the row when an id was assigned.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PlotChart;
using VelteTix;
using Xunit;
using static NetAnalysis.Tests.VelteTixTests.VelteTixTestHost;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// SetSerie: a series style edited through its tree and value panel, kept in ZJY_CHART.
    /// </summary>
    [Collection("WinForms")]
    public class SetSerieTests
    {
        /// <summary>Shows the Series.Attribute group (once) and returns the editor of one Setter.</summary>
        static Control Editor(SetSerie form, string property)
        {
            // Setting SelectedNode fills Pa_Set with the group's editors. The guard leaves the
            // selection alone when the group is already selected.
            TreeView tree = Get<TreeView>(form, "Tv_Tree");
            TreeNode group = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "属性");
            if (tree.SelectedNode != group) tree.SelectedNode = group;
            // The editors sit two levels down, inside the panels held by Pa_Set. Single fails the
            // test unless exactly one control carries a Setter with this Property.
            return Get<Panel>(form, "Pa_Set").Controls.Cast<Control>().SelectMany(p => p.Controls.Cast<Control>())
                .Single(c => c.Tag is XElement && ((XElement)c.Tag).Attribute("Property")?.Value == property);
        }

        [Fact]
        public void DeleteRemovesTheClickedRangeNotTheSelectedNode()
        {
            using (SetSerie form = new SetSerie())
            {
                form.Show();
                TreeView tree = Get<TreeView>(form, "Tv_Tree");
                // The first menu item on node [1][0] must add a child there, since the next click
                // reaches node [1][0][0] through it.
                tree.Nodes[1].Nodes[0].ContextMenu.MenuItems[0].PerformClick();
                // Moving the selection to another node shows that delete acts on the node whose
                // menu was clicked, not on the selected one.
                tree.SelectedNode = tree.Nodes[0];
                tree.Nodes[1].Nodes[0].Nodes[0].ContextMenu.MenuItems[0].PerformClick();
                // Both top-level nodes are still present and only the added child is gone.
                Assert.Equal(new[] { "序列", "彩色序列" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Empty(tree.Nodes[1].Nodes[0].Nodes);
            }
        }

        static XElement Setter(string id, string property)
        {
            // Loads the style's CONTENT XML by its id and parses it, so the checks read what was
            // stored rather than the form's state.
            XElement content = XElement.Parse(DbFactory.dbOperate.ExecuteString("select T.CONTENT from ZJY_CHART T WHERE T.ID=:ID", new System.Data.OracleClient.OracleParameter("ID", id)));
            return content.Element("Series").Element("Series.Attribute").Elements("Setter").Single(s => s.Attribute("Property").Value == property);
        }

        [Fact]
        public void NewStyleIsInsertedThenLoadedAndUpdated()
        {
            // id stays null until the first save returns, so the finally block deletes only a row
            // this test created.
            string id = null;
            try
            {
                using (SetSerie form = new SetSerie())
                {
                    form.Show();
                    // A new form starts with the ChartType editor showing "柱子"; the item is then
                    // picked by its ListItem ID "Line".
                    ComboBox type = (ComboBox)Editor(form, "ChartType");
                    Assert.Equal("柱子", type.Text);
                    type.SelectedItem = type.Items.Cast<global::Common.ListItem>().Single(i => i.ID == "Line");
                    Editor(form, "BorderWidth").Text = "3";
                    // Saving shows a message box, which is closed; form.ID then holds the new
                    // row's id.
                    Dialog(m => m.Close(), () => Get<Button>(form, "Bt_Save").PerformClick());
                    id = form.ID;
                }
                // An id of "0" would mean the save assigned no row.
                Assert.NotEqual("0", id);
                Assert.Equal("3", Setter(id, "BorderWidth").Attribute("Value").Value);
                Assert.Equal("Line", Setter(id, "ChartType").Attribute("Value").Value);
                Assert.Equal("序列配置", DbFactory.dbOperate.ExecuteString("select T.TYPE from ZJY_CHART T WHERE T.ID=:ID", new System.Data.OracleClient.OracleParameter("ID", id)));

                // Built with an id, the form loads the stored style. Saving it must keep the same
                // id, and the count of 1 confirms no second row was inserted.
                using (SetSerie form = new SetSerie(id))
                {
                    form.Show();
                    TextBox width = (TextBox)Editor(form, "BorderWidth");
                    Assert.Equal("3", width.Text);
                    width.Text = "4";
                    Dialog(m => m.Close(), () => Get<Button>(form, "Bt_Save").PerformClick());
                    Assert.Equal(id, form.ID);
                }
                Assert.Equal("4", Setter(id, "BorderWidth").Attribute("Value").Value);
                Assert.Equal("1", DbFactory.dbOperate.ExecuteString("select count(*) from ZJY_CHART T WHERE T.ID=:ID", new System.Data.OracleClient.OracleParameter("ID", id)));
            }
            finally
            {
                if (id != null) DbFactory.dbOperate.ExecuteNonQuery("DELETE FROM ZJY_CHART WHERE ID=:ID", new System.Data.OracleClient.OracleParameter("ID", id));
            }
        }
    }
}
