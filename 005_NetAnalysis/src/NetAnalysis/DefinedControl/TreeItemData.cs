namespace NetAnalysis.DefinedControl
{
    /// <summary>
    /// One node of ViewerForPage's image tree (a row of the sun image config): its id, parent id,
    /// name, image query, file server, time field and the query for 4096-pixel images.
    /// </summary>
    public class TreeItemData
    {
        public string id { get; set; }
        public string pid { get; set; }
        public string name { get; set; }
        public string sql { get; set; }
        public string fileServer { get; set; }
        public string timefield { get; set; }
        public string sql4096 { get; set; }
    }
}
