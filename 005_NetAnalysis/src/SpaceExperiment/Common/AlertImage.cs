/*
 * Holds 29 image path strings, numbered 0 to 28, taken by position from an array in the
 * constructor and exposed as read/write properties; AlertImages is a collection of these holders
 * that adds nothing of its own.
 */
using System.Collections.ObjectModel;

namespace SpaceExperiment.Common
{
    /// <summary>
    /// Slots are plain strings with no checks, so a null or empty element is stored as it is.
    /// </summary>
    public class AlertImage
    {
        /// <summary>
        /// Backing fields for the numbered properties. Each property reads and writes only its own
        /// field, so changing one slot never affects another.
        /// </summary>
        private string _image0;
        private string _image1;
        private string _image2;
        private string _image3;
        private string _image4;
        private string _image5;
        private string _image6;
        private string _image7;
        private string _image8;
        private string _image9;
        private string _image10;
        private string _image11;
        private string _image12;
        private string _image13;
        private string _image14;
        private string _image15;
        private string _image16;
        private string _image17;
        private string _image18;
        private string _image19;
        private string _image20;
        private string _image21;
        private string _image22;
        private string _image23;
        private string _image24;
        private string _image25;
        private string _image26;
        private string _image27;
        private string _image28;

        /// <summary>
        /// imagePath must have at least 29 elements, because indexes 0 to 28 are read in order. A
        /// shorter array throws IndexOutOfRangeException part way through, and a null one throws
        /// NullReferenceException. Elements beyond index 28 are ignored. Later replacing elements
        /// in the array does not change this object, since only the strings were stored.
        /// </summary>
        public AlertImage(string[] imagePath)
        {
            // The mapping is purely positional: slot n always receives imagePath[n], so the
            // caller's array order decides which path each property returns. Values go through the
            // property setters.
            image0 = imagePath[0];
            image1 = imagePath[1];
            image2 = imagePath[2];
            image3 = imagePath[3];
            image4 = imagePath[4];
            image5 = imagePath[5];
            image6 = imagePath[6];
            image7 = imagePath[7];
            image8 = imagePath[8];
            image9 = imagePath[9];
            image10 = imagePath[10];
            image11 = imagePath[11];
            image12 = imagePath[12];
            image13 = imagePath[13];
            image14 = imagePath[14];
            image15 = imagePath[15];
            image16 = imagePath[16];
            image17 = imagePath[17];
            image18 = imagePath[18];
            image19 = imagePath[19];
            image20 = imagePath[20];
            image21 = imagePath[21];
            image22 = imagePath[22];
            image23 = imagePath[23];
            image24 = imagePath[24];
            image25 = imagePath[25];
            image26 = imagePath[26];
            image27 = imagePath[27];
            image28 = imagePath[28];
        }

        /// <summary>
        /// Properties are lowercase pass-throughs, and nothing keeps a slot in step with the array
        /// it came from after construction.
        /// </summary>
        public string image0
        {
            get { return _image0; }
            set { _image0 = value; }
        }

        public string image1
        {
            get { return _image1; }
            set { _image1 = value; }
        }

        public string image2
        {
            get { return _image2; }
            set { _image2 = value; }
        }

        public string image3
        {
            get { return _image3; }
            set { _image3 = value; }
        }

        public string image4
        {
            get { return _image4; }
            set { _image4 = value; }
        }

        public string image5
        {
            get { return _image5; }
            set { _image5 = value; }
        }

        public string image6
        {
            get { return _image6; }
            set { _image6 = value; }
        }

        public string image7
        {
            get { return _image7; }
            set { _image7 = value; }
        }

        public string image8
        {
            get { return _image8; }
            set { _image8 = value; }
        }

        public string image9
        {
            get { return _image9; }
            set { _image9 = value; }
        }

        public string image10
        {
            get { return _image10; }
            set { _image10 = value; }
        }

        public string image11
        {
            get { return _image11; }
            set { _image11 = value; }
        }

        public string image12
        {
            get { return _image12; }
            set { _image12 = value; }
        }

        public string image13
        {
            get { return _image13; }
            set { _image13 = value; }
        }

        public string image14
        {
            get { return _image14; }
            set { _image14 = value; }
        }

        public string image15
        {
            get { return _image15; }
            set { _image15 = value; }
        }

        public string image16
        {
            get { return _image16; }
            set { _image16 = value; }
        }

        public string image17
        {
            get { return _image17; }
            set { _image17 = value; }
        }

        public string image18
        {
            get { return _image18; }
            set { _image18 = value; }
        }

        public string image19
        {
            get { return _image19; }
            set { _image19 = value; }
        }

        public string image20
        {
            get { return _image20; }
            set { _image20 = value; }
        }

        public string image21
        {
            get { return _image21; }
            set { _image21 = value; }
        }

        public string image22
        {
            get { return _image22; }
            set { _image22 = value; }
        }

        public string image23
        {
            get { return _image23; }
            set { _image23 = value; }
        }

        public string image24
        {
            get { return _image24; }
            set { _image24 = value; }
        }

        public string image25
        {
            get { return _image25; }
            set { _image25 = value; }
        }

        public string image26
        {
            get { return _image26; }
            set { _image26 = value; }
        }

        public string image27
        {
            get { return _image27; }
            set { _image27 = value; }
        }

        public string image28
        {
            get { return _image28; }
            set { _image28 = value; }
        }
    }

    /// <summary>
    /// Adds no members to Collection&lt;AlertImage&gt;, so it keeps insertion order and accepts
    /// duplicates and null items; with no access modifier it is internal to its assembly.
    /// </summary>
    class AlertImages : Collection<AlertImage>
    {
    }
}
