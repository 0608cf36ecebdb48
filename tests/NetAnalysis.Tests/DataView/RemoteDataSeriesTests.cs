using System;
using System.Linq;
using NetAnalysis.Common;
using Remote;
using Xunit;

namespace NetAnalysis.Tests.DataView
{
    /// <summary>
    /// The reply parsing the drawing software's getData call through RemoteData rests on, against
    /// the XML-RPC data server stand-in.
    /// </summary>
    public class RemoteDataSeriesTests
    {
        [Fact]
        public void BadValuesBecomeGapsOnlyWhereTheyAreListed()
        {
            var data = RemoteData.GetSeriesData("20120307", "20120308", "ACE.SWEPAM.SPEED.1H;ACE.SWEPAM.SPEED.1H;ACE.SWEPAM.TEMPERATURE.1H", "-9999.9;;-1#-99999");
            int at16 = Array.IndexOf(data[0].DateTimes, "2012-03-07 16:00:00");
            Assert.True(double.IsNaN(data[0].Datas[at16]));
            // With no bad value listed the reading stays as sent.
            Assert.Equal(-9999.9, data[1].Datas[at16], 3);
            // '#' separates several bad values of one series.
            Assert.True(double.IsNaN(data[2].Datas[at16]));
            Assert.Equal(1, data[2].Datas.Count(double.IsNaN));
        }
    }
}
