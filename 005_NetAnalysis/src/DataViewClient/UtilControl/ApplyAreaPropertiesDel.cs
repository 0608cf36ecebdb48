/*
 * Delegate type for callbacks that receive an array of axis names.
 */
namespace DataViewClient.UtilControl
{
    public delegate void ApplyAreaPropertiesDel(string[] axisNames);
}
