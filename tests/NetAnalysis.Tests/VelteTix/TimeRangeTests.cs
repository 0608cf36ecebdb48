/*
 * Checks how DrawChart.GetStartByTimeRange reads range text: full and compact dates give that
 * moment, and a unit name with an optional signed offset counts from the start of the current day,
 * week, month or year. Blanks around the unit and its letter case are ignored, while an unknown
 * unit or malformed text gives null.
 */
using System;
using ChartUtil;
using Xunit;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// The time-range forms ImageShow (and SpeedPlot's chart data) read BeginTime/EndTime in.
    /// </summary>
    public class TimeRangeTests
    {
        [Fact]
        public void GetStartByTimeRangeReadsPlainDatesAndUnitOffsets()
        {
            DateTime now = DateTime.Now;
            Assert.Equal(new DateTime(2012, 3, 7, 6, 30, 0), DrawChart.GetStartByTimeRange("2012-03-07 06:30"));
            Assert.Equal(new DateTime(2012, 3, 7), DrawChart.GetStartByTimeRange("20120307"));
            Assert.Equal(new DateTime(2012, 3, 7, 18, 0, 0), DrawChart.GetStartByTimeRange("201203071800"));
            Assert.Equal(now.Date.AddDays(-2), DrawChart.GetStartByTimeRange("day-2"));
            Assert.Equal(now.Date, DrawChart.GetStartByTimeRange(" Day "));
            // month-1 is the first of the previous month; in March 2012 it would give 2012-02-01.
            Assert.Equal(new DateTime(now.Year, now.Month, 1).AddMonths(-1), DrawChart.GetStartByTimeRange("month-1"));
            Assert.Equal(new DateTime(now.Year + 1, 1, 1), DrawChart.GetStartByTimeRange("year+1"));
            DateTime week = DrawChart.GetStartByTimeRange("week").Value;
            Assert.Equal(DayOfWeek.Monday, week.DayOfWeek);
            // The week form is checked by range, not by value: its Monday must open the seven days
            // that contain now.
            Assert.True(week <= now && now < week.AddDays(7));
            Assert.Null(DrawChart.GetStartByTimeRange("fortnight-1"));
            // Seven digits fit neither the eight-digit date nor the twelve-digit date-time form.
            Assert.Null(DrawChart.GetStartByTimeRange("2012130"));
            Assert.Null(DrawChart.GetStartByTimeRange(""));
        }
    }
}
