/*
 * Interface with a single parameterless ApplyProperties method.
 */
namespace DataViewClient.UtilControl
{
    public interface IPropertiesSet
    {
        void ApplyProperties();
    }
}
