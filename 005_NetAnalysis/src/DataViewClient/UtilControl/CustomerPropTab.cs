/*
 * Provides a property-grid tab that shows only the properties a component lists through
 * ICustomerPropCollection, each with the category given in that list. GetProperties(object)
 * forwards here with null attributes, so both overloads share one lookup path.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace DataViewClient.UtilControl
{
    public class CustomerPropTab : System.Windows.Forms.Design.PropertyTab
    {
        public CustomerPropTab()
            : base()
        {

        }
        // override的标记：这里用来显示属性页的属性。      

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            PropertyDescriptorCollection my_return;
            if (attributes != null)
            {
                my_return = TypeDescriptor.GetProperties(component, attributes);
            }
            else
            {
                my_return = TypeDescriptor.GetProperties(component);
            }

            // The component must implement ICustomerPropCollection, or this cast throws
            // InvalidCastException.
            ICustomerPropCollection my_pro_collection = (ICustomerPropCollection)component;
            PropertyDescriptor[] my_descriptors = new PropertyDescriptor[my_pro_collection.CustomerPropDesCollection.Count];
            for (int i = 0; i < my_pro_collection.CustomerPropDesCollection.Count; i++)
            {
                // Each listed name must match a property of the component (case is ignored),
                // because the result is dereferenced on the next line.
                PropertyDescriptor my_des = my_return.Find(my_pro_collection.CustomerPropDesCollection[i].Name, true);
                my_descriptors[i] = TypeDescriptor.CreateProperty(my_des.ComponentType, my_des, new System.Attribute[] { new CategoryAttribute(my_pro_collection.CustomerPropDesCollection[i].Category) }); ;
            }
            // The returned collection holds the listed properties in list order, not in the
            // component's own property order.
            return new PropertyDescriptorCollection(my_descriptors);
        }
        public override PropertyDescriptorCollection GetProperties(Object component)
        {
            return this.GetProperties(component, (System.Attribute[])null);
        }
        public override string TabName
        {
            get { return "Properties"; }
        }

        public override Bitmap Bitmap
        {
            // Returns a new blank 16x16 bitmap on each call.
            get { return new Bitmap(16, 16); }
        }

    }
}
