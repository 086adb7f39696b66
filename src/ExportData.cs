/*
 * Collects export settings in a dialog and hands them back through public properties that the
 * caller reads after the form closes. The caller fills pd and SoftwareAs before showing it, and
 * they shape the title and the demo notice on load. The Export button validates the destination
 * folder, then stores the chosen format and path. CancelProcess starts true and is cleared only by
 * a valid Export, so closing the form any other way reads as a cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GarnoTor
{
    public partial class ExportData : Form
    {
        /// <summary>
        /// Indexed by comboBoxFormat.SelectedIndex, so the order here must match the combo box
        /// items; index 2 gives "vcf".
        /// </summary>
        private readonly string[] exportModes = { "pst", "msg", "vcf", "ics", "eml", "mbox", "emlx", "html" };

        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
        public Product pd { get; set; }
        public string SoftwareAs { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        public string export_mode { get; set; } = "pst";
        public string destinationPath { get; set; } = string.Empty;
        public bool CancelProcess { get; set; } = true;

        public ExportData()
        {
            InitializeComponent();
            // Starts on the first format, which matches the "pst" default of export_mode.
            comboBoxFormat.SelectedIndex = 0;
        }

        private void ExportData_Load(object sender, EventArgs e)
        {
            if (pd != null && !string.IsNullOrEmpty(pd.pd_title))
            {
                this.Text = pd.pd_title + " - Export";
            }
            // Any value other than exactly "Full", including null, shows the demo notice.
            if (SoftwareAs != "Full")
            {
                labelTrial.Text = "Demo Version: only the first 30 items of each folder are exported.";
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "Select the destination folder";
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxDestination.Text = fbd.SelectedPath;
                }
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // The trimmed text must name an existing directory, or the form stays open.
            if (string.IsNullOrEmpty(textBoxDestination.Text.Trim()) || !Directory.Exists(textBoxDestination.Text.Trim()))
            {
                MessageBox.Show("Please select a destination folder.", this.Text);
                return;
            }
            export_mode = exportModes[comboBoxFormat.SelectedIndex];
            destinationPath = textBoxDestination.Text.Trim();
            // Only this branch clears the cancel flag, so the caller can tell a real export from a
            // dismissal.
            CancelProcess = false;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelProcess = true;
            this.Close();
        }
    }
}
