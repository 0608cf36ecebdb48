using System;
using System.Windows.Forms;
using VelteTix;

namespace FormsHost
{
    /// <summary>
    /// The speedplot mode: SpeedPlot as WpfControls.KyChart hosts it, on the database App.config
    /// names (stubs/db/start-db.sh).
    /// </summary>
    static class SpeedPlotMode
    {
        /// <summary>
        /// As KyChart: new SpeedPlot, Init (the field and image trees from the database), and the
        /// InsertWord event handled (printed here: the picture's path and the chart's DataXml).
        /// </summary>
        public static Control Create()
        {
            SpeedPlot plot = new SpeedPlot();
            plot.Dock = DockStyle.Fill;
            plot.Init();
            plot.InsertWord += (s, e) => Console.WriteLine("InsertWord {0}\n{1}", s, plot.DataXml);
            return plot;
        }
    }
}
