// Stand-in for WpfControlLibrary.WpfExpander: an Expander whose content is a stack panel
// (ControlContainer) of property editors, with the editor objects kept in objList so their owner
// can release them.
using System.Collections.Generic;
using System.Windows.Controls;

namespace WpfControlLibrary
{
    public class WpfExpander : Expander
    {
        public List<object> objList = new List<object>();
        public StackPanel ControlContainer = new StackPanel();

        public WpfExpander()
        {
            Content = ControlContainer;
        }
    }
}
