/*
 * A plain data holder for one time-stamped record, with no logic. It holds the time as a DateTime
 * and as a string, proton values at 1, 10 and 30 MeV, and the strings type, level, KND, OBS and
 * PRE. Each public property only reads or writes its own private field.
 */
using System;

namespace SpaceExperiment.Common
{
    public class CommonDataValue
    {
        private DateTime _date;
        private string _dateStr;
        private double _p1;
        private double _p10;
        private double _p30;
        private string _type;
        private string _level;
        private string _KND;
        private string _OBS;
        private string _PRE;
        /// <summary>
        /// A new instance has Date at DateTime.MinValue, the three doubles at 0 and every string
        /// null until set.
        /// </summary>
        public CommonDataValue()
        { }
        public DateTime Date
        {
            set { _date = value; }
            get { return _date; }
        }
        /// <summary>
        /// Nothing here keeps DateStr in step with Date; the caller sets each one.
        /// </summary>
        public string DateStr
        {
            set { _dateStr = value; }
            get { return _dateStr; }
        }
        /// <summary>
        /// 1MeV 质子
        /// </summary>
        public double p1
        {
            set { _p1 = value; }
            get { return _p1; }
        }
        /// <summary>
        /// 10MeV 质子
        /// </summary>
        public double p10
        {
            set { _p10 = value; }
            get { return _p10; }
        }
        /// <summary>
        /// 30MeV 质子
        /// </summary>
        public double p30
        {
            set { _p30 = value; }
            get { return _p30; }
        }
        public string type
        {
            set { _type = value; }
            get { return _type; }
        }
        public string level
        {
            set { _level = value; }
            get { return _level; }
        }
        public string KND
        {
            set { _KND = value; }
            get { return _KND; }
        }
        public string OBS
        {
            set { _OBS = value; }
            get { return _OBS; }
        }
        public string PRE
        {
            set { _PRE = value; }
            get { return _PRE; }
        }
    }
}
