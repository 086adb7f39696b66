/*
 * Copies MAPI messages read through Aspose into an Exchange mailbox over EWS, and handles the main
 * form's toolbar, menu and tree events. The three import methods each build a new EWS item on the
 * shared exservices connection, copy fields from the source message and save it into the given
 * folder, showing any error in a message box instead of throwing. The tree's check handler pushes
 * a node's checked state down to all its descendants. The IMAP menu handlers show a modal login
 * dialog, copy its results into form fields and open the migration dialog only if a connection
 * came back. The Amazon WorkMail and Office 365 handlers do the same with an EWS session and start
 * the saving process unless the user cancels; every account action first returns when the tree is
 * empty.
 */
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GarnoTor
{
    public partial class Form1 : Form
    {
        #region Private Methods
        /// <summary>
        /// Stores a sticky note as an EWS EmailMessage in the target folder. A failed save is
        /// shown, so a skipped note does not pass for a saved one.
        /// </summary>
        private void ImportStickyNoteItems(FolderId folder, MapiMessage message)
        {
            try
            {
                // The item is bound to exservices, so that connection must be set before this
                // runs; the Save below goes through it.
                EmailMessage NewMessage = new EmailMessage(exservices);
                #region Append Email Fields
                try
                {
                    // The source body is passed as HTML whatever its own format. Body, class and
                    // subject share one try, so if setting the body throws, the class and subject
                    // stay unset and the item is still saved below.
                    NewMessage.Body = new MessageBody(BodyType.HTML,
                         message.Body);

                    // IPM.StickyNote is the MAPI message class of notes, so the saved EmailMessage
                    // is stored as a note and not as mail.
                    NewMessage.ItemClass = "IPM.StickyNote";
                    NewMessage.Subject = message.Subject;
                }
                catch
                {
                }
                #endregion
                #region Append and save
                try
                {
                    NewMessage.Save(folder);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Catches failures outside the save, such as creating the item, so no exception
                // leaves this method.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds a MAPI task as a new EWS Task in folder. Its steps match ImportTaskItems line
        /// for line.
        /// </summary>
        private void ImportActivityItems(FolderId folder, MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task activityItem = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                // The cast throws when the message is not a task. The outer catch then shows
                // that, and the item is skipped.
                MapiTask sourceTask = (MapiTask)message.ToMapiMessageItem();
                #region Append Email Fields
                try
                {
                    // Fields are copied in this order inside one try, so an exception stops the
                    // copy where it happens. For example, a failing body leaves the attachments,
                    // dates and subject unset, and the part-filled task is still saved.
                    activityItem.Body = sourceTask.Body;

                    if (sourceTask.Attachments.Count > 0)
                    {
                        // Each attachment gets its own try, so one that fails is left out and the
                        // rest are still added.
                        foreach (MapiAttachment attachment in sourceTask.Attachments)
                        {
                            try
                            {
                                // The attachment goes in by file name and raw bytes, so no file on
                                // disk is involved.
                                activityItem.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    activityItem.StartDate = sourceTask.StartDate;
                    activityItem.Subject = sourceTask.Subject;
                    activityItem.DueDate = sourceTask.DueDate;
                }
                catch
                {
                }
                #endregion
                #region Append and save
                // Save errors are shown, so a failed upload leaves nothing in the folder but is
                // reported.
                try
                {
                    activityItem.Save(folder);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Reached when the task cannot be created or the source is not a MapiTask. The
                // message is shown and nothing is saved.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ImportActivityItems: build an EWS Task on exservices, copy body,
        /// attachments, dates and subject from the MapiTask, then save it into folder.
        /// </summary>
        private void ImportTaskItems(FolderId folder, MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task newTask = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                // Same rules as ImportActivityItems: a non-task message fails the cast and is
                // skipped with a message, and a single bad attachment is dropped on its own.
                MapiTask mapitask = (MapiTask)message.ToMapiMessageItem();
                #region Append Email Fields
                try
                {
                    // A failure at any field below skips the later fields, but Save still runs on
                    // what was set.
                    newTask.Body = mapitask.Body;

                    if (mapitask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mapitask.Attachments)
                        {
                            try
                            {
                                newTask.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    newTask.StartDate = mapitask.StartDate;
                    newTask.Subject = mapitask.Subject;
                    newTask.DueDate = mapitask.DueDate;
                }
                catch
                {
                }

                #endregion
                #region Append and save
                // As above, a failed Save is shown.
                try
                {
                    newTask.Save(folder);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Outer catch for creation and cast errors, so the method never throws to its
                // caller.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion





        #region Toolbar Events
        /// <summary>
        /// Does nothing while the tree holds no nodes; otherwise it only clears the abortProcess
        /// flag.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {


                return;
            }

            abortProcess = false;
        }



        /// <summary>
        /// Passes the purchase address kept in pd to Process.Start. The Help menu's buy item does
        /// the same.
        /// </summary>
        private void toolStripBuyNow_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }





        #endregion
        #region Help Events
        private void buyNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same action as the toolbar's buy button.
            System.Diagnostics.Process.Start(pd.pd_buyurl);
        }




        private void softwareHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help address kept in pd the same way as the purchase address.
            System.Diagnostics.Process.Start(pd.pd_helpurl);
        }





        /// <summary>
        /// Runs the registration check.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            CheckRegistration();
        }




        #endregion


        /// <summary>
        /// Sets every descendant of node to ischecked. A leaf returns false, so each level above
        /// also returns false; the early return never fires and the loop walks the whole subtree.
        /// </summary>
        private bool HasCheckedChildNodes(TreeNode node, bool ischecked)
        {
            if (node.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode childnode in node.Nodes)
            {
                // Setting Checked in code raises AfterCheck for this child too, so
                // treeView1_AfterCheck runs again on each child as well as this recursion.
                childnode.Checked = ischecked;
                if (HasCheckedChildNodes(childnode, ischecked))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Makes checking or unchecking a node apply to its whole subtree.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Repainting is held until EndUpdate, so the tree redraws once after all the child
            // changes, not once per node.
            treeView1.BeginUpdate();

            if (e.Node.Checked)
            {
                // Both branches pass the node's own new state, so the children always end up equal
                // to e.Node.Checked.
                HasCheckedChildNodes(e.Node, true);
            }
            else
            {
                HasCheckedChildNodes(e.Node, false);
            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Logs in to an IMAP account at Gmail's host, then opens the migration dialog for the
        /// loaded tree.
        /// </summary>
        private void gmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }

            // The earlier IMAP connection is dropped first, so the null check below always passes
            // and the login dialog shows on every click.
            imap_client = null;
            connecting_thread = false;

            if (imap_client == null)
            {
                IMAPLogin IMAPLoginFrm = null;
                if (IMAPLoginFrm == null)
                {
                    IMAPLoginFrm = new IMAPLogin();
                    IMAPLoginFrm.Owner = this;
                    IMAPLoginFrm.imap_address = "imap.gmail.com";
                    IMAPLoginFrm.box_title = "Login Gmail or IMAP Account";
                    IMAPLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    // FormClosed fires before the modal ShowDialog returns, so these fields
                    // already hold the login results when ImportIMAPAccount reads them.
                    IMAPLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (IMAPLoginFrm != null)
                        {
                            imap_client = IMAPLoginFrm.imap_client;
                            MailBoxList = IMAPLoginFrm.MailBoxList;
                            usertype = IMAPLoginFrm.usertype;
                            defaultusername = IMAPLoginFrm.email_address;
                            connecting_thread = IMAPLoginFrm.connecting_thread;
                        }
                        IMAPLoginFrm = null;
                    };
                    IMAPLoginFrm.ShowDialog();
                }
            }
            // Runs even if the login was closed without connecting; ImportIMAPAccount then does
            // nothing.
            ImportIMAPAccount("Import Outlook OST File to Gmail Account");
        }

        /// <summary>
        /// Same flow as the Gmail handler, with Yahoo's IMAP host and titles.
        /// </summary>
        private void yahooMailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }


            imap_client = null;
            connecting_thread = false;

            if (imap_client == null)
            {
                IMAPLogin IMAPLoginFrm = null;
                if (IMAPLoginFrm == null)
                {
                    IMAPLoginFrm = new IMAPLogin();
                    IMAPLoginFrm.Owner = this;
                    IMAPLoginFrm.imap_address = "imap.mail.yahoo.com";
                    IMAPLoginFrm.box_title = "Login Yahoo!Mail Account";
                    IMAPLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    IMAPLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (IMAPLoginFrm != null)
                        {
                            imap_client = IMAPLoginFrm.imap_client;
                            MailBoxList = IMAPLoginFrm.MailBoxList;
                            usertype = IMAPLoginFrm.usertype;
                            defaultusername = IMAPLoginFrm.email_address;
                            connecting_thread = IMAPLoginFrm.connecting_thread;
                        }
                        IMAPLoginFrm = null;
                    };
                    IMAPLoginFrm.ShowDialog();
                }
            }
            ImportIMAPAccount("Import Outlook OST File to Yahoo!Mail Account");
        }

        /// <summary>
        /// Opens the IMAP migration dialog only when the last login left both a client and a true
        /// connecting_thread. Otherwise it returns silently.
        /// </summary>
        private void ImportIMAPAccount(string main_title)
        {
            if (connecting_thread && imap_client != null)
            {
                MigrateToGmail migrateToGmail = null;
                if (migrateToGmail == null)
                {
                    // The dialog receives the tree view, the source file list, the paths and every
                    // login result, and main_title sets its heading.
                    migrateToGmail = new MigrateToGmail();
                    migrateToGmail.StartPosition = FormStartPosition.CenterParent;
                    migrateToGmail.tempPath = tempPath;
                    migrateToGmail.sourceFileListData = sourceFileListData;
                    migrateToGmail.treeView = treeView1;
                    migrateToGmail.pd = pd;
                    migrateToGmail.main_title = main_title;
                    migrateToGmail.imapclientservices = imap_client;
                    migrateToGmail.MailBoxList = MailBoxList;
                    migrateToGmail.usertype = usertype;
                    migrateToGmail.defaultusername = defaultusername;
                    migrateToGmail.connecting_thread = connecting_thread;
                    migrateToGmail.SoftwareAs = SoftwareAs;
                    migrateToGmail.FolderList = FolderList;
                    // Only clears the local reference; nothing is read back from this dialog once
                    // it closes.
                    migrateToGmail.FormClosed += (_, arg) =>
                    {
                        migrateToGmail = null;
                    };
                    migrateToGmail.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same flow as the Gmail handler, with the Outlook.com IMAP host and titles.
        /// </summary>
        private void hotmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }


            imap_client = null;
            connecting_thread = false;

            if (imap_client == null)
            {
                IMAPLogin IMAPLoginFrm = null;
                if (IMAPLoginFrm == null)
                {
                    IMAPLoginFrm = new IMAPLogin();
                    IMAPLoginFrm.Owner = this;
                    IMAPLoginFrm.imap_address = "imap-mail.outlook.com";
                    IMAPLoginFrm.box_title = "Login HotMail/MSN/Outlook.com Account";
                    IMAPLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    IMAPLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (IMAPLoginFrm != null)
                        {
                            imap_client = IMAPLoginFrm.imap_client;
                            MailBoxList = IMAPLoginFrm.MailBoxList;
                            usertype = IMAPLoginFrm.usertype;
                            defaultusername = IMAPLoginFrm.email_address;
                            connecting_thread = IMAPLoginFrm.connecting_thread;
                        }
                        IMAPLoginFrm = null;
                    };
                    IMAPLoginFrm.ShowDialog();
                }
            }
            ImportIMAPAccount("Import Outlook OST File to HotMail/MSN/Outlook.com Account");
        }

        /// <summary>
        /// Same flow as the Gmail handler, with GoDaddy's IMAP host and titles.
        /// </summary>
        private void goDaddyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }

            imap_client = null;
            connecting_thread = false;

            if (imap_client == null)
            {
                IMAPLogin IMAPLoginFrm = null;
                if (IMAPLoginFrm == null)
                {
                    IMAPLoginFrm = new IMAPLogin();
                    IMAPLoginFrm.Owner = this;
                    IMAPLoginFrm.imap_address = "imap.secureserver.net";
                    IMAPLoginFrm.box_title = "Login GoDaddy Email Account";
                    IMAPLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    IMAPLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (IMAPLoginFrm != null)
                        {
                            imap_client = IMAPLoginFrm.imap_client;
                            MailBoxList = IMAPLoginFrm.MailBoxList;
                            usertype = IMAPLoginFrm.usertype;
                            defaultusername = IMAPLoginFrm.email_address;
                            connecting_thread = IMAPLoginFrm.connecting_thread;
                        }
                        IMAPLoginFrm = null;
                    };
                    IMAPLoginFrm.ShowDialog();
                }
            }
            ImportIMAPAccount("Import Outlook OST File to GoDaddy Email Account");
        }

        /// <summary>
        /// Unlike the IMAP handlers, the EWS connection is not cleared first.
        /// </summary>
        private void amazonWorkmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }

            // The login form opens only while exservices is null, so a session from an earlier EWS
            // login, WorkMail or Office 365, is reused along with the connecting_thread value it
            // left.
            if (exservices == null)
            {
                AmazonWorkmailLogin ewsLoginFrm = null;
                if (ewsLoginFrm == null)
                {
                    ewsLoginFrm = new AmazonWorkmailLogin();
                    // Marks this login as not Office 365, which is how it differs from the Office
                    // 365 handler's LoginOffice365 form.
                    ewsLoginFrm.isOffice365 = false;
                    ewsLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    ewsLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (ewsLoginFrm != null)
                        {
                            exservices = ewsLoginFrm.exservices;
                            MailBoxList = ewsLoginFrm.MailBoxList;
                            usertype = ewsLoginFrm.usertype;
                            defaultusername = ewsLoginFrm.username;
                            connecting_thread = ewsLoginFrm.connecting_thread;
                        }
                        ewsLoginFrm = null;
                    };
                    ewsLoginFrm.ShowDialog();

                }
            }

            // Continues only if a connection exists; a closed or failed login ends the handler
            // here.
            if (connecting_thread && exservices != null)
            {
                MigrateToOffice365 migrateToOffice365 = new MigrateToOffice365();
                migrateToOffice365.StartPosition = FormStartPosition.CenterParent;
                migrateToOffice365.tempPath = tempPath;
                migrateToOffice365.treeView = treeView1;
                migrateToOffice365.pd = pd;
                migrateToOffice365.main_title = "Import Outlook OST to Amazon WorkMail Mailbox";
                migrateToOffice365.sub_title = "Mapping Outlook OST file and Amazon WorkMail Mailbox";
                migrateToOffice365.sourceFileListData = sourceFileListData;
                migrateToOffice365.exservices = exservices;
                migrateToOffice365.MailBoxList = MailBoxList;
                migrateToOffice365.usertype = usertype;
                migrateToOffice365.defaultusername = defaultusername;
                migrateToOffice365.connecting_thread = connecting_thread;
                migrateToOffice365.SoftwareAs = SoftwareAs;
                migrateToOffice365.FolderList = FolderList;
                migrateToOffice365.ShowDialog();
                // The saving process starts only when the mapping dialog was not cancelled, with
                // ImportIntoOffice365orLiveExchangeServerLoadData as the work handed to
                // StartSavingProcess.
                if (!migrateToOffice365.CancelProcess)
                {
                    StartSavingProcess(ImportIntoOffice365orLiveExchangeServerLoadData);
                }
            }
        }

        /// <summary>
        /// Same flow as the Amazon WorkMail handler, with the Office 365 login form and titles.
        /// </summary>
        private void office365ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            {

                return;
            }

            if (exservices == null)
            {
                LoginOffice365 ewsLoginFrm = null;
                if (ewsLoginFrm == null)
                {
                    ewsLoginFrm = new LoginOffice365();
                    ewsLoginFrm.isOffice365 = true;
                    // _access_paramiter goes into the login form and is read back when it closes,
                    // so a value from one login is carried to the next and into the mapping
                    // dialog.
                    ewsLoginFrm._access_paramiter = _access_paramiter;
                    ewsLoginFrm.StartPosition = FormStartPosition.CenterScreen;
                    ewsLoginFrm.FormClosed += (_, arg) =>
                    {
                        if (ewsLoginFrm != null)
                        {
                            exservices = ewsLoginFrm.exservices;
                            MailBoxList = ewsLoginFrm.MailBoxList;
                            usertype = ewsLoginFrm.usertype;
                            defaultusername = ewsLoginFrm.username;
                            _access_paramiter = ewsLoginFrm._access_paramiter;
                            connecting_thread = ewsLoginFrm.connecting_thread;
                        }
                        ewsLoginFrm = null;
                    };
                    ewsLoginFrm.ShowDialog();
                }
            }
            // As in the WorkMail handler, a reused session skips the login and goes straight to
            // mapping.
            if (connecting_thread && exservices != null)
            {
                MigrateToOffice365 migrateToOffice365 = new MigrateToOffice365();
                migrateToOffice365.StartPosition = FormStartPosition.CenterParent;
                migrateToOffice365.tempPath = tempPath;
                migrateToOffice365.treeView = treeView1;
                migrateToOffice365.pd = pd;
                migrateToOffice365.sourceFileListData = sourceFileListData;
                migrateToOffice365.exservices = exservices;
                migrateToOffice365.MailBoxList = MailBoxList;
                migrateToOffice365.usertype = usertype;
                migrateToOffice365.defaultusername = defaultusername;
                migrateToOffice365.connecting_thread = connecting_thread;
                migrateToOffice365.SoftwareAs = SoftwareAs;
                migrateToOffice365.FolderList = FolderList;
                migrateToOffice365._access_paramiter = _access_paramiter;
                migrateToOffice365.main_title = "Import Outlook OST to Office 365 or Exchange Server Mailbox";
                migrateToOffice365.sub_title = "Mapping Outlook OST file and Office 365 or Exchange Server Mailbox";
                migrateToOffice365.ShowDialog();
                if (!migrateToOffice365.CancelProcess)
                {
                    StartSavingProcess(ImportIntoOffice365orLiveExchangeServerLoadData);
                }
            }
        }

        /// <summary>
        /// Reuses the export toolbar handler, passing null for both arguments, so that handler must
        /// not depend on sender or e.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripExport_Click(null, null);
        }

        /// <summary>
        /// Disposes the components container along with the form when called with disposing true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
