/*
 * Holds one role's id, name, note and ordering number, either blank from the parameterless
 * constructor or filled from the NET_T_ROLE_INFO row whose ROLEID matches, fetched as a
 * NameValueCollection through the shared DbFactory.dbOperate.
 */
using NetAnalysis.Common;
using System.Collections.Specialized;
using Util;
using DbFactory = PlotChart.DbFactory;

namespace NetAnalysis.Common
{
    class Role
    {
        #region 属性
        private int roleId;
        public int RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
        private string roleName;
        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }
        private string roleNote;
        public string RoleNote
        {
            get { return roleNote; }
            set { roleNote = value; }
        }
        private int orderNum;
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        #endregion

        public Role()
        {
            this.RoleId = 0;
            this.RoleName = "";
            this.RoleNote = "";
            this.OrderNum = 0;
        }
        /// <summary>
        /// Loads by id; when no collection comes back nothing is assigned, so the ints stay 0 and
        /// the strings stay null rather than the empty strings the other constructor sets.
        /// </summary>
        public Role(int roleId)
        {
            string sqlStr = "SELECT * FROM NET_T_ROLE_INFO T WHERE T.ROLEID='" + roleId.ToString() + "'";
            NameValueCollection nvc = DbFactory.dbOperate.ExecuteNameValueCollection(sqlStr, null);
            if (nvc != null)
            {
                // Numeric columns are parsed from their text, so a non-integer value throws
                // FormatException.
                this.RoleId = int.Parse(nvc["ROLEID"].ToString());
                this.RoleName = nvc["ROLENAME"].ToString();
                this.RoleNote = nvc["ROLENOTE"].ToString();
                this.OrderNum = int.Parse(nvc["ORDERNUM"].ToString());
            }
        }
    }
}
