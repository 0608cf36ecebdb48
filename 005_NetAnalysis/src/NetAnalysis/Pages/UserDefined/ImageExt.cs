/*
 * Extends the WPF Image control with extra values: an id, a field-type code, an index, an icon
 * name and a control-type string. The properties store and return values unchanged, and none of
 * them affects how the image renders.
 */
using System;

namespace NetAnalysis.Pages.UserDefined
{
    /// <summary>
    /// Because it inherits from Image, an instance can sit directly in a WPF visual tree while
    /// carrying these values.
    /// </summary>
    public class ImageExt : System.Windows.Controls.Image
    {
        ///<summary>图片ID</summary>
        private Int32 imageId;
        public Int32 id
        {
            get { return imageId; }
            set { imageId = value; }
        }

        ///<summary>图片类型 p personal单位类型r rtf字段类型</summary>
        private string imageFieldType;
        /// <summary>
        /// Any string is accepted, not only the p and r codes listed in the summary.
        /// </summary>
        public string fieldType
        {
            get { return imageFieldType; }
            set { imageFieldType = value; }
        }
        

        ///<summary>数据类型索引</summary>
        private Int32 innerIndex;
        public Int32 inner_index
        {
            get { return innerIndex; }
            set { innerIndex = value; }
        }


        ///<summary>名称</summary>
        private string iconName;
        public string icon
        {
            get { return iconName; }
            set { iconName = value; }
        }

        ///<summary>类型</summary>
        private string controlType;
        public string cType
        {
            get { return controlType; }
            set { controlType = value; }
        }
    }
}
