/*
 * Delegate type for callbacks that receive one bool, applyToOthers.
 */
namespace DataViewClient.UtilControl
{
    public delegate void ApplyLetterPropertiesDel(bool applyToOthers);
}
