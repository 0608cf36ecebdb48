/*
 * Declares one method that switches the skin engine on or off.
 */
using System.Windows;
using System.Windows.Controls;

namespace DataViewClient
{
    interface ISkinEngineManager
    {
        void setSkinEngineEnable(bool isEnable);
    }
}
