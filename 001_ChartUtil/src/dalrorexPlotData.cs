/*
 * Holds one plotted point: a date with its text form, an X label, and five numeric Y values with
 * five matching text values.
 */
using System;

namespace ChartUtil
{
    public class dalrorexPlotData
    {
        public DateTime Date { get; set; }
        public string DateStr { get; set; }

        public string X { get; set; }

        public double Y1 { get; set; }

        public double Y2 { get; set; }

        public double Y3 { get; set; }

        public double Y4 { get; set; }

        public double Y5 { get; set; }

        public string YStr1 { get; set; }

        public string YStr2 { get; set; }

        public string YStr3 { get; set; }

        public string YStr4 { get; set; }

        public string YStr5 { get; set; }


    }
}
