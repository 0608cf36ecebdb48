namespace Common
{
    /// <summary>
    /// 列表项: an entry of a ListBox or ComboBox that keeps a stored ID apart from the Name it
    /// shows (SetData, SetSerie).
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// 值
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 显示的文字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The list shows Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
