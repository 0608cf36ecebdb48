/*
 * Holds PropDescriptor objects in a NameObjectCollectionBase, keyed by each descriptor's Name. The
 * new members hide the base ones and give typed access by name or position.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing.Design;

namespace DataViewClient.UtilControl
{
    public class PropDescriptorCollection: NameObjectCollectionBase
    {
        new public void Add(Object value)
        {
            // Any value that is not a PropDescriptor throws on this cast. The base allows
            // duplicate names, and lookup by name then returns the first entry with that name.
            base.BaseAdd(((PropDescriptor)value).Name, value);
        }

        new public void Remove(String key)
        {
            base.BaseRemove(key);
        }

        new public void Remove(int index)
        {
            base.BaseRemoveAt(index);
        }

        new public void Clear()
        {
            base.BaseClear();
        }

        new public PropDescriptor this[String key]
        {
            get
            {
                return ((PropDescriptor)base.BaseGet(key));
            }
            set
            {
                // When no entry has this key, BaseSet adds a new entry rather than failing.
                base.BaseSet(key, value);
            }
        }

        new public PropDescriptor this[int indice]
        {
            get
            {
                return ((PropDescriptor)base.BaseGet(indice));
            }
            set
            {
                base.BaseSet(indice, value);
            }
        }
    }
}
