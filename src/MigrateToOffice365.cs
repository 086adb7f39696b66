/*
 * Lets the user confirm the source files and choose a target mailbox for an Exchange Web Services
 * import, then reports the choice back to the caller. The form imports nothing itself: Start sets
 * impersonation on the shared exservices and clears CancelProcess, and the caller reads
 * CancelProcess after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace GarnoTor
{
    public partial class MigrateToOffice365 : Form
    {
        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
        public Product pd { get; set; }
        public string main_title { get; set; }
        public string sub_title { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public ExchangeService exservices { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string defaultusername { get; set; }
        public bool connecting_thread { get; set; }
        public string SoftwareAs { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        public AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Starts true, so closing the window any way other than Start counts as cancelled.
        /// </summary>
        public bool CancelProcess { get; set; } = true;

        public MigrateToOffice365()
        {
            InitializeComponent();
        }

        private void MigrateToOffice365_Load(object sender, EventArgs e)
        {
            this.Text = main_title;
            labelTitle.Text = main_title;
            labelSubTitle.Text = sub_title;
            foreach (sourceFileList sfl in sourceFileListData)
            {
                listBoxSource.Items.Add(sfl.FilePath);
            }
            // The default account is added first, so SelectedIndex 0 always picks it; MailBoxList
            // entries are added only if not already listed.
            comboBoxMailbox.Items.Add(defaultusername);
            foreach (string mailbox in MailBoxList)
            {
                if (!comboBoxMailbox.Items.Contains(mailbox))
                {
                    comboBoxMailbox.Items.Add(mailbox);
                }
            }
            comboBoxMailbox.SelectedIndex = 0;
            if (SoftwareAs != "Full")
            {
                labelTrial.Text = "Demo Version: only the first 30 items of each folder are imported.";
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            string mailbox = comboBoxMailbox.SelectedItem.ToString();
            // Impersonation is set only when an Administrator picks another mailbox; otherwise it
            // is cleared so a value from an earlier run does not carry over.
            if (usertype == "Administrator" && mailbox != defaultusername)
            {
                exservices.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, mailbox);
            }
            else
            {
                exservices.ImpersonatedUserId = null;
            }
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
