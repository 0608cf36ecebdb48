/*
 * Holds one row of values as plain fields behind get/set properties, with no logic, validation or
 * conversion between them. All the numeric-looking readings are stored as strings, so a reader
 * gets back exactly the text a caller assigned. The Kp values come in two parallel sets of eight,
 * each value with its own SolidColorBrush, plus one BitmapImage per set. The class raises no
 * change events, so a WPF binding sees a value only when it reads the property; values should
 * therefore be set before the object is handed to a view.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Every member starts as null because no constructor or initializer assigns a field, so any
    /// property a caller leaves unset reads back as null.
    /// </summary>
    public class Member {
        /// <summary>
        /// ID is stored as text with no format or uniqueness check here, so two instances may hold
        /// the same value.
        /// </summary>
        string id;

        string date;

        /// <summary>
        /// Kept as a string rather than a number, so any sorting or arithmetic on it must parse the
        /// text first; an empty or non-numeric string is accepted as is.
        /// </summary>
        string f107;

        string sunspot1;

        string sunspot2;

        string ap1;

        string ap2;

        string solarWind;

        string cNum;

        string mNum;

        string xNum;

        /// <summary>
        /// Two images, one per Kp set, exposed through the lower-case properties imgkp1 and imgkp2,
        /// whose names differ from these fields only in case.
        /// </summary>
        BitmapImage imgKp1;

        BitmapImage imgKp2;

        /// <summary>
        /// First set of eight Kp strings, numbered 1 to 8 by the last digit of the name; for
        /// example, Kp13 is the third value of the first set.
        /// </summary>
        string kp11;

        string kp12;

        string kp13;

        string kp14;

        string kp15;

        string kp16;

        string kp17;

        string kp18;

        /// <summary>
        /// Brushes matched by name to Kp11 through Kp18. Nothing in the class links a brush to its
        /// value, so changing a Kp string leaves its colour unchanged until the caller also sets
        /// the brush.
        /// </summary>
        SolidColorBrush bgColorKp11;

        SolidColorBrush bgColorKp12;

        SolidColorBrush bgColorKp13;

        SolidColorBrush bgColorKp14;

        SolidColorBrush bgColorKp15;

        SolidColorBrush bgColorKp16;

        SolidColorBrush bgColorKp17;

        SolidColorBrush bgColorKp18;

        /// <summary>
        /// Second set of eight Kp strings, laid out the same way as the first; Kp21 pairs with
        /// BGColorKp21 only through naming.
        /// </summary>
        string kp21;

        string kp22;

        string kp23;

        string kp24;

        string kp25;

        string kp26;

        string kp27;

        string kp28;

        /// <summary>
        /// Brushes for the second set. An unfrozen SolidColorBrush belongs to the thread that
        /// created it, so a view on another thread cannot use it.
        /// </summary>
        SolidColorBrush bgColorKp21;

        SolidColorBrush bgColorKp22;

        SolidColorBrush bgColorKp23;

        SolidColorBrush bgColorKp24;

        SolidColorBrush bgColorKp25;

        SolidColorBrush bgColorKp26;

        SolidColorBrush bgColorKp27;

        SolidColorBrush bgColorKp28;

        /// <summary>
        /// Each property below reads and writes its backing field directly, so a get returns
        /// exactly the reference last set, including null.
        /// </summary>
        public string ID {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Date {
            get { return this.date; }
            set { this.date = value; }
        }

        public string F107 {
            get { return this.f107; }
            set { this.f107 = value; }
        }

        public string Sunspot1 {
            get { return this.sunspot1; }
            set { this.sunspot1 = value; }
        }

        public string Sunspot2 {
            get { return this.sunspot2; }
            set { this.sunspot2 = value; }
        }

        public string Ap1 {
            get { return this.ap1; }
            set { this.ap1 = value; }
        }

        public string Ap2 {
            get { return this.ap2; }
            set { this.ap2 = value; }
        }

        public string SolarWind {
            get { return this.solarWind; }
            set { this.solarWind = value; }
        }

        public string CNum {
            get { return this.cNum; }
            set { this.cNum = value; }
        }

        public string MNum {
            get { return this.mNum; }
            set { this.mNum = value; }
        }

        public string XNum {
            get { return this.xNum; }
            set { this.xNum = value; }
        }

        /// <summary>
        /// The public name is imgkp1, not imgKp1, so any binding path or caller must use this
        /// spelling.
        /// </summary>
        public BitmapImage imgkp1 {
            get { return this.imgKp1; }
            set { this.imgKp1 = value; }
        }

        public BitmapImage imgkp2 {
            get { return this.imgKp2; }
            set { this.imgKp2 = value; }
        }

        public string Kp11 {
            get { return this.kp11; }
            set { this.kp11 = value; }
        }

        public string Kp12 {
            get { return this.kp12; }
            set { this.kp12 = value; }
        }

        public string Kp13 {
            get { return this.kp13; }
            set { this.kp13 = value; }
        }

        public string Kp14 {
            get { return this.kp14; }
            set { this.kp14 = value; }
        }

        public string Kp15 {
            get { return this.kp15; }
            set { this.kp15 = value; }
        }

        public string Kp16 {
            get { return this.kp16; }
            set { this.kp16 = value; }
        }

        public string Kp17 {
            get { return this.kp17; }
            set { this.kp17 = value; }
        }

        public string Kp18 {
            get { return this.kp18; }
            set { this.kp18 = value; }
        }

        /// <summary>
        /// The getter returns the same brush instance that was set, so changing its Color while it
        /// is unfrozen shows up wherever that instance is used.
        /// </summary>
        public SolidColorBrush BGColorKp11 {
            get { return this.bgColorKp11; }
            set { this.bgColorKp11 = value; }
        }

        public SolidColorBrush BGColorKp12 {
            get { return this.bgColorKp12; }
            set { this.bgColorKp12 = value; }
        }

        public SolidColorBrush BGColorKp13 {
            get { return this.bgColorKp13; }
            set { this.bgColorKp13 = value; }
        }

        public SolidColorBrush BGColorKp14 {
            get { return this.bgColorKp14; }
            set { this.bgColorKp14 = value; }
        }

        public SolidColorBrush BGColorKp15 {
            get { return this.bgColorKp15; }
            set { this.bgColorKp15 = value; }
        }

        public SolidColorBrush BGColorKp16 {
            get { return this.bgColorKp16; }
            set { this.bgColorKp16 = value; }
        }

        public SolidColorBrush BGColorKp17 {
            get { return this.bgColorKp17; }
            set { this.bgColorKp17 = value; }
        }

        public SolidColorBrush BGColorKp18 {
            get { return this.bgColorKp18; }
            set { this.bgColorKp18 = value; }
        }

        /// <summary>
        /// Kp21 to Kp28 mirror Kp11 to Kp18 one for one, and no property checks that both sets hold
        /// the same number of filled values.
        /// </summary>
        public string Kp21 {
            get { return this.kp21; }
            set { this.kp21 = value; }
        }

        public string Kp22 {
            get { return this.kp22; }
            set { this.kp22 = value; }
        }

        public string Kp23 {
            get { return this.kp23; }
            set { this.kp23 = value; }
        }

        public string Kp24 {
            get { return this.kp24; }
            set { this.kp24 = value; }
        }

        public string Kp25 {
            get { return this.kp25; }
            set { this.kp25 = value; }
        }

        public string Kp26 {
            get { return this.kp26; }
            set { this.kp26 = value; }
        }

        public string Kp27 {
            get { return this.kp27; }
            set { this.kp27 = value; }
        }

        public string Kp28 {
            get { return this.kp28; }
            set { this.kp28 = value; }
        }

        public SolidColorBrush BGColorKp21 {
            get { return this.bgColorKp21; }
            set { this.bgColorKp21 = value; }
        }

        public SolidColorBrush BGColorKp22 {
            get { return this.bgColorKp22; }
            set { this.bgColorKp22 = value; }
        }

        public SolidColorBrush BGColorKp23 {
            get { return this.bgColorKp23; }
            set { this.bgColorKp23 = value; }
        }

        public SolidColorBrush BGColorKp24 {
            get { return this.bgColorKp24; }
            set { this.bgColorKp24 = value; }
        }

        public SolidColorBrush BGColorKp25 {
            get { return this.bgColorKp25; }
            set { this.bgColorKp25 = value; }
        }

        public SolidColorBrush BGColorKp26 {
            get { return this.bgColorKp26; }
            set { this.bgColorKp26 = value; }
        }

        public SolidColorBrush BGColorKp27 {
            get { return this.bgColorKp27; }
            set { this.bgColorKp27 = value; }
        }

        /// <summary>
        /// This is the last of the sixteen brush properties. The class has nothing beyond these
        /// accessors, so any new column needs both a field and a property in the same pattern.
        /// </summary>
        public SolidColorBrush BGColorKp28 {
            get { return this.bgColorKp28; }
            set { this.bgColorKp28 = value; }
        }
    }
}
