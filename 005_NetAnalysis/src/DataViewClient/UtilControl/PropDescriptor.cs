namespace DataViewClient.UtilControl
{
    /// <summary>
    /// One property a CustomerPropTab shows: the property's name and the category it is shown
    /// under.
    /// </summary>
    public class PropDescriptor
    {
        public string Name { get; }
        public string Category { get; }
    }
}
