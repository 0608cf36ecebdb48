using System;
using NetAnalysis.Common;
using Xunit;

namespace NetAnalysis.Tests.Pages
{
    /// <summary>
    /// ChartData.GetStartAndEnd: the preset time range a product window (ChildWndTemplate) first
    /// loads, from its data config's TIMERANGE, counted from the clock minus 8 hours; HCM1's axis
    /// steps for such a range.
    /// </summary>
    public class ChartDataPresetTests
    {
        private static DateTime[] Range(string timeRange)
        {
            return ChartData.GetStartAndEnd(new DataConfig { TimeRange = timeRange });
        }

        [Fact]
        public void GetStartAndEndReadsEachUnitAndOffset()
        {
            DateTime today = DateTime.Now.AddHours(-8).Date;
            DateTime first = new DateTime(today.Year, today.Month, 1);
            // day-2 spans three days up to tomorrow; "Day +1" runs from today for two days.
            Assert.Equal(new[] { today.AddDays(-2), today.AddDays(1) }, Range("day-2"));
            Assert.Equal(new[] { today, today.AddDays(2) }, Range("Day +1"));
            Assert.Equal(new[] { first.AddMonths(-1), first }, Range("month-1"));
            Assert.Equal(new[] { new DateTime(today.Year, 1, 1), new DateTime(today.Year + 1, 1, 1) }, Range("year"));
            DateTime[] week = Range("week0");
            Assert.Equal(DayOfWeek.Monday, week[0].DayOfWeek);
            Assert.True(week[0] <= today && today < week[1]);
            Assert.Equal(week[0].AddDays(7), week[1]);
            DateTime[] hours = Range("hour-3");
            Assert.Equal(0, hours[0].Minute);
            Assert.Equal(TimeSpan.FromHours(4), hours[1] - hours[0]);
        }

        [Fact]
        public void AxisStepsOfASpanUnderOneDay()
        {
            DateTime s = new DateTime(2012, 3, 7), e = s.AddHours(6);
            double major = 0, minor = 0;
            ChartData.HCM1(ref s, e, ref major, ref minor);
            Assert.Equal(1, major);
            Assert.Equal(-1, minor);
        }
    }
}
