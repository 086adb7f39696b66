/*
 * Copies checked folders from PST files into an IMAP account on a background thread while showing
 * progress. The caller sets sourceFileListData, imapclientservices, tempPath, defaultusername and
 * SoftwareAs before showing the form. Start runs a BackgroundWorker whose DoWork opens each PST
 * with Aspose.Email, maps each checked folder to an IMAP path, creates missing folders and appends
 * each mail item through a temporary EML file. SetProgress carries status to the UI thread, and
 * RunWorkerCompleted reports importedCount and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace GarnoTor
{
    public partial class MigrateToGmail : Form
    {
        private BackgroundWorker bwimport;
        /// <summary>
        /// Counts messages appended in the current run; reset on each Start and read once the
        /// worker finishes.
        /// </summary>
        private int importedCount;

        public string tempPath { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public TreeView treeView { get; set; }
        public Product pd { get; set; }
        public string main_title { get; set; }
        public ImapClient imapclientservices { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string defaultusername { get; set; }
        public bool connecting_thread { get; set; }
        public string SoftwareAs { get; set; }
        public List<clsFolderList> FolderList { get; set; }

        public MigrateToGmail()
        {
            InitializeComponent();
        }

        private void MigrateToGmail_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(main_title))
            {
                this.Text = main_title;
                labelTitle.Text = main_title;
            }
            foreach (sourceFileList sfl in sourceFileListData)
            {
                listBoxSource.Items.Add(sfl.FilePath);
            }
            labelAccount.Text = "Destination account : " + defaultusername;
            if (SoftwareAs != "Full")
            {
                labelStatus.Text = "Demo Version: only the first 30 items of each folder are imported.";
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            buttonStart.Enabled = false;
            importedCount = 0;
            bwimport = new BackgroundWorker();
            // Lets Cancel request a stop, which DoWork checks before each folder and each message.
            bwimport.WorkerSupportsCancellation = true;
            bwimport.DoWork += bwimport_DoWork;
            bwimport.RunWorkerCompleted += bwimport_RunWorkerCompleted;
            bwimport.RunWorkerAsync();
        }

        private void bwimport_DoWork(object sender, DoWorkEventArgs e)
        {
            // Existing server folder names, extended as folders are created, so CreateFolder is
            // skipped for a path already in the list.
            List<string> imapFolders = new List<string>();
            foreach (ImapFolderInfo fi in imapclientservices.ListFolders())
            {
                imapFolders.Add(fi.Name);
            }
            foreach (sourceFileList sfl in sourceFileListData)
            {
                if (sfl.FolderList == null)
                {
                    continue;
                }
                // The PST stays open across all its folders and is disposed after the last one, or
                // when cancellation returns early.
                using (PersonalStorage personalStorage = PersonalStorage.FromFile(sfl.FilePath))
                {
                    foreach (clsFolderList citem in sfl.FolderList)
                    {
                        if (bwimport.CancellationPending)
                        {
                            return;
                        }
                        if (!citem.TreeNode.Checked)
                        {
                            continue;
                        }
                        try
                        {
                            FolderInfo folderInfo = personalStorage.GetFolderById(citem.folderInfo.EntryId);
                            // Turns the PST path into an IMAP path, so Top of Personal
                            // Folders\Inbox\Work becomes Inbox/Work.
                            string imapFolder = folderInfo.RetrieveFullPath().Replace("Top of Personal Folders\\", "").Replace("\\", "/");
                            MessageInfoCollection contents = folderInfo.GetContents();
                            // The maximum is one above the item count, so the largest Index, equal
                            // to the count, stays within range.
                            SetProgress("Importing Folder: ( " + imapFolder + " )", 0, contents.Count + 1);
                            int Index = 0;
                            foreach (MessageInfo mInfo in contents)
                            {
                                if (bwimport.CancellationPending)
                                {
                                    return;
                                }
                                Index++;
                                // In a non-Full edition the loop stops at the 31st item, so at
                                // most 30 items per folder are processed; Index also counts items
                                // skipped below.
                                if (SoftwareAs != "Full" && Index > 30)
                                {
                                    break;
                                }
                                try
                                {
                                    MapiMessage message = personalStorage.ExtractMessage(mInfo);
                                    string messageClass = message.MessageClass.ToLower();
                                    // Contacts, tasks, sticky notes, appointments and activities
                                    // are skipped by substring match on the lower-cased message
                                    // class; other items go on to import.
                                    if (messageClass.Contains("contact") || messageClass.Contains("task") || messageClass.Contains("stickynote") || messageClass.Contains("appointment") || messageClass.Contains("activity"))
                                    {
                                        continue;
                                    }
                                    // The folder is created only when its first importable message
                                    // arrives, so a folder holding only skipped items gets no IMAP
                                    // folder.
                                    if (!imapFolders.Contains(imapFolder))
                                    {
                                        imapclientservices.CreateFolder(imapFolder);
                                        imapFolders.Add(imapFolder);
                                    }
                                    // A GUID-named EML file carries the message from MAPI form to
                                    // a MailMessage for AppendMessage; tempPath is joined without
                                    // a separator, so it must end with one.
                                    string tempFilePath = tempPath + "temp" + Guid.NewGuid().ToString("N") + ".eml";
                                    message.Save(tempFilePath, SaveOptions.DefaultEml);
                                    imapclientservices.AppendMessage(imapFolder, MailMessage.Load(tempFilePath));
                                    File.Delete(tempFilePath);
                                    // Counted only after the append returns, so failed items stay
                                    // out of the total.
                                    importedCount++;
                                    SetProgress("Importing Message " + Index.ToString() + "/" + contents.Count.ToString() + ": ( " + message.Subject + " )", Index, contents.Count + 1);
                                }
                                catch (Exception ex)
                                {
                                    // A failing message is reported in the status line and the
                                    // loop moves on to the next one.
                                    SetProgress(ex.Message, Index, contents.Count + 1);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SetProgress(ex.Message, 0, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from the worker thread; when the bar belongs to another thread the call re-enters
        /// itself through Invoke on the UI thread. Maximum is set before Value so the new value is
        /// already within range.
        /// </summary>
        private void SetProgress(string status, int value, int maximum)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke((MethodInvoker)delegate
                {
                    SetProgress(status, value, maximum);
                });
            }
            else
            {
                progressBar1.Maximum = maximum;
                progressBar1.Value = value;
                labelStatus.Text = status;
            }
        }

        private void bwimport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error that escaped DoWork is shown first; the count is still reported afterwards,
            // including after a cancel.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, this.Text);
            }
            MessageBox.Show(importedCount.ToString() + " items have been imported into " + defaultusername, this.Text);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // While the worker runs, Cancel only requests a stop and the form closes from
            // RunWorkerCompleted; otherwise it closes at once.
            if (bwimport != null && bwimport.IsBusy)
            {
                bwimport.CancelAsync();
                return;
            }
            this.Close();
        }
    }
}
