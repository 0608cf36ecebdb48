namespace DataViewClient.UtilControl
{
    /// <summary>
    /// One property a CustomerPropTab shows: the property's name and the category it is shown
    /// under.
    /// </summary>
    public class PropDescriptor
    {
        public PropDescriptor(string name, string category)
        {
            Name = name;
            Category = category;
        }

        public string Name { get; set; }
        public string Category { get; set; }
    }
}
