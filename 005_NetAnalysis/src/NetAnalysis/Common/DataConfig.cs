namespace NetAnalysis.Common
{
    /// <summary>
    /// One row of NET_T_CHART_DATA_CONFIG: where a chart's series gets its data. Every property is
    /// a string, because ChartConfigPage fills them by name through reflection.
    /// </summary>
    public class DataConfig
    {
        public string ChartId { get; set; }
        public string SeriesName { get; set; }
        public string DbName { get; set; }
        public string SqlContent { get; set; }
        public string BadFlag { get; set; }
        public string TermDesc { get; set; }
        public string TimeName { get; set; }
        public string TimeFormat { get; set; }
        public string TimeRange { get; set; }
        public string FileServer { get; set; }
        public string TimeMode { get; set; }
        public string HasWhere { get; set; }
        public string AreaName { get; set; }
        public string GapFlag { get; set; }
    }
}
