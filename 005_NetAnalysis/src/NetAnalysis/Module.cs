/*
 * Represents one row of NET_T_MODULE_INFO, a module with id, code, name, note, image and page, and
 * offers static lookups over the module tree. The string constructor parses the id, queries the
 * table through DbFactory.dbOperate and copies the first matching row into the properties. Each
 * static method passes the table name, the needed column names and the fixed code length LevelLen
 * to TreeOperate, which returns the matching upper or lower codes, ids or names as one joined
 * string. The methods differ only in whether they start from a code or an id and which column they
 * return.
 */
using System;
using System.Data;
using Util;
using DbFactory = PlotChart.DbFactory;

namespace NetAnalysis
{
    /// <summary>
    ///Module 的摘要说明
    /// </summary>
    internal class Module
    {
		/// <summary>
		/// Leaves every property at its default: ModuleId is 0 and the string properties are null.
		/// </summary>
		public Module()
		{
		}

		public Module(string moduleId)
		{
			try
			{
                // If the text is not an integer, for example "ab", Parse throws before the
                // assignment and the constructor returns with no query and ModuleId still 0.
                ModuleId = Int32.Parse(moduleId);
			}
			catch
			{
				return;
			}

			string strCmd = "";

			// The trimmed text rather than the parsed number goes into the query; since Parse has
			// already accepted it, it holds only digits with an optional sign and whitespace.
			strCmd = "SELECT * FROM NET_T_MODULE_INFO WHERE MODULEID='" + moduleId.Trim() + "'";

			DataTable tabTemp = DbFactory.dbOperate.ExecuteDataTable(strCmd, null);

			// Only the first row is read, and a NULL column becomes an empty string because
			// DBNull.ToString returns one; when no row matches, ModuleId is set back to 0 and the
			// string properties stay null.
			if (tabTemp.Rows.Count > 0)
			{
                ModuleCode = tabTemp.Rows[0]["MODULECODE"].ToString().Trim();
                ModuleName = tabTemp.Rows[0]["MODULENAME"].ToString().Trim();
                ModuleNote = tabTemp.Rows[0]["MODULENOTE"].ToString().Trim();
                ModuleImage = tabTemp.Rows[0]["MODULEIMAGE"].ToString().Trim();
                ModulePage = tabTemp.Rows[0]["MODULEPAGE"].ToString().Trim();
			}
			else
			{
                ModuleId = 0;
			}
		}

		#region 公有类方法

		#region 公有静态函数

