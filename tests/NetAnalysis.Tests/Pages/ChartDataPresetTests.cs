using System;
using NetAnalysis.Common;
using Xunit;

namespace NetAnalysis.Tests.Pages
{
    /// <summary>
    /// ChartData.GetStartAndEnd: the preset time range a product window (ChildWndTemplate) first
    /// loads, from its data config's TIMERANGE, counted from the clock minus 8 hours.
    /// </summary>
    public class ChartDataPresetTests
    {
        private static DateTime[] Range(string timeRange)
        {
            return ChartData.GetStartAndEnd(new DataConfig { TimeRange = timeRange });
        }

        private static DateTime Today8()
        {
            return DateTime.Now.AddHours(-8).Date;
        }

        [Fact]
        public void DayMinusTwo_SpansThreeDaysUpToTomorrow()
        {
            DateTime[] r = Range("day-2");
            Assert.Equal(Today8().AddDays(-2), r[0]);
            Assert.Equal(Today8().AddDays(1), r[1]);
        }

        [Fact]
        public void DayPlusOne_RunsFromTodayForTwoDays()
        {
            DateTime[] r = Range("Day +1");
            Assert.Equal(Today8(), r[0]);
            Assert.Equal(Today8().AddDays(2), r[1]);
        }

        [Fact]
        public void MonthMinusOne_IsTheWholeLastMonth()
        {
            DateTime first = new DateTime(Today8().Year, Today8().Month, 1);
            DateTime[] r = Range("month-1");
            Assert.Equal(first.AddMonths(-1), r[0]);
            Assert.Equal(first, r[1]);
        }

        [Fact]
        public void Year_IsTheWholeCurrentYear()
        {
            DateTime[] r = Range("year");
            Assert.Equal(new DateTime(Today8().Year, 1, 1), r[0]);
            Assert.Equal(new DateTime(Today8().Year + 1, 1, 1), r[1]);
        }

        [Fact]
        public void Week_StartsOnMondayAndLastsSevenDays()
        {
            DateTime[] r = Range("week0");
            Assert.Equal(DayOfWeek.Monday, r[0].DayOfWeek);
            Assert.True(r[0] <= Today8() && Today8() < r[1]);
            Assert.Equal(r[0].AddDays(7), r[1]);
        }

        [Fact]
        public void HourMinusThree_SpansFourWholeHours()
        {
            DateTime[] r = Range("hour-3");
            Assert.Equal(0, r[0].Minute);
            Assert.Equal(TimeSpan.FromHours(4), r[1] - r[0]);
        }

        [Fact]
        public void NonNumericOffset_Throws()
        {
            Assert.Throws<FormatException>(() => Range("day-x"));
        }
    }
}
