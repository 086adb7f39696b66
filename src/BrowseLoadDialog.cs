/*
 * Lets the user build a list of PST/OST file paths. It can start from sourceFileListData, and on
 * OK it turns the list into new sourceFileList entries, records the first path as PSTFilePath,
 * creates a temp working folder and clears CancelProcess. The caller reads CancelProcess after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GarnoTor
{
    public partial class BrowseLoadDialog : Form
    {
        public Product pd { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Starts true, so closing the dialog any way other than a successful OK counts as a
        /// cancel.
        /// </summary>
        public bool CancelProcess { get; set; } = true;
        public string tempPath { get; set; }
        public string PSTFilePath { get; set; }

        public BrowseLoadDialog()
        {
            InitializeComponent();
        }

        private void BrowseLoadDialog_Load(object sender, EventArgs e)
        {
            if (pd != null && !string.IsNullOrEmpty(pd.pd_title))
            {
                this.Text = pd.pd_title + " - Open Outlook PST/OST File";
            }
            if (sourceFileListData != null)
            {
                foreach (sourceFileList sfl in sourceFileListData)
                {
                    // Preloaded paths are added as they are, without the duplicate check that Add
                    // File applies.
                    listBoxFiles.Items.Add(sfl.FilePath);
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Outlook Data Files (*.pst;*.ost)|*.pst;*.ost|All Files (*.*)|*.*";
                    ofd.Multiselect = true;
                    ofd.Title = "Select Outlook PST/OST Files";
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        foreach (string fileName in ofd.FileNames)
                        {
                            // The duplicate check is an exact string comparison, so the same path
                            // with different letter case is added twice.
                            if (!listBoxFiles.Items.Contains(fileName))
                            {
                                listBoxFiles.Items.Add(fileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then nothing is removed.
            if (listBoxFiles.SelectedIndex >= 0)
            {
                listBoxFiles.Items.RemoveAt(listBoxFiles.SelectedIndex);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.Items.Count == 0)
            {
                MessageBox.Show("Please add at least one PST or OST file.", this.Text);
                return;
            }
            try
            {
                // A new list replaces any preloaded one. For example, "C:\mail\archive.pst" gives
                // FileName "archive".
                sourceFileListData = new List<sourceFileList>();
                foreach (string filePath in listBoxFiles.Items)
                {
                    sourceFileList sfl = new sourceFileList();
                    sfl.FilePath = filePath;
                    sfl.FileName = Path.GetFileNameWithoutExtension(filePath);
                    sourceFileListData.Add(sfl);
                }
                // The first entry in list order; the count check above means there is at least
                // one.
                PSTFilePath = sourceFileListData[0].FilePath;
                // Ends with a separator so callers can append file names directly, as in
                // "<temp>\GarnoTor\".
                tempPath = Path.Combine(Path.GetTempPath(), "GarnoTor") + Path.DirectorySeparatorChar;
                // Does nothing if the folder already exists.
                Directory.CreateDirectory(tempPath);
                // Cleared only after every step above succeeds; an exception leaves it true and
                // keeps the dialog open.
                CancelProcess = false;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelProcess = true;
            this.Close();
        }
    }
}