		/// <summary>
		/// 根据模块编码，返回下级模块编码，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>下级模块编码，以split隔开</returns>
		public static string GetSubCodeSplitByCode(string strCode, string strSqlCon)
		{
			// LevelLen, the fixed code length of 4, goes into every TreeOperate call in this
			// class, so changing it changes how all these lookups treat module codes.
			return TreeOperate.GetSubCodeSplitByCode(strCode, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", strSqlCon);
		}

		/// <summary>
		/// 根据模块编码，返回下级编号，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>下级编号，以split隔开</returns>
		public static string GetSubIdSplitByCode(string strCode, string strSqlCon)
		{
			// The id variants add the MODULEID column so TreeOperate can return ids instead of
			// codes.
			return TreeOperate.GetSubIdSplitByCode(strCode, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", strSqlCon);
		}

		/// <summary>
		/// 根据模块编码，返回下级模块名称，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>下级模块名称，以split隔开</returns>
		public static string GetSubNameSplitByCode(string strCode, string strSplit, string strSqlCon)
		{
			// Only the name variants take strSplit and pass it on as the separator, along with the
			// MODULENAME column.
			return TreeOperate.GetSubNameSplitByCode(strCode, strSplit, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULENAME", strSqlCon);
		}

		/// <summary>
		/// 根据模块编号，返回下级模块编码，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>下级模块编码，以split隔开</returns>
		public static string GetSubCodeSplitById(string strId, string strSqlCon)
		{
			// Starts from a module id, so TreeOperate is given MODULEID to find the row before it
			// reads the code.
			return TreeOperate.GetSubCodeSplitById(strId, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", strSqlCon);
		}

		/// <summary>
		/// 根据模块编号，返回下级模块编号，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>下级模块编号，以split隔开</returns>
		public static string GetSubIdSplitById(string strId, string strSqlCon)
		{
			return TreeOperate.GetSubIdSplitById(strId, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", strSqlCon);
		}

		/// <summary>
		/// 根据模块编号，返回下级模块名称，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>下级模块名称，以split隔开</returns>
		public static string GetSubNameSplitById(string strId, string strSplit, string strSqlCon)
		{
			return TreeOperate.GetSubNameSplitById(strId, strSplit, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", "MODULENAME", strSqlCon);
		}

		/// <summary>
		/// 根据模块编码，返回上级授权编码，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>上级授权编码，以split隔开</returns>
		public static string GetSupCodeSplitByCode(string strCode)
		{
			// Unlike the other methods this passes no table, column or connection, so TreeOperate
			// has only the code and LevelLen to work from.
			return TreeOperate.GetSupCodeSplitByCode(strCode, LevelLen);
		}

		/// <summary>
		/// 根据模块编码，返回上级授权编号，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>上级授权编号，以split隔开</returns>
		public static string GetSupIdSplitByCode(string strCode, string strSqlCon)
		{
			return TreeOperate.GetSupIdSplitByCode(strCode, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", strSqlCon);
		}

		/// <summary>
		/// 根据模块编码，返回上级模块名称，以split隔开
		/// </summary>
		/// <param name="strCode">模块编码</param>
		/// <returns>上级模块名称，以split隔开</returns>
		public static string GetSupNameSplitByCode(string strCode, string strSplit, string strSqlCon)
		{
			return TreeOperate.GetSupNameSplitByCode(strCode, strSplit, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULENAME", strSqlCon);
		}

		/// <summary>
		/// 根据模块编号，返回上级模块编码，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>上级模块编码，以split隔开</returns>
		public static string GetSupCodeSplitById(string strId)
		{
			// This variant passes the table and columns but, unlike GetSupIdSplitById, no
			// connection string.
			return TreeOperate.GetSupCodeSplitById(strId, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID");
		}

		/// <summary>
		/// 根据模块编号，返回上级模块编号，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>上级模块编号，以split隔开</returns>
		public static string GetSupIdSplitById(string strId, string strSqlCon)
		{
			return TreeOperate.GetSupIdSplitById(strId, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", strSqlCon);
		}

		/// <summary>
		/// 根据模块编号，返回上级模块名称，以split隔开
		/// </summary>
		/// <param name="strId">模块编号</param>
		/// <returns>上级模块名称，以split隔开</returns>
		public static string GetSupNameSplitById(string strId, string strSplit, string strSqlCon)
		{
			// Needs all three columns: MODULEID to find the start row, MODULECODE to walk the tree
			// and MODULENAME for the returned text.
			return TreeOperate.GetSupNameSplitById(strId, strSplit, LevelLen, "NET_T_MODULE_INFO", "MODULECODE", "MODULEID", "MODULENAME", strSqlCon);
		}

		#endregion

		#endregion

		#region 属性、字段

		/// <summary>
		/// 编码长度
		/// </summary>
		public const int LevelLen = 4;

		/// <summary>
		/// 目录级数
		/// </summary>
		public const int LevelNum = 5;

		/// <summary>
		/// ModuleId is 0 after a failed parse or when no row matches, and otherwise holds the
		/// parsed id.
		/// </summary>
		private int mModuleId;
		/// <summary>
		/// 模块编号
		/// </summary>
		public int ModuleId
		{
			get { return mModuleId; }
			set { mModuleId = value; }
		}

		private string mModuleCode;
		/// <summary>
		/// 模块编码
		/// </summary>
		public string ModuleCode
		{
			get { return mModuleCode; }
			set { mModuleCode = value; }
		}

		private string mModuleName;
		/// <summary>
		/// 模块名称
		/// </summary>
		public string ModuleName
		{
			get { return mModuleName; }
			set { mModuleName = value; }
		}
        private string mModuleNote;
		/// <summary>
        /// 模块描述
		/// </summary>
        public string ModuleNote
		{
            get { return mModuleNote; }
            set { mModuleNote = value; }
		}

		private string mModuleImage;
		/// <summary>
		/// 模块图标
		/// </summary>
		public string ModuleImage
		{
			get { return mModuleImage; }
			set { mModuleImage = value; }
		}

		private string mModulePage;
		/// <summary>
		/// 模块页面
		/// </summary>
		public string ModulePage
		{
			get { return mModulePage; }
			set { mModulePage = value; }
		}

		#endregion
	}
}
