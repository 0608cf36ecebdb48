using System;
using System.Collections;
using System.Data;
using System.Linq;
using NetAnalysis.Common;
using Xunit;

namespace NetAnalysis.Tests.Pages
{
    /// <summary>
    /// RepairNull.Repair as PchFactor uses it: every slot of the window gets a value, a missing
    /// one -100000, keyed by the slot time in order.
    /// </summary>
    public class RepairNullTests
    {
        private static DataTable Table(params string[] keyValues)
        {
            DataTable t = new DataTable();
            t.Columns.Add("DAY_HH");
            t.Columns.Add("KP");
            for (int i = 0; i < keyValues.Length; i += 2)
                t.Rows.Add(keyValues[i], keyValues[i + 1]);
            return t;
        }

        [Fact]
        public void KpSlots_AreFilledInTimeOrder()
        {
            // Kp as PchFactor reads it: three-hour slots keyed at slot start plus one hour.
            DateTime start = new DateTime(2012, 3, 8);
            Hashtable ht = RepairNull.Repair(start, start.AddDays(1), new TimeSpan(3, 0, 0),
                Table("2012030801", "3.3", "2012030807", "5.0"), "yyyyMMddHH", 1, 0, 0);
            string[] keys = ht.Keys.Cast<string>().ToArray();
            Assert.Equal(new[] { "2012030801", "2012030804", "2012030807", "2012030810", "2012030813", "2012030816", "2012030819", "2012030822" }, keys);
            Assert.Equal("3.3", ht["2012030801"]);
            Assert.Equal("-100000", ht["2012030804"]);
            Assert.Equal("5.0", ht["2012030807"]);
        }
    }
}
