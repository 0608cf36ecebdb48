/*
 * Interface exposing one readable and writable PropDescriptorCollection property.
 */
namespace DataViewClient.UtilControl
{
    interface ICustomerPropCollection
    {
        PropDescriptorCollection CustomerPropDesCollection { get; set; }
    }
}
