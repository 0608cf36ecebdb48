/*
 * Plain data holder that pairs a numeric id with a type string and a name; each property reads and
 * writes its private field directly, with no checks, so nulls pass through.
 */
using System;

namespace NetAnalysis.Pages.UserDefined
{
    public class ExtraInfo
    {
        ///<summary>数据库ID</summary>
        private Int32 infoId;
        public Int32 id
        {
            get { return infoId; }
            set { infoId = value; }
        }

        ///<summary>数据类型 person个人字段</summary>
        private string infoType;
        /// <summary>
        /// Free text: nothing here limits it to the person value named in the summary.
        /// </summary>
        public string type
        {
            get { return infoType; }
            set { infoType = value; }
        }


        ///<summary>名称</summary>
        private string infoName;
        public string name
        {
            get { return infoName; }
            set { infoName = value; }
        }
    }
}
