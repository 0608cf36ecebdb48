/*
 * Edits the Data entries of type Sql held under DataConfig/Datas in the XML element passed to the
 * constructor, and tests each entry's SQL against an Oracle database. The constructor loads the
 * index table and fills the list. Selecting an item loads that entry into SqlConfig and the
 * controls. Add or Update runs the SQL through RunSql, which uses GetTable and tableIndex to swap
 * index names for table names and to pick connKey, then rebuilds the grid from the returned
 * columns. Save checks the grid, writes Field children into SqlConfig and attaches it to
 * AppChartXml. The Enabled states of the buttons keep this order: Save is enabled only by Add or
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using PlotChart;

namespace VelteTix
{
    public partial class SetData : Form
    {
        /// <summary>
        /// 当前数据配置源
        /// </summary>
        XElement SqlConfig = null;

        /// <summary>
        /// 从应用程序配置读取的数据
        /// </summary>
        private XElement AppChartXml;

        /// <summary>
        /// table索引
        /// </summary>
        DataTable tableIndex = new DataTable();

        /// <summary>
        /// Copied into the BeginTime and EndTime attributes by both Add and Update.
        /// </summary>
        string StartTime;
        string EndTime;
        /// <summary>
        /// 数据连接源
        /// </summary>
        string connKey;

        /// <summary>
        /// 获取的数据
        /// </summary>
        DataTable dtData = null;


        /// <summary>
        /// With this constructor AppChartXml stays null, so InitList and InitControlByName return
        /// at once, and tableIndex stays an empty table.
        /// </summary>
        public SetData()
        {
            InitializeComponent();
        }

        public SetData(XElement appChartXml, string startTime, string endTime)
        {
            InitializeComponent();

            this.AppChartXml = appChartXml;
            this.StartTime = startTime;
            this.EndTime = endTime;
            // The whole index table is read once here, using the connection string under
            // appSettings key "usesmdb"; GetTable then filters it in memory.
            string sqlGetTable = "SELECT * FROM T_TABLE_INDEX T";
            tableIndex = PlotChart.DbFactory.GetOperator(PlotChart.DbType.Oracle, System.Configuration.ConfigurationManager.AppSettings["usesmdb"].ToString()).ExecuteDataTable(sqlGetTable, null);
            InitForm();
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        private void InitForm()
        {
            InitList();

        }

        /// <summary>
        /// 初始化List
        /// </summary>
        private void InitList()
        {
            Lb_Datas.Items.Clear();
            if (AppChartXml == null)
            {
                return;
            }
            // Only Data elements whose Type is "Sql" are listed; other Data elements in the same
            // Datas node are left alone. DataConfig, Datas, Name and Note must exist, or an
            // exception is thrown.
            var lines = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data")
                        where el.Attribute("Type").Value == "Sql"
                        select el;
            foreach (var line in lines)
            {
                // ID takes the Name attribute, which is the key that Lb_Datas_SelectedIndexChanged
                // passes to InitControlByName.
                Common.ListItem li = new Common.ListItem();
                li.ID = line.Attribute("Name").Value;
                li.Name = line.Attribute("Note").Value;
                Lb_Datas.Items.Add(li);
            }
            // Once the list is rebuilt nothing is selected, so there is nothing yet to save or
            // delete.
            Bt_Save.Enabled = false;
            Bt_Delete.Enabled = false;
        }

        /// <summary>
        /// 根据name初始化文本框等控件
        /// </summary>
        /// <param name="strName"></param>
        private void InitControlByName(string strName)
        {
            if (AppChartXml == null)
            {
                return;
            }

            // Matches on both Type and Name; if several elements share a Name, only the first is
            // used.
            IEnumerable<XElement> lines = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data")
                                          where el.Attribute("Type").Value == "Sql" && el.Attribute("Name").Value == strName
                                          select el;
            if (lines.Count() == 0)
            {
                return;
            }
            // SqlConfig refers to the live element inside AppChartXml, so later changes edit the
            // configuration in place.
            SqlConfig = lines.First();

            Tb_Note.Text = lines.First().Attribute("Note").Value.ToString();
            Tb_SqlContent.Text = lines.First().Element("Content").Value.ToString();

            Gv_Colunm.Rows.Clear();
            // Adds one grid row per Field child. Cells 0 to 4 follow the designer column order
            // FieldName, Axis, Format, BadData, Log.
            foreach (var line in lines.First().Elements("Field"))
            {
                int j = Gv_Colunm.Rows.Add();
                Gv_Colunm.Rows[j].Cells[0].Value = line.Attribute("Name").Value;
                // A trimmed, case-insensitive "x" checks the Axis box; any other value clears it.
                if (line.Attribute("Axis").Value.Trim().ToLower() == "x")
                {
                    Gv_Colunm.Rows[j].Cells[1].Value = true;
                }
                else
                {
                    Gv_Colunm.Rows[j].Cells[1].Value = false;
                }
                Gv_Colunm.Rows[j].Cells[2].Value = line.Attribute("Format").Value.Trim();
                // BadData and Log are optional. A missing attribute throws on .Value, the catch
                // swallows it, and the cell is left empty.
                try
                {
                    Gv_Colunm.Rows[j].Cells[3].Value = line.Attribute("BadData").Value.Trim();
                }
                catch
                {
                }
                try
                {
                    if (line.Attribute("Log").Value.Trim().ToLower() == "true")
                    {
                        Gv_Colunm.Rows[j].Cells[4].Value = true;
                    }
                    else
                    {
                        Gv_Colunm.Rows[j].Cells[4].Value = false;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 由索引获取表名
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        string GetTable(string indexName)
        {
            string result = "";
            connKey = "";
            try
            {
                // Removes spaces, upper-cases and doubles single quotes for the DataTable.Select
                // filter; e.g. "idx a" becomes "IDXA".
                string filterName = indexName.Replace(" ", "").ToUpper().Replace("'", "''");
                // An unknown index makes Select return an empty array, so [0] throws. The catch
                // then leaves result and connKey as "".
                result = tableIndex.Select("INDEX_NAME='" + filterName + "'")[0]["TABLE_NAME"].ToString();
                connKey = tableIndex.Select("INDEX_NAME='" + filterName + "'")[0]["DB_NAME"].ToString();
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// 执行sql
        /// </summary>
        void RunSql(string sqlContent)
        {
            // Cleared first so that callers can treat a null dtData as failure.
            dtData = null;
            StringBuilder sbSql = new StringBuilder();
         
                sbSql.Append(" select * from ( ");
                string strSql = "";
                //将中文双引号转换为索引分隔标示，中文单引号转换为英文单引号
                strSql = sqlContent;
                // Full-width double quotes become the ° marker and full-width single quotes become
                // ASCII apostrophes. E.g. select a from “idx1” where b=‘x’ splits into ["select a
                // from ", "idx1", " where b='x'"].
                strSql = strSql.Replace("“", "°");
                strSql = strSql.Replace("”", "°");
                strSql = strSql.Replace("‘", "'");
                strSql = strSql.Replace("’", "'");
                string[] sqlValues = strSql.Trim().Split(new char[] { '°' });
                string tableName = "";
                for (int i = 0; i < sqlValues.Length; i++)
                {
                    // Even pieces are plain SQL and odd pieces are index names between markers; in
                    // the example piece 1 is replaced by the table GetTable finds.
                    if (i % 2 == 0)
                    {
                        sbSql.Append(" " + sqlValues[i] + " ");
                    }
                    else
                    {
                        tableName = GetTable(sqlValues[i]);
                        // An index name with no match is dropped from the SQL entirely.
                        if (tableName.Trim() != "")
                        {
                            sbSql.Append(" " + tableName + " ");
                        }
                    }
                }
                // The Oracle ROWNUM filter returns at most one row, since only the column names
                // are used.
                sbSql.Append(" ) where rownum < 2");
            
            try
            {
                // connKey comes from the most recent GetTable call and is not reset here. Any
                // failure, including a missing appSettings key, leaves dtData null.
                dtData = PlotChart.DbFactory.GetOperator(PlotChart.DbType.Oracle, System.Configuration.ConfigurationManager.AppSettings[connKey]).ExecuteDataTable(sbSql.ToString(), null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 列表选中项更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Lb_Datas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires while InitList clears the items, when SelectedItem
            // can be null.
            if (Lb_Datas.SelectedItem == null)
            {
                return;
            }
            // Loads the entry, then lets the user add, update or delete, but not save until Add or
            // Update has run the SQL.
            InitControlByName(((Common.ListItem)Lb_Datas.SelectedItem).ID);
            Bt_Add.Enabled = true;
            Bt_Update.Enabled = true;
            Bt_Delete.Enabled = true;
            Bt_Save.Enabled = false;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Add_Click(object sender, EventArgs e)
        {
            // The note is required because it is what the list identifies an entry by.
            if (Tb_Note.Text.Trim() == "")
            {
                MessageBox.Show("请输入说明！");
                Tb_Note.Focus();
                return;
            }
            RunSql(Tb_SqlContent.Text);
            if (dtData == null)
            {
                MessageBox.Show("输入的sql执行失败，请检查！");
                Tb_SqlContent.Focus();
                return;
            }

            // A fresh element not yet attached to AppChartXml; it joins the configuration only
            // when Save runs.
            SqlConfig = XElement.Parse(@" <Data Name='' Type='Sql' Note=''  BeginTime='' EndTime=''>
                                            <Content>
                                              
                                            </Content>
                                          </Data>");

            SqlConfig.Element("Content").Value = Tb_SqlContent.Text;
            //for automatic number for sql config
            int maxNum = 0;
            int num = 0;
            // Scans every Data element, not just the Sql ones. A name stripped of "Data" that
            // isn't an integer is skipped. E.g. Data1, Data7 and Chart give max 7, so the new name
            // is Data8; with none the name is Data1.
            foreach (var el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data"))
            {
                num = 0;
                try
                {
                    num = Convert.ToInt32(el.Attribute("Name").Value.Replace("Data", ""));
                }
                catch { continue; }
                if (num > maxNum)
                {
                    maxNum = num;
                }
            }
            maxNum++;

            SqlConfig.Attribute("Name").Value = "Data" + maxNum.ToString();
            SqlConfig.Attribute("Note").Value = Tb_Note.Text;
            SqlConfig.Attribute("BeginTime").Value = StartTime;
            SqlConfig.Attribute("EndTime").Value = EndTime;

            // Rebuilds the grid from the query's columns with defaults: Y axis, Double, the
            // bad-value list, no log. Earlier field settings are lost.
            Gv_Colunm.Rows.Clear();
            for (int i = 0; i < dtData.Columns.Count; i++)
            {
                int j = Gv_Colunm.Rows.Add();
                Gv_Colunm.Rows[j].Cells[0].Value = dtData.Columns[i].ColumnName;
                Gv_Colunm.Rows[j].Cells[1].Value = false;
                Gv_Colunm.Rows[j].Cells[2].Value = "Double";
                Gv_Colunm.Rows[j].Cells[3].Value = "-100000,-999.9,-999.90,0";
                Gv_Colunm.Rows[j].Cells[4].Value = false;


            }
            // Add and Update stay off until Save or Reset, so the grid stays tied to this
            // SqlConfig.
            Bt_Save.Enabled = true;
            Bt_Update.Enabled = false;
            Bt_Add.Enabled = false;
            Bt_Delete.Enabled = true;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Update_Click(object sender, EventArgs e)
        {
            // SqlConfig is set only by selecting a list item or by Add.
            if (SqlConfig == null)
            {
                MessageBox.Show("请输入选择！");
                return;
            }
            if (Tb_Note.Text.Trim() == "")
            {
                MessageBox.Show("请输入说明！");
                Tb_Note.Focus();
                return;
            }

            RunSql(Tb_SqlContent.Text);
            if (dtData == null)
            {
                MessageBox.Show("输入的sql执行失败，请检查！");
                Tb_SqlContent.Focus();
                return;
            }

            // Content, Note and times are written to the element at once, before Save; the Field
            // children are replaced only by Save.
            SqlConfig.Element("Content").Value = Tb_SqlContent.Text;
            SqlConfig.Attribute("Note").Value = Tb_Note.Text;
            SqlConfig.Attribute("BeginTime").Value = StartTime;
            SqlConfig.Attribute("EndTime").Value = EndTime;

            Gv_Colunm.Rows.Clear();
            for (int i = 0; i < dtData.Columns.Count; i++)
            {
                int j = Gv_Colunm.Rows.Add();
                Gv_Colunm.Rows[j].Cells[0].Value = dtData.Columns[i].ColumnName;
                Gv_Colunm.Rows[j].Cells[1].Value = false;
                Gv_Colunm.Rows[j].Cells[2].Value = "Double";
                Gv_Colunm.Rows[j].Cells[3].Value = "-100000,-999.9,-999.90,0";
                Gv_Colunm.Rows[j].Cells[4].Value = false;


            }


            Bt_Save.Enabled = true;
            Bt_Update.Enabled = false;
            Bt_Add.Enabled = false;
            Bt_Delete.Enabled = true;

        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Save_Click(object sender, EventArgs e)
        {
            // An empty grid means no successful Add or Update since the last reset.
            if (Gv_Colunm.Rows.Count == 0)
            {
                MessageBox.Show("请重置重新输入sql！");
                return;
            }

            // Removes old Field children one at a time, so Save rewrites them all from the grid.
            while (SqlConfig.Elements("Field").Count() != 0)
            {
                SqlConfig.Elements("Field").First().Remove();
            }
            bool isExitXAxis = false;
            foreach (DataGridViewRow dgr in Gv_Colunm.Rows)
            {
                // The checkbox cell holds a bool, whose ToString gives "True" or "False". At least
                // one X column is required, X columns must not be Double, and all other columns
                // must be Double.
                if (dgr.Cells[1].Value.ToString().ToLower() == "true")
                {
                    isExitXAxis = true;
                    if (dgr.Cells[2].Value.ToString().ToLower() == "double")
                    {
                        MessageBox.Show("x轴数据类型不能为double，请检查！");
                        return;

                    }
                }
                else
                {
                    if (dgr.Cells[2].Value.ToString().ToLower() != "double")
                    {
                        MessageBox.Show("y轴数据类型必须为double，请检查！");
                        return;

                    }
                }

            }
            if (!isExitXAxis)
            {
                MessageBox.Show("必须有一列作为x轴，请检查！");
                return;
            }
            foreach (DataGridViewRow dgr in Gv_Colunm.Rows)
            {
                // One Field element per grid row. Log is stored as the bool's text "True" or
                // "False", which InitControlByName reads case-insensitively.
                XElement field = XElement.Parse(@"<Field Name=''  Axis='' Format='' BadData='' Log='' />");
                field.Attribute("Name").Value = dgr.Cells[0].Value.ToString();
                if (dgr.Cells[1].Value.ToString().ToLower() == "true")
                {
                    field.Attribute("Axis").Value = "X";
                }
                else
                {
                    field.Attribute("Axis").Value = "Y";
                }
                field.Attribute("Format").Value = dgr.Cells[2].Value.ToString();
                field.Attribute("BadData").Value = dgr.Cells[3].Value.ToString();
                field.Attribute("Log").Value = dgr.Cells[4].Value.ToString();
                SqlConfig.Add(field);
            }

            //如果已经存在先去除元素
            try
            {
                // Remove throws when the element has no parent, as after Add, and the catch
                // swallows it. An element already in the configuration is detached and then
                // re-added at the end of Datas.
                SqlConfig.Remove();
            }
            catch
            { }

            AppChartXml.Element("DataConfig").Element("Datas").Add(SqlConfig);
            // InitList refreshes the list and disables Save and Delete; the lines after it turn
            // Delete back on.
            InitList();
            Bt_Add.Enabled = true;
            Bt_Update.Enabled = true;
            Bt_Delete.Enabled = true;
            MessageBox.Show("保存成功！");
        }


        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_ReSet_Click(object sender, EventArgs e)
        {
            MessageBoxButtons messButton = MessageBoxButtons.OKCancel; //定义按钮变量为1个OK和1个cancel
            DialogResult dr = MessageBox.Show("确定要重置吗?", "重置", messButton);

            if (dr == DialogResult.Cancel)//cancel的情况 
            {
                return;
            }
            // Clearing SqlConfig makes Update refuse to run until an item is selected or added
            // again.
            SqlConfig = null;
            Tb_Note.Text = "";
            Tb_SqlContent.Text = "";
            Bt_Add.Enabled = true;
            Bt_Update.Enabled = false;
            Bt_Save.Enabled = false;
            Bt_Delete.Enabled = false;
            Gv_Colunm.Rows.Clear();

        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Close_Click(object sender, EventArgs e)
        {
            this.Close();
            return;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Delete_Click(object sender, EventArgs e)
        {
            // Nothing happens until an entry has been selected or added.
            if (SqlConfig == null)
            {
                return;
            }
            try
            {
                // Detaches the element from AppChartXml. For an unsaved Add the element has no
                // parent, so this throws and the catch swallows it.
                SqlConfig.Remove();
            }
            catch
            {
            }
            InitList();


            SqlConfig = null;
            Tb_Note.Text = "";
            Tb_SqlContent.Text = "";
            Bt_Add.Enabled = true;
            Bt_Update.Enabled = false;
            Bt_Save.Enabled = false;
            Bt_Delete.Enabled = false;
            Gv_Colunm.Rows.Clear();
        }

    }
}
