using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Remote;
using Xunit;

namespace NetAnalysis.Tests.Pages
{
    /// <summary>
    /// Each page's data call through Remote.RemoteData, made with the arguments the page passes,
    /// against the XML-RPC data server stand-in (stubs/XmlRpcServer) over the seeded database
    /// (db/: March 2012). Checked: the records come back in the shape the page's parser reads.
    /// </summary>
    public class RemoteDataPagesTests
    {
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "na-pages-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProtonEvents_OneRecordPerEventWithEightFields()
        {
            // SolarProtonEvents_Popup, DrawingSoftware_Popup, PropertyWindowWPF
            string[] events = RemoteData.GetProton();
            Assert.Equal(8, events.Length);
            Assert.All(events, e => Assert.Equal(8, e.Split(',').Length));
            string[] x54 = events.Single(e => e.StartsWith("201203070510")).Split(',');
            Assert.Equal("X5.4", x54[3]);
            Assert.Equal("6530", x54[4]);
        }

        [Fact]
        public void KpStorms_NineteenFieldsPerDay()
        {
            // GeomagneticStormEvent_Popup: yyyyMMdd bounds; date, 8 Kp, sum, 8 colour keys, Ap.
            string[] days = RemoteData.GetKp("20120306", "20120311");
            Assert.NotEmpty(days);
            Assert.All(days, d => Assert.Equal(19, d.Split(',').Length));
        }

        [Fact]
        public void ElectronEvents_DayAndNumericFluence()
        {
            // HighEnergyElectronEvent: "yyyyMMdd;fluence", the fluence parsed as a number.
            string[] events = RemoteData.GetHighElectronEvent("20120301", "20120320", "");
            Assert.NotEmpty(events);
            Assert.All(events, e => Assert.True(DateTime.TryParseExact(e.Split(';')[0], "yyyyMMdd", null, DateTimeStyles.None, out _) && double.TryParse(e.Split(';')[1], out _), e));
        }

        [Fact]
        public void MonthlySolarCycle_FiveFieldsPerMonth()
        {
            // MonthlySolarCycleData: "yyyyMM;F10.7;smoothed;sunspots;smoothed".
            // The 13-month smoothed means are "None" (shown as "/") for the first and last six months.
            string[] months = RemoteData.GetMonthlySolarCycleDataEvent("ri");
            Assert.Equal(48, months.Length);
            Assert.Equal(new[] { "201001", "81.1", "None", "13.1", "None" }, months[0].Split(';'));
            Assert.Equal(new[] { "201007", "79.9", "80.3", "16.1", "16.7" }, months[6].Split(';'));
        }

        [Fact]
        public void SolarAndGeomagneticData_OneFortyThreeFieldRecordPerDay()
        {
            // SolarAndGeomagneticData: month start (yyyyMM) to a day (yyyyMMdd).
            string[] days = RemoteData.GetSolarAndGeomagneticDataEvent("201203", "20120315", "f107");
            Assert.Equal(15, days.Length);
            Assert.All(days, d => Assert.Equal(43, d.Split(';').Length));
            Assert.Equal("20120301", days[0].Split(';')[0]);
        }

        [Fact]
        public void Klind_RotationsAndTheirApAndKp()
        {
            // CoronalHoleAnalysis.getPeriodDate ("start;number"), then InitChartData per rotation.
            string[] rotations = RemoteData.GetKlind("20120405", "5");
            Assert.Equal(new[] { "20111213;2118", "20120109;2119", "20120206;2120", "20120304;2121", "20120331;2122" }, rotations);

            string[] ap = RemoteData.GetKlindDataAp("20120306", "20120311", "chart");
            Assert.Equal(new[] { "20120306;6", "20120307;16", "20120308;40", "20120309;84", "20120310;13", "20120311;8" }, ap);
            string[] kp = RemoteData.GetKlindDataAp("20120306", "20120311", "Compare");
            Assert.Equal(48, kp.Length);
            Assert.Equal("2012030703;4.3", kp[9]);
        }

        [Fact]
        public void Pch_ChartSeriesAndImages()
        {
            // PchFactor.InitChartDate: "key;value", keys in the formats RepairNull reads them with.
            foreach (var flag in new[] { "pch:yyyyMMdd", "bulkspeed:yyyyMMddHHmm", "kp:yyyyMMddHH" })
            {
                string[] rows = RemoteData.GetChartDataToPchPage("20120301", "20120315", flag.Split(':')[0]);
                Assert.NotEmpty(rows);
                Assert.All(rows, r => DateTime.ParseExact(r.Split(';')[0], flag.Split(':')[1], CultureInfo.InvariantCulture));
            }
            // PchFactor.InitImageDate: "URL;time"
            string[] images = RemoteData.GetImageDataToPch("20120305", "20120312");
            Assert.NotEmpty(images);
            Assert.All(images, i => Assert.True(Uri.IsWellFormedUriString(i.Split(';')[0], UriKind.Absolute), i));
        }

        [Fact]
        public void AnalyseData_SeriesOfAProductWindow()
        {
            // ChildWndTemplate (chart product 202: P10 then P100), series picked by index.
            string[] p10 = RemoteData.GetSeriesData("202", "201203080000", "201203082300", 0);
            string[] p100 = RemoteData.GetSeriesData("202", "201203080000", "201203082300", 1);
            Assert.Equal(24, p10.Length);
            Assert.Equal(24, p100.Length);
            Assert.All(p100, v => Assert.Equal(2, v.Split(',').Length));
            Assert.Equal("201203080000", p10[0].Split(',')[0]);
        }

        [Fact]
        public void AnalyseImages_MovieProductImagesAreDownloaded()
        {
            // ChildWndTemplate (movie product 204) through GetImages: local path and time per image.
            string dir = TempDir();
            string[,] paths = RemoteData.GetImages("204", "201203070000", "201203081800", dir, "1", true);
            Assert.Equal(8, paths.GetLength(0));
            for (int i = 0; i < paths.GetLength(0); i++)
            {
                Assert.True(File.Exists(paths[i, 0]), paths[i, 0]);
                Assert.StartsWith("2012/03/0", paths[i, 1]);
            }
        }

        [Fact]
        public void SunConfigAndImages_TreeNodesAndANodesImages()
        {
            // ViewerForPage.CreatePicsTree: "id$pid$name$sql$fileserver$timefield$sql4096" per node.
            string[] nodes = RemoteData.GetSunConfig();
            Assert.Equal(11, nodes.Length);
            Assert.All(nodes, n => Assert.Equal(7, n.Split('$').Length));
            // ViewerForPage's image load for node 2 (EIT 304).
            string[] images = RemoteData.GetSunImages("2", "201203070000", "201203081800", TempDir());
            Assert.Equal(8, images.Length);
            Assert.All(images, p => Assert.True(File.Exists(p), p));
        }
    }
}
