/*
 * Imports items from personal storage files, read with Aspose, into an Exchange mailbox through
 * Exchange Web Services, and opens the export and about dialogs. Long jobs run on a
 * BackgroundWorker that StartSavingProcess builds, together with a modeless AlertForm; worker code
 * updates that alert on the UI thread through Control.Invoke. The import worker opens each source
 * file and walks its checked folders. For each folder it recreates the path under the mailbox root
 * with CreateFolder, stores the result in CurrentFolder, and passes every extracted message to
 * ImportOffice365Server, which picks a converter by message class. CurrentFolder, exservices and
 * personalStorage are form fields shared by these steps, so a folder has to be resolved before its
 * messages are imported.
 */
using System;
using System.Windows.Forms;
namespace GarnoTor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the export dialog and, unless it is cancelled, starts the save worker. Nothing
        /// happens when the tree has no nodes or no source files are loaded. The dialog is given
        /// the form's temp path, tree, pd, SoftwareAs, source list and folder list.
        /// </summary>
        private void toolStripExport_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count == 0) { return; }
            if (sourceFileListData.Count > 0)
            {
                ExportData exportFrm = new ExportData();
                exportFrm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                exportFrm.tempPath = tempPath;
                exportFrm.treeView = treeView1;
                exportFrm.pd = pd;
                exportFrm.SoftwareAs = SoftwareAs;
                exportFrm.sourceFileListData = sourceFileListData;
                exportFrm.FolderList = FolderList;
                // Runs when the dialog closes. It reads the dialog's results only when
                // CancelProcess is false; a cancelled dialog leaves export_mode and
                // destinationPath unchanged and starts nothing.
                exportFrm.FormClosed += delegate
                {
                    if (!exportFrm.CancelProcess)
                    {
                        export_mode = exportFrm.export_mode;
                        destinationPath = exportFrm.destinationPath;
                        // The chosen mode and destination are stored in form fields before the
                        // worker starts, and bw_DoWorkOSTANDPSTSaveMailbox runs as the DoWork
                        // handler of the saving worker.
                        StartSavingProcess(bw_DoWorkOSTANDPSTSaveMailbox);
                    }
                };
                exportFrm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs an export or import on bwsaving with the progress window, the way toolStripOpen_Click
        /// runs the scan on bwscanning.
        /// </summary>
        private void StartSavingProcess(System.ComponentModel.DoWorkEventHandler doWork)
        {
            // Each run starts with abortProcess cleared.
            abortProcess = false;
            // A new worker is built for every run, so it carries only the handlers attached here:
            // bwsaving_RunWorkerCompleted and the doWork passed in.
            bwsaving = new System.ComponentModel.BackgroundWorker();
            bwsaving.WorkerReportsProgress = true;
            bwsaving.WorkerSupportsCancellation = true;
            bwsaving.RunWorkerCompleted += bwsaving_RunWorkerCompleted;
            bwsaving.DoWork += doWork;
            // A newly created BackgroundWorker is not busy, so on this path the alert is shown and
            // the work is started.
            if (!bwsaving.IsBusy)
            {
                // The alert is shown with Show rather than ShowDialog. This keeps the UI thread
                // free to run the worker's Invoke calls and progress updates. Its Canceled event
                // is routed to buttonCancel_Click.
                alert = new AlertForm();
                alert.StartPosition = FormStartPosition.CenterScreen;
                alert.Canceled += new EventHandler<EventArgs>(buttonCancel_Click);
                alert.Show();
                // RunWorkerAsync runs doWork on a thread-pool thread. When doWork returns or
                // throws, the worker raises RunWorkerCompleted, which goes to
                // bwsaving_RunWorkerCompleted.
                bwsaving.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Shows the about box modally, centred on this form, with pd, lc and SoftwareAs passed in.
        /// The empty FormClosed handler does nothing.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ab.pd = pd;
            ab.lc = lc;
            ab.SoftwareAs = SoftwareAs;
            ab.FormClosed += delegate { };
            ab.ShowDialog();
        }

        /// <summary>
        /// The help button opens the same about box, set up the same way as the menu item's.
        /// </summary>
        private void toolStripHelp_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ab.pd = pd;
            ab.lc = lc;
            ab.SoftwareAs = SoftwareAs;
            ab.FormClosed += delegate { };
            ab.ShowDialog();
        }

        /// <summary>
        /// Walks folderPath one segment at a time from the mailbox's top folder. At each level it
        /// reuses a child with the same display name or creates one, so running it twice for the
        /// same path does not duplicate folders. Returns the deepest folder, or null if binding the
        /// root or finding or creating a segment fails.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolder(string folderPath , string FolderType)
        {
            // The outer try catches errors outside the per-segment loop, such as a failed Bind of
            // the root, or a null folderPath, where Split throws. It shows the message and returns
            // null.
            try
            {
                // The caller's path is joined with backslashes. Empty segments from leading,
                // trailing or doubled separators are skipped below.
                string[] toCreate = folderPath.Split('\\');
                // FolderType is mapped once for the whole path, so any intermediate folder that
                // has to be created gets the same class as the leaf. A folder class (IPF.*) stays
                // as it is; any other value not listed here, including null, becomes IPF.Note.
                if (FolderType == "Appointment" || FolderType == "calendar") { FolderType = "IPF.Appointment"; }
                else if (FolderType == "Activity" || FolderType == "journal") { FolderType = "IPF.Activity"; }
                else if (FolderType == "Task" || FolderType == "task") { FolderType = "IPF.Task"; }
                else if (FolderType == "Notes" || FolderType == "note") { FolderType = "IPF.StickyNote"; }
                else if (FolderType == "Contact" || FolderType == "contact") { FolderType = "IPF.Contact"; }
                else if (FolderType == null || !FolderType.StartsWith("IPF.")) { FolderType = "IPF.Note"; }


                // Every path is resolved from MsgFolderRoot, the top of the mailbox folder tree.
                // For "Inbox\\Projects", the existing folder whose display name is Inbox is reused
                // and Projects is found or created under it.
                Microsoft.Exchange.WebServices.Data.Folder root = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices , Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot);
                foreach (string folderName in toCreate)
                {
                    // For example, "\\Inbox\\\\Projects\\" splits into "", "Inbox", "",
                    // "Projects", "" and ends at the same folder as "Inbox\\Projects".
                    if (!string.IsNullOrEmpty(folderName) && exservices != null)
                    {
                        try
                        {
                            // FindFolders lists only the direct children of the current level. The
                            // view asks for up to int.MaxValue results in a single page, so one
                            // call is meant to return the whole level.
                            Microsoft.Exchange.WebServices.Data.FindFoldersResults folders = exservices.FindFolders(root.Id, new Microsoft.Exchange.WebServices.Data.FolderView(int.MaxValue));
                            bool folderFound = false;
                            // The name match is exact and case-sensitive. The loop does not break,
                            // so if several children share the name, the last match in the results
                            // becomes the parent for the next segment.
                            foreach (var item in folders)
                            {
                                if (item.DisplayName == folderName)
                                {
                                    folderFound = true;
                                    root = item;
                                }
                            }
                            // Only a segment with no matching child is created. It is saved under
                            // the current level and becomes the parent of the next segment.
                            if (!folderFound)
                            {
                                if (FolderType == "")
                                {
                                    if (folderName == "Inbox") { FolderType = "IPF.Note"; }
                                    else if (folderName == "Contacts") { FolderType = "IPF.Contact"; }
                                    else if (folderName == "Calendar") { FolderType = "IPF.Appointment"; }
                                    else if (folderName == "Journal") { FolderType = "IPF.Activity"; }
                                    else if (folderName == "Notes") { FolderType = "IPF.StickyNote"; }
                                    else if (folderName == "Tasks") { FolderType = "IPF.Task"; }
                                    else { FolderType = "IPF.Note"; }
                                }
                                // The new folder takes the segment as its display name and the
                                // mapped FolderType as its folder class.
                                Microsoft.Exchange.WebServices.Data.Folder subfolder = new Microsoft.Exchange.WebServices.Data.Folder(exservices)
                                {
                                    DisplayName = folderName,
                                    FolderClass = FolderType
                                };

                                // Save creates the folder on the server under root.Id and fills in
                                // the new folder's Id. The next segment uses that Id as its parent
                                // for both FindFolders and Save.
                                subfolder.Save(root.Id);
                                root = subfolder;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one segment is shown and no folder is returned, so the
                            // remaining segments are not created one level higher than in the source.
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            return null;
                        }

                    }
                }
                // When every segment is empty, for example an empty folderPath, no search is made
                // and the bound mailbox root itself is returned.
                return root;
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show(ex1.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns whatever CreateFolder resolves, including null. If CreateFolder throws instead,
        /// the error is shown and the mailbox Inbox is bound and returned.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder InitFolderPathID(string folderpath , string folderType)
        {
            try
            {
                return CreateFolder(folderpath, folderType);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// DoWork-shaped handler that copies checked folders from each source storage file into the
        /// mailbox. The alert shows a marquee while folders are prepared and a block bar while a
        /// folder's messages are counted off. At the end it writes a completion page to the web
        /// browser and re-enables the tree.
        /// </summary>
        private void ImportIntoOffice365orLiveExchangeServerLoadData(object sender, System.ComponentModel.DoWorkEventArgs doWorkEventArgs)
        {
            // Without an Exchange service there is nothing to import into, so the worker returns
            // at once.
            if (exservices == null) { return; }
            if(sourceFileListData.Count > 0)
            {
                try
                {
                    // On the worker thread, alert changes are marshalled to the UI thread through
                    // treeView1.Invoke. The else branch covers a direct call on the UI thread.
                    if (treeView1.InvokeRequired)
                    {                        
                        treeView1.Invoke((MethodInvoker)delegate { alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Marquee; });
                    }
                    else
                    {
                        alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
                    }                    
                    foreach (var xs in sourceFileListData)
                    {
                        // OSTFilePath, FolderList and DestinationStoreName are form fields,
                        // overwritten for each source file. After the loop they hold the values of
                        // the last file.
                        OSTFilePath = xs.FilePath;
                        FolderList = xs.FolderList;
                        DestinationStoreName = xs.FileName;
                        if (FolderList != null)
                        {
                            // The opened storage is assigned both to the local and to the
                            // personalStorage field that the loop below reads. The using block
                            // disposes it once all folders of this file are done.
                            using (Aspose.Email.Storage.Pst.PersonalStorage persStorage = personalStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(OSTFilePath))
                            {
                                foreach (clsFolderList citem in FolderList)
                                {
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke((MethodInvoker)delegate { alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Marquee; });
                                    }
                                    else
                                    {
                                        alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
                                    }
                                    // Only folders whose tree node is checked are imported. Each
                                    // one is looked up again by entry id in the storage just
                                    // opened.
                                    if (citem.TreeNode.Checked)
                                    {
                                        Aspose.Email.Storage.Pst.FolderInfo cur_folder = personalStorage.GetFolderById(citem.folderInfo.EntryId);
                                        string FolderNamePath = cur_folder.RetrieveFullPath();
                                        // Every occurrence of the prefix is removed. A full path
                                        // "Top of Personal Folders\\Inbox\\Projects" becomes
                                        // "Inbox\\Projects", which CreateFolder then resolves from
                                        // the mailbox root.
                                        FolderNamePath = FolderNamePath.Replace("Top of Personal Folders\\", "");
                                        // The storage folder's container class, such as
                                        // IPF.Contact, becomes the mailbox folder's class.
                                        // CreateFolder keeps IPF.* values and maps other values to
                                        // IPF.Note.
                                        string ItemType = cur_folder.ContainerClass;
                                        // A null result from CreateFolder leaves CurrentFolder
                                        // null, and ImportOffice365Server then skips every item of
                                        // this folder; CreateFolder has shown why.
                                        CurrentFolder = InitFolderPathID(FolderNamePath, ItemType);
                                        // Any error from reading this folder's contents or
                                        // updating progress is swallowed here. The worker then
                                        // moves on to the next checked folder.
                                        try
                                        {
                                            if(label6.InvokeRequired)
                                            {
                                                // label6.Invoke is used only to get onto the UI
                                                // thread; what changes is the alert's status text.
                                                label6.Invoke((MethodInvoker)delegate { alert.prStatus = "Extracting Folder: ( " + cur_folder.RetrieveFullPath() + " )"; });
                                            }
                                            else
                                            {
                                                alert.prStatus = "Extracting Folder: ( " + cur_folder.RetrieveFullPath() + " )";
                                            }                                           
                                            
                                            // The contents are read once. Their count sets the
                                            // progress maximum and the denominator of the status
                                            // text.
                                            Aspose.Email.Storage.Pst.MessageInfoCollection contents = cur_folder.GetContents();
                                            if (label6.InvokeRequired)
                                            {
                                                label6.Invoke((MethodInvoker)delegate { alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Blocks; alert.ProgressMaximumValue = contents.Count + 1; });
                                            }
                                            else
                                            {
                                                alert.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Blocks;
                                                // The maximum is one more than the item count, so
                                                // the bar value i, which rises by one per item and
                                                // never goes past the count, stays in range. For
                                                // example, 10 items give a maximum of 11 and a final
                                                // value of at most 10.
                                                alert.ProgressMaximumValue = contents.Count + 1;
                                            }
                                            if (contents.Count > 0)
                                            {
                                                int i = 0;
                                                // counter is the folder's full item count, so a run
                                                // stopped by the demo cap still reports against the
                                                // total, for example "Saving Message 30/120".
                                                int counter = contents.Count;
                                                foreach (Aspose.Email.Storage.Pst.MessageInfo mitem in contents)
                                                {
                                                    // Demo cap: i counts only items whose extraction got
                                                    // past ExtractMessage, so failed items do not use up
                                                    // the cap, while skipped activity items do. With i
                                                    // starting at 0 and the break on i >= 30, 30 counted
                                                    // items are processed and the loop stops on the next
                                                    // pass.
                                                    if (SoftwareAs == "Demo" && i >= 30) { break; }
                                                    try
                                                    {
                                                        // ExtractMessage loads the full MAPI message for the
                                                        // listed entry.
                                                        Aspose.Email.Mapi.MapiMessage message = personalStorage.ExtractMessage(mitem);
                                                        // The class test is case-insensitive through
                                                        // ToLower. Matching items are extracted but never
                                                        // sent to the server.
                                                        if (!message.MessageClass.ToLower().Contains("activity"))
                                                        {                                                            
                                                            // The message class, for example IPM.Note or
                                                            // IPM.Contact, selects the converter. The item is
                                                            // saved into the CurrentFolder set for this folder
                                                            // above.
                                                            ImportOffice365Server(message.MessageClass , message);
                                                        }
                                                        i++;
                                                        if (label6.InvokeRequired)
                                                        {
                                                            // Control.Invoke waits until the UI thread has run
                                                            // the delegate, so the captured i and message are
                                                            // the values of this pass. When Subject is null,
                                                            // only the bar moves and the previous status text
                                                            // stays.
                                                            label6.Invoke((MethodInvoker)delegate { alert.ProgressValue = i; if (message.Subject != null) { alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )"; } });
                                                        }
                                                        else
                                                        {
                                                            alert.ProgressValue = i;
                                                            if (message.Subject != null) { alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )"; }
                                                        }                                                        
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    // tempPath is joined to the file name with no separator added here, so the
                    // page lands inside tempPath only if tempPath ends with one.
                    string tempbodysavepath = tempPath + "body.html";
                    // save the Html file
                    if (System.IO.File.Exists(tempbodysavepath))
                    {
                        System.IO.File.Delete(tempbodysavepath);
                    }
                    // The page is written in UTF-8 with append set to false, replacing any earlier
                    // page, and is then shown in webBrowser1.
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempbodysavepath, false, System.Text.Encoding.UTF8))
                    {
                        sw.Write("<h1><center>Saving Process has been completed</center></h1>");
                        sw.Close();
                    }
                    // An exception earlier is shown by the outer catch; bwsaving_RunWorkerCompleted
                    // re-enables the tree either way.
                    if (treeView1.InvokeRequired)
                    {
                        // The file path is turned into a file URI for the browser on the UI
                        // thread, and the tree is re-enabled there as well.
                        treeView1.Invoke((MethodInvoker)delegate { if (tempbodysavepath != "" && System.IO.File.Exists(tempbodysavepath)) { webBrowser1.Url = new System.Uri(tempbodysavepath); } treeView1.Enabled = true; });
                    }
                    else
                    {
                        if (tempbodysavepath != "" && System.IO.File.Exists(tempbodysavepath)) { webBrowser1.Url = new System.Uri(tempbodysavepath); }
                        treeView1.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // This catch handles errors not caught further in, such as a source file that
                    // fails to open. The message is shown and any remaining source files are not
                    // processed.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }            
        }

        /// <summary>
        /// Sends one extracted message to a converter by its class, accepting both the IPF.* and
        /// the IPM.* spelling. Matching is exact, so classes such as "IPM.Note.SMIME" or
        /// "IPM.Schedule.Meeting.Request" fall to the last branch and are imported as mail.
        /// Exceptions from the converters are swallowed here.
        /// </summary>
        private void ImportOffice365Server(string itemType , Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                // With no resolved target folder the message is dropped without any notice.
                if (CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            ImportMailItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Contact" || itemType == "IPM.Contact")
                        {
                            ImportContactItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Appointment" || itemType == "IPM.Appointment")
                        {
                            ImportAppointmentItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Task" || itemType == "IPM.Task")
                        {
                            ImportTaskItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.StickyNote" || itemType == "IPM.StickyNote")
                        {
                            ImportStickyNoteItems(CurrentFolder.Id, message);
                        }
                        else
                        {
                            // Any class not listed above is imported as a mail item.
                            ImportMailItems(CurrentFolder.Id, message);
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch { }            
        }

        /// <summary>
        /// Returns a random token: the four 32-bit words of a new GUID are XORed into one uint and
        /// formatted as uppercase hex without leading zeros, so the result is one to eight
        /// characters long. For example, words 0x1, 0x2, 0x4 and 0x8 give 0xF, returned as "F".
        /// With only 32 bits, two calls can still produce the same token.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] guidbytes = Guid.NewGuid().ToByteArray();
            uint formnumber = BitConverter.ToUInt32(guidbytes, 0) ^ BitConverter.ToUInt32(guidbytes, 4) ^ BitConverter.ToUInt32(guidbytes, 8) ^ BitConverter.ToUInt32(guidbytes, 12);
            return formnumber.ToString("X");
        }

        /// <summary>
        /// Converts the message to EML in a temp file and loads those bytes as the MIME content of
        /// a new EWS EmailMessage. It then sets the integer extended property with tag 0x0E07 to 1
        /// and saves the item into the folder. Errors are shown in a message box.
        /// </summary>
        private void ImportMailItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                // The random token gives each message its own temp file name. tempPath is joined
                // with a "\\" here.
                string tempFilePath = tempPath + "\\" + "temp" + GetFormNumber() + ".eml";
                message.Save(tempFilePath, Aspose.Email.SaveOptions.DefaultEml);
                Microsoft.Exchange.WebServices.Data.EmailMessage emailMessage = new Microsoft.Exchange.WebServices.Data.EmailMessage(exservices);
                using (var fileStream = new System.IO.FileStream(tempFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The buffer is sized to the file length. The loop repeats because Read may
                    // return fewer bytes than requested, and it stops early if Read returns 0 at
                    // end of stream.
                    byte[] buffer = new byte[fileStream.Length];
                    int toRead = (int)fileStream.Length;
                    int readIndex = 0;
                    while (toRead > 0)
                    {
                        int read = fileStream.Read(buffer, readIndex, toRead);
                        if (read == 0)
                        {
                            break;
                        }
                        readIndex += read;
                        toRead -= read;
                    }
                    // The bytes are given to MimeContent with the character set "UTF-8". Save then
                    // creates the item on the server from that MIME.
                    emailMessage.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent("UTF-8", buffer);
                    fileStream.Close();
                }
                Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition mailFlags = new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                emailMessage.SetExtendedProperty(mailFlags, 0x00000001);
                try
                {
                    emailMessage.Save(folder);
                }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
                // The temp file is removed whether or not the save succeeded.
                System.IO.File.Delete(tempFilePath);
                emailMessage = null;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds an EWS Contact from a MapiContact: name, professional and personal details, three
        /// postal addresses, up to three email addresses, phone and fax numbers, initials, nickname
        /// and body, then saves it into the folder. Each group sits in its own try with an empty
        /// catch. A failure partway through a group, such as a null sub-object, loses only the rest
        /// of that group, and the contact is still saved with whatever was set.
        /// </summary>
        private void ImportContactItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact contact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);

                // The three address entries are created up front and filled only from non-empty
                // source fields. They are attached to the contact at the end of the address block.
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry home = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry work = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry other = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();

                Microsoft.Exchange.WebServices.Data.EmailAddress email1 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email2 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email3 = new Microsoft.Exchange.WebServices.Data.EmailAddress();

                // The explicit cast throws InvalidCastException if the converted item is not a
                // MapiContact. The outer catch then shows the error and the contact is not saved.
                Aspose.Email.Mapi.MapiContact mycontct = (Aspose.Email.Mapi.MapiContact)message.ToMapiMessageItem();
                // This read sits outside the inner try blocks, so an exception here also goes to
                // the outer catch and stops the import of this contact.
                string contactName = mycontct.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(contactName))
                {
                    try
                    {
                        contact.DisplayName = contactName;
                    }
                    catch { }
                }

                try
                {
                    contact.GivenName = mycontct.NameInfo.GivenName;
                    contact.MiddleName = mycontct.NameInfo.MiddleName;                    
                    contact.Surname = mycontct.NameInfo.Surname;
                    // The contact files as "Surname, GivenName"; given, middle and surname are
                    // copied even when they are empty or null.
                    contact.FileAsMapping = Microsoft.Exchange.WebServices.Data.FileAsMapping.SurnameCommaGivenName;
                }
                catch { }

                try
                {
                    string companyname = mycontct.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(companyname))
                    {
                        contact.CompanyName = companyname;
                    }
                    string depart = mycontct.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(depart))
                    {
                        contact.Department = depart;
                    }
                    string managername = mycontct.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(managername))
                    {
                        contact.Manager = managername;
                    }
                    string officename = mycontct.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(officename))
                    {
                        contact.OfficeLocation = officename;
                    }
                    string Profession = mycontct.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(Profession))
                    {
                        contact.Profession = Profession;
                    }
                    string Title = mycontct.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(Title))
                    {
                        contact.JobTitle = Title;
                    }
                    string assistantName = mycontct.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistantName))
                    {
                        contact.AssistantName = assistantName;
                    }
                    string HomePage = mycontct.PersonalInfo.PersonalHomePage;
                    string BusinessHomePage = mycontct.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(BusinessHomePage))
                    {
                        contact.BusinessHomePage = BusinessHomePage;
                    }
                    string Spouse = mycontct.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(Spouse))
                    {
                        contact.SpouseName = Spouse;
                    }
                    // Address and Street both set home.Street. When both are present Street wins
                    // because it is assigned later; the same order applies to the work and other
                    // addresses.
                    string HomeAddress = mycontct.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(HomeAddress))
                    {
                        home.Street = HomeAddress;
                    }
                    string HomeCity = mycontct.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(HomeCity))
                    {
                        home.City = HomeCity;
                    }
                    string HomeCountry = mycontct.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(HomeCountry))
                    {
                        home.CountryOrRegion = HomeCountry;
                    }
                    // The country code is used only when Country is empty. For example, an empty
                    // Country with code "DE" gives CountryOrRegion "DE".
                    string HomeCountryCode = mycontct.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(HomeCountryCode) && string.IsNullOrEmpty(HomeCountry))
                    {
                        home.CountryOrRegion = HomeCountryCode;
                    }
                    string HomePostalCode = mycontct.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(HomePostalCode))
                    {
                        home.PostalCode = HomePostalCode;
                    }
                    string HomePostOfficeBox = mycontct.PhysicalAddresses.HomeAddress.PostOfficeBox;
                    string HomeState = mycontct.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(HomeState))
                    {
                        home.State = HomeState;
                    }
                    string HomeStreet = mycontct.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(HomeStreet))
                    {
                        home.Street = HomeStreet;
                    }
                    string WorkAddress = mycontct.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(WorkAddress))
                    {
                        work.Street = WorkAddress;
                    }
                    string WorkCity = mycontct.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(WorkCity))
                    {
                        work.City = WorkCity;
                    }
                    string WorkCountry = mycontct.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(WorkCountry))
                    {
                        work.CountryOrRegion = WorkCountry;
                    }
                    string WorkCountryCode = mycontct.PhysicalAddresses.WorkAddress.CountryCode;
                    string WorkPostalCode = mycontct.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(WorkPostalCode))
                    {
                        work.PostalCode = WorkPostalCode;
                    }
                    string WorkPostOfficeBox = mycontct.PhysicalAddresses.WorkAddress.PostOfficeBox;
                    string WorkState = mycontct.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(WorkState))
                    {
                        work.State = WorkState;
                    }
                    string WorkStreet = mycontct.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(WorkStreet))
                    {
                        work.Street = WorkStreet;
                    }
                    //// OtherAddress Details
                    string OtherAddress = mycontct.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(OtherAddress))
                    {
                        other.Street = OtherAddress;
                    }
                    string OtherCity = mycontct.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(OtherCity))
                    {
                        other.City = OtherCity;
                    }
                    string OtherCountry = mycontct.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(OtherCountry))
                    {
                        other.CountryOrRegion = OtherCountry;
                    }
                    string OtherCountryCode = mycontct.PhysicalAddresses.OtherAddress.CountryCode;
                    string OtherPostalCode = mycontct.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(OtherPostalCode))
                    {
                        other.PostalCode = OtherPostalCode;
                    }
                    string OtherPostOfficeBox = mycontct.PhysicalAddresses.OtherAddress.PostOfficeBox;
                    string OtherState = mycontct.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(OtherState))
                    {
                        other.State = OtherState;
                    }
                    string OtherStreet = mycontct.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(OtherStreet))
                    {
                        other.Street = OtherStreet;
                    }

                    // Each address entry is stored on the contact even when none of its fields was
                    // set.
                    contact.PhysicalAddresses[Microsoft.Exchange.WebServices.Data.PhysicalAddressKey.Home] = home;
                    contact.PhysicalAddresses[Microsoft.Exchange.WebServices.Data.PhysicalAddressKey.Business] = work;
                    contact.PhysicalAddresses[Microsoft.Exchange.WebServices.Data.PhysicalAddressKey.Other] = other;
                }
                catch { }

                try
                {
                    // An email slot is filled only if its display name or its address is
                    // non-empty. A source Email2 with neither leaves EmailAddress2 unset on the
                    // contact.
                    bool m1 = false;
                    string email_1 = mycontct.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email_1))
                    {
                        email1.Name = email_1;
                        m1 = true;
                    }
                    string email_1Address = mycontct.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email_1Address))
                    {
                        email1.Address = email_1Address;
                        m1 = true;
                    }
                    bool m2 = false;
                    string email_2 = mycontct.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email_2))
                    {
                        email2.Name = email_2;
                        m2 = true;
                    }
                    string email_2Address = mycontct.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email_2Address))
                    {
                        email2.Address = email_2Address;
                        m2 = true;
                    }
                    bool m3 = false;
                    string email_3 = mycontct.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email_3))
                    {
                        email3.Name = email_3;
                        m3 = true;
                    }
                    string email_3Address = mycontct.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email_3Address))
                    {
                        email3.Address = email_3Address;
                        m3 = true;
                    }
                    if (m1)
                    {
                        contact.EmailAddresses[Microsoft.Exchange.WebServices.Data.EmailAddressKey.EmailAddress1] = email1;
                    }
                    if (m2)
                    {
                        contact.EmailAddresses[Microsoft.Exchange.WebServices.Data.EmailAddressKey.EmailAddress2] = email2;
                    }
                    if (m3)
                    {
                        contact.EmailAddresses[Microsoft.Exchange.WebServices.Data.EmailAddressKey.EmailAddress3] = email3;
                    }
                }
                catch { }

                try
                {
                    // Each number is stored only when non-empty. The home and business fax numbers
                    // come from ElectronicAddresses but are stored in PhoneNumbers under the fax
                    // keys.
                    string AssistantTelephoneNumber = mycontct.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(AssistantTelephoneNumber))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.AssistantPhone] = AssistantTelephoneNumber;
                    }
                    string BusinessPhone2 = mycontct.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(BusinessPhone2))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.BusinessPhone2] = BusinessPhone2;
                    }
                    string BusinessPhone = mycontct.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(BusinessPhone))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.BusinessPhone] = BusinessPhone;
                    }
                    string CallBack = mycontct.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(CallBack))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.Callback] = CallBack;
                    }
                    string HomeFax = mycontct.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(HomeFax))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.HomeFax] = HomeFax;
                    }
                    string BusinessFax = mycontct.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(BusinessFax))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.BusinessFax] = BusinessFax;
                    }
                    string Car = mycontct.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(Car))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.CarPhone] = Car;
                    }
                    string Company = mycontct.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(Company))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.CompanyMainPhone] = Company;
                    }
                    string HomePhone2 = mycontct.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(HomePhone2))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.HomePhone2] = HomePhone2;
                    }
                    string HomePhone = mycontct.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(HomePhone))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.HomePhone] = HomePhone;
                    }
                    string Isdn = mycontct.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(Isdn))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.Isdn] = Isdn;
                    }
                    string Mobile = mycontct.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(Mobile))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.MobilePhone] = Mobile;
                    }
                    string Other = mycontct.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(Other))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.OtherTelephone] = Other;
                    }
                    string Pager = mycontct.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(Pager))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.Pager] = Pager;
                    }
                    string Primary = mycontct.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(Primary))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.PrimaryPhone] = Primary;
                    }
                    string Radio = mycontct.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(Radio))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.RadioPhone] = Radio;
                    }
                    string Telex = mycontct.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(Telex))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.Telex] = Telex;
                    }
                    string Tty = mycontct.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(Tty))
                    {
                        contact.PhoneNumbers[Microsoft.Exchange.WebServices.Data.PhoneNumberKey.TtyTddPhone] = Tty;
                    }
                    // Initials, nickname and body are set in the same try as the phone numbers, so
                    // an exception among the phones skips them too.
                    string Initials = mycontct.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(Initials))
                    {
                        contact.Initials = Initials;
                    }
                    string Nickname = mycontct.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(Nickname))
                    {
                        contact.NickName = Nickname;
                    }
                    string body = mycontct.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        contact.Body = body;
                    }
                }catch { }

                try
                {
                    // A failed save is shown, so the contact is not dropped without notice.
                    contact.Save(folder);
                }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Builds an EWS Appointment from a MapiCalendar by copying its body, attachments, start,
        /// subject, location and end, then saves it into the folder. Errors are shown in a message
        /// box.
        /// </summary>
        private void ImportAppointmentItems(Microsoft.Exchange.WebServices.Data.FolderId folder, Aspose.Email.Mapi.MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment appo = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
                try
                {
                    // If the cast or any assignment in this block throws, the error is shown and
                    // the appointment is not saved.
                    Aspose.Email.Mapi.MapiCalendar mycalendar = (Aspose.Email.Mapi.MapiCalendar)message.ToMapiMessageItem();
                    appo.Body = mycalendar.Body;
                    if (mycalendar.Attachments.Count > 0)
                    {
                        // Each attachment is added by file name and bytes. One that fails is
                        // skipped on its own and the rest are still added.
                        foreach (Aspose.Email.Mapi.MapiAttachment attachement in mycalendar.Attachments)
                        {
                            try
                            {
                                appo.Attachments.AddFileAttachment(attachement.FileName, attachement.BinaryData);
                            }
                            catch { }
                        }
                    }
                    // Start is assigned before End, and both take the calendar item's dates as
                    // they are.
                    appo.Start = mycalendar.StartDate;
                    appo.Subject = mycalendar.Subject;
                    appo.Location = mycalendar.Location;
                    appo.End = mycalendar.EndDate;
                }catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); return; }
                
                try
                {
                    // A failed save is shown in a message box and the appointment is lost; nothing
                    // is retried.
                    appo.Save(folder);
                }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }        
    }
}
