/*
 * Keeps keys in insertion order by mirroring Add, Remove and Clear into a side list, which Keys
 * returns instead of the hash order.
 */
using System.Collections;

namespace NetAnalysis.Common
{
    internal class NoSortHashTable : Hashtable
    {

        private ArrayList list = new ArrayList();

        public override void Add(object key, object value)
        {
            base.Add(key, value);
            // Runs only after base.Add succeeds, so a duplicate key throws before it can be listed
            // twice.
            list.Add(key);
        }

        public override void Clear()
        {
            base.Clear();
            this.list.Clear();
        }

        public override void Remove(object key)
        {
            base.Remove(key);
            this.list.Remove(key);
        }

        public override ICollection Keys
        {
            get
            {
                return list;
            }
        }
    }
}
