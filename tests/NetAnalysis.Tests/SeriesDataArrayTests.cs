using System;
using Common;
using Xunit;

namespace NetAnalysis.Tests
{
    public class SeriesDataArrayTests
    {
        [Fact]
        public void TextBecomesTimesAndValuesWithBadValuesAsNaN()
        {
            var a = new SeriesDataArray("kp", "20240301,3.3;2024030106,-9999;202403011230,5", ';', ',', "-9999.0#1e9");
            Assert.Equal(3, a.Count);
            Assert.Equal(new[] { "2024-03-01 00:00:00", "2024-03-01 06:00:00", "2024-03-01 12:30:00" }, a.DateTimes);
            Assert.Equal(3.3, a.Datas[0]);
            Assert.True(double.IsNaN(a.Datas[1]));
            Assert.Equal(5, a.Datas[2]);
        }
    }
}
