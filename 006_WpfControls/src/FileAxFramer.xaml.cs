/*
 * Hosts an embedded document control and saves its document either in place or to a new Word or
 * PDF file. An in-place save writes a timestamped temp file in the document's folder, closes the
 * document, copies the temp file over the original and can reopen it. Failures are stored in an
 * error string that GetLastError returns and the mouse handler shows. Listeners on SaveExtraEvent
 * run after each in-place save that gets past the copy.
 */
namespace WpfControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using MSWord = Microsoft.Office.Interop.Word;
    using Util;
    using System.Windows.Forms;
    using System.IO;

    /// <summary>
    /// FileAxFramer.xaml 的交互逻辑
    /// </summary>
    public partial class FileAxFramer : System.Windows.Controls.UserControl
    {
        public delegate void SaveExtraDel();
        /// <summary>
        /// Raised after an in-place save even when the original file is not found after the copy.
        /// </summary>
        public event SaveExtraDel SaveExtraEvent;

        /// <summary>
        /// Holds the latest save failure message; a later successful save does not clear it.
        /// </summary>
        private string m_error = "";

        public FileAxFramer()
        {
            InitializeComponent();
            this.af.Titlebar = false;
            this.af.Menubar = false;
        }

        public AxDSOFramer.AxFramerControl FileControl
        {
            get
            {
                return af;
            }
        }

        private bool Save()
        {
            return this.Save(true);
        }

        public bool Save(bool isOpenFile)
        {
            bool isSaveSuccess = false;
            try
            {
                string srcFileName = FileControl.DocumentFullName;
                // The temp name is the current time as fourteen digits plus .tmp, placed beside
                // the original.
                string saveFileName = System.IO.Path.GetDirectoryName(srcFileName) + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".tmp";
                FileControl.SaveAs(saveFileName, 0);
                FileControl.Close();
                File.Copy(saveFileName, srcFileName, true);
                // The temp file is deleted and success is reported only if the original exists
                // after the copy.
                if (File.Exists(srcFileName))
                {
                    File.Delete(saveFileName);
                    // Because the document is closed first, passing false leaves the control with
                    // no document open.
                    if (isOpenFile) FileControl.Open(srcFileName);
                    isSaveSuccess = true;
                }
                if (SaveExtraEvent != null) SaveExtraEvent();

                return isSaveSuccess;
            }
            catch (Exception ex)
            {
                m_error = "Unsaved! " + ex.Message; 
            }

            return isSaveSuccess;
        }

        public string GetLastError()
        {
            return m_error;
        }

        private void Save(object sender, MouseButtonEventArgs e)
        {
            if (this.Save())
            {
                System.Windows.MessageBox.Show("Saved successfully!");
            }
            else
            {
                System.Windows.MessageBox.Show(m_error);
            }
        }

        private void SaveAs(object sender, MouseButtonEventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = "制备软件报告";
                sfd.Title = "另存为...";
                sfd.Filter = "Word文档 (*.doc,*.docx)|*.doc;*.docx |PDF文件 (*.pdf)|*.pdf";
                sfd.DefaultExt = "doc";

                if (DialogResult.OK == sfd.ShowDialog())
                {
                    if (sfd.FileName.Trim() != "")
                    {
                        if (File.Exists(sfd.FileName.Trim())) File.Delete(sfd.FileName.Trim());
                        object saveFormat;
                        // The case-insensitive text after the last dot selects PDF for .pdf and
                        // Word document format otherwise; a name without a dot throws, and the
                        // catch shows the error box.
                        if (sfd.FileName.Substring(sfd.FileName.LastIndexOf('.')).Trim().ToLower().Equals(".pdf"))
                        {
                            saveFormat = MSWord.WdSaveFormat.wdFormatPDF;
                        }
                        else
                        {
                            saveFormat = MSWord.WdSaveFormat.wdFormatDocument;
                        }
                        FileControl.SaveAs(sfd.FileName.Trim(), saveFormat);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Error！");
                    }
                }
            }
            catch { System.Windows.MessageBox.Show("Error！"); }
        }

    }
}
