/*
 * Interface with a single parameterless SetXmlValue method.
 */
namespace DataViewClient.UtilControl
{
    public interface ISetValueToXml
    {
        void SetXmlValue();
    }
}
