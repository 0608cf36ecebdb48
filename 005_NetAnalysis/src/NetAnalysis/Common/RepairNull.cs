using System;
using System.Collections;
using System.Data;

namespace NetAnalysis.Common
{
    /// <summary>
    /// Fills the gaps of a time series so that every slot of a window has a value.
    /// </summary>
    public class RepairNull
    {
        /// <summary>
        /// The value given to a slot with no row.
        /// </summary>
        public const double NullValue = -100000;

        /// <summary>
        /// Walks from start (moved on by hours:minutes:seconds) up to, not including, end in steps
        /// of step. Each slot's key is its time in format; its value is column 1 of the first row
        /// whose column 0 equals the key, or -100000 when there is none or the cell is empty. The
        /// keys come back in time order.
        /// </summary>
        public static Hashtable Repair(DateTime start, DateTime end, TimeSpan step, DataTable table, string format, int hours, int minutes, int seconds)
        {
            Hashtable rows = new Hashtable();
            if (null != table)
            {
                foreach (DataRow dr in table.Rows)
                {
                    string key = dr[0].ToString().Trim();
                    if (!rows.ContainsKey(key))
                    {
                        rows.Add(key, dr[1].ToString().Trim());
                    }
                }
            }

            NoSortHashTable result = new NoSortHashTable();
            if (step <= TimeSpan.Zero)
            {
                return result;
            }
            for (DateTime t = start.Add(new TimeSpan(hours, minutes, seconds)); t < end; t = t.Add(step))
            {
                string key = t.ToString(format);
                if (result.ContainsKey(key))
                {
                    continue;
                }
                string value = rows[key] as string;
                result.Add(key, string.IsNullOrEmpty(value) ? NullValue.ToString() : value);
            }
            return result;
        }
    }
}
