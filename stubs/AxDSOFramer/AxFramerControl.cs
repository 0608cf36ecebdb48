// Stand-in for the DSOFramer ActiveX wrapper (AxDSOFramer.AxFramerControl, the Office document
// host made by aximp from dsoframer.ocx), which is not to be had here. It keeps the state the
// callers use (the open document's path and content, the bar flags) and does not render
// documents: SaveAs writes the kept content unconverted in the Word document format (0) and
// refuses any other format, which only Word could convert to.
using System;
using System.IO;
using System.Windows.Forms;

namespace AxDSOFramer
{
    public class AxFramerControl : Control
    {
        private byte[] content;

        public bool Titlebar { get; set; } = true;

        public bool Menubar { get; set; } = true;

        /// <summary>Full path of the open document; empty when none is open.</summary>
        public string DocumentFullName { get; private set; } = "";

        public void Open(object document)
        {
            var path = Path.GetFullPath(Convert.ToString(document));
            content = File.ReadAllBytes(path);
            DocumentFullName = path;
        }

        public void SaveAs(object whereTo, object format)
        {
            if (content == null) throw new InvalidOperationException("No document is open.");
            if (Convert.ToInt32(format) != 0) throw new NotSupportedException("Only Word can convert the document to format " + format + ".");
            File.WriteAllBytes(Convert.ToString(whereTo), content);
        }

        public void Close()
        {
            content = null;
            DocumentFullName = "";
        }
    }
}
