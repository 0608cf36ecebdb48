/*
 * Extends PropertyGrid so that every property tab the grid creates is a new CustomerPropTab, and
 * disposes its component container along with the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace DataViewClient.UtilControl
{
    public class CustomerPropertyGrid : PropertyGrid
    {
        private System.ComponentModel.Container components = null;           

        public CustomerPropertyGrid()
        {

        }      

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tabType is ignored, so each call builds a fresh CustomerPropTab whatever tab type the
        /// grid asked for.
        /// </summary>
        protected override System.Windows.Forms.Design.PropertyTab CreatePropertyTab(Type tabType)
        {
            CustomerPropTab pt = new CustomerPropTab();
            return pt;
        }
    }
}
