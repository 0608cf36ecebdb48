using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DataViewClient.UtilControl
{
    /// <summary>
    /// What the XML property editors (PropExpander, PropGroupBox) share: writing their editors'
    /// values back into the XML settings they were built from.
    /// </summary>
    public class PropBase
    {
        /// <summary>
        /// For each editor in the panel whose Tag is its setting's XElement: the editor's text, or
        /// the key of the "[key:text;...]" option in the setting's Note that shows that text, goes
        /// to the setting. A setting that carries "Enabled" gets an option key there, as its
        /// editor was filled from it; anything else goes to "Value".
        /// </summary>
        protected void BaseSetXmlValue(StackPanel sp)
        {
            foreach (UIElement child in sp.Children)
            {
                FrameworkElement editor = child as FrameworkElement;
                if (null == editor)
                {
                    continue;
                }
                XElement xel = editor.Tag as XElement;
                if (null == xel)
                {
                    continue;
                }

                string text = null;
                // ComboBox covers the colour editor (WpfControlLibrary.ColorComboBox) too.
                if (editor is ComboBox)
                {
                    text = ((ComboBox)editor).Text;
                }
                else if (editor is TextBox)
                {
                    text = ((TextBox)editor).Text;
                }
                if (null == text)
                {
                    continue;
                }

                string key = null;
                XAttribute note = xel.Attribute("Note");
                if (null != note)
                {
                    string options = Regex.Match(note.Value, @"\[{1}[\s\S]*\]{1}").Value.Replace("[", "").Replace("]", "");
                    foreach (string option in options.Split(';'))
                    {
                        string[] pair = option.Split(':');
                        if (pair.Length > 1 && pair[1].Equals(text))
                        {
                            key = pair[0];
                            break;
                        }
                    }
                }

                if (null != key && null != xel.Attribute("Enabled"))
                {
                    xel.Attribute("Enabled").Value = key;
                }
                else if (null != xel.Attribute("Value"))
                {
                    xel.Attribute("Value").Value = key ?? text;
                }
            }
        }
    }
}
