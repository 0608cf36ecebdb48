/*
 * Delegate type for callbacks that receive a single series name.
 */
namespace DataViewClient.UtilControl
{
    public delegate void ApplySeriesPropertiesDel(string seriesName);
}
