/*
 * Exports the folders ticked in a tree view from one or more mail storage files, opened with
 * Aspose's PersonalStorage, into the format held in export_mode: a new PST, one file per item
 * (MSG, VCF, ICS, EML, EMLX, HTML), or one MBOX file per folder. The work runs as a
 * BackgroundWorker handler, and every change to the tree view, the alert object or the browser
 * goes through treeView1.Invoke when called off the UI thread. Form fields carry the state between
 * steps: each source entry sets OSTFilePath, FolderList and DestinationStoreName, and
 * personalStorage1 holds the open store. The abortProcess flag and the SoftwareAs trial cap end
 * the message loops early. When the run ends, a completion page is written to tempPath and shown
 * in webBrowser1, and the tree is enabled again.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GarnoTor
{

    public partial class Form1 : Form
    {
        /// <summary>
        /// DoWork handler that runs the whole export on the worker thread. It first locks the tree
        /// and sets the trial notice, then loops over every source file and every checked folder,
        /// and last shows the completion page. Errors are caught at three depths (source loop,
        /// folder, message). Each catch shows a dialog and lets the next outer loop go on, so one
        /// bad message does not stop its folder and one bad folder does not stop the source. The
        /// completion region runs after every path through the try, including an abort or a failed
        /// source file.
        /// </summary>
        private void bw_DoWorkOSTANDPSTSaveMailbox(object sender, DoWorkEventArgs e)
        {
            // The sending worker goes into the shared processingworker field, where other members
            // of the form can reach it while this export runs.
            processingworker = sender as BackgroundWorker;
            // Only the worker thread sleeps here, so the form stays responsive during the
            // half-second pause before the first UI update.
            Thread.Sleep(500);
            // Each UI step uses the same pattern. On the worker thread InvokeRequired is true, and
            // the delegate runs on the UI thread through Invoke. If the method is called on the UI
            // thread, the same statements run directly in the else branch. Invoke is synchronous,
            // so the worker waits until the UI thread has run the delegate.
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke(new MethodInvoker(delegate
                {
                    // The notice is set only when SoftwareAs is exactly "Demo". The 30-message cap
                    // further down applies to every value other than "Full", so a third value caps
                    // the export but clears this notice.
                    if (SoftwareAs == "Demo")
                    {
                        alert.trailMessage1 = "This is trial version of software, trail version export the only 30 emails from each folders";
                    }
                    else
                        alert.trailMessage1 = "";
                    // While the tree is disabled the user cannot tick or untick nodes, and the
                    // export loops read item.TreeNode.Checked from the worker thread during the
                    // run. It is enabled again at the end of the completion region.
                    treeView1.Enabled = false;
                }));
            }
            else
            {
                if (SoftwareAs == "Demo")
                {
                    alert.trailMessage1 = "This is trial version of software, trail version export the only 30 emails from each folders";
                }
                else
                    alert.trailMessage1 = "";
                treeView1.Enabled = false;
            }
            // This try covers every source file. An exception that escapes the inner catches, such
            // as a storage file that cannot be opened, skips all remaining sources and falls
            // through to the completion page.
            try
            {
                // Each entry names one storage file (FilePath), its folder list and a store name.
                // DestinationStoreName becomes the PST name in pst mode and the top output
                // subfolder under destinationPath in every other mode.
                foreach (sourceFileList sflist in sourceFileListData)
                {
                    OSTFilePath = sflist.FilePath;
                    FolderList = sflist.FolderList;
                    DestinationStoreName = sflist.FileName;
                    // A source whose FolderList is null is skipped without opening its file.
                    if (FolderList != null)
                    {
                        // The store is opened once per source and disposed when this using block
                        // ends. It is also kept in personalStorage1, and every branch below reads
                        // messages through that field, so the field points to a disposed store
                        // after the block.
                        using (PersonalStorage personalStorage = personalStorage1 = PersonalStorage.FromFile(OSTFilePath))
                        {
                            // Only the export_mode values tested below do anything. Any other
                            // value opens and closes the store and writes no output.
                            if (export_mode == "pst")
                            {
                                // The target PST is prepared once per source, before any folder is
                                // added. ReleaseStore after the folder loop ends that work, so a
                                // new export branch must keep this create/add/release order.
                                CreatePST(getPSTPath(destinationPath), DestinationStoreName);
                                foreach (var item in FolderList)
                                {
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(new MethodInvoker(delegate
                                        {
                                            alert.prStatus = "Loading Message";
                                        }));
                                    }
                                    else
                                        alert.prStatus = "Loading Message";
                                    // In this branch the abort flag is also checked once per
                                    // folder, so an abort stops the remaining folders here. The
                                    // other branches check it only inside the message loop.
                                    if (abortProcess)
                                        break;
                                    // Each FolderList item pairs a tree node with its folder info,
                                    // and only folders whose node is ticked are exported.
                                    if (item.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            // The folder is looked up again by its EntryId in the
                                            // store just opened, not taken from item.folderInfo,
                                            // so its path, container class and contents come from
                                            // this open store.
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            // The folder is first added to the target by its full
                                            // path and container class, then initFolder is called
                                            // with the same path. currentFolder.AddMessage in the
                                            // loop below depends on initFolder having run first.
                                            AddFolderOSTPST(currentFolderInfo.RetrieveFullPath(), currentFolderInfo.ContainerClass);
                                            initFolder(currentFolderInfo.RetrieveFullPath());
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.prStatus = "Loading Message";
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Loading Message";
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                // GetContents returns one MessageInfo per item in
                                                // the folder. The full message is loaded later, one
                                                // at a time, with ExtractMessage.
                                                MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        // The maximum is one more than the item count, so
                                                        // the bar never reaches its end from Index alone.
                                                        // For example, 12 items give a maximum of 13, and
                                                        // Index stops at 12. The same Count + 1 rule is used
                                                        // in every branch.
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                // An empty folder is still created in the target,
                                                // but no progress value or per-message status is set
                                                // for it.
                                                if (currentFolderMessageInfoCollection.Count > 0)
                                                {
                                                    // Index is 1-based and counts every item tried,
                                                    // including ones that fail or that a filter skips.
                                                    // counter is the total shown in the "Saving Message
                                                    // n/total" status.
                                                    int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                    foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                    {
                                                        // Checked before each message, so an abort set from
                                                        // elsewhere ends this folder's loop at the next
                                                        // item.
                                                        if (abortProcess)
                                                            break;
                                                        Index++;
                                                        // Index is raised before the test, so items 1 to 30
                                                        // are processed and the loop breaks on the 31st. For
                                                        // a folder of 50 items in a non-Full edition, 30 are
                                                        // exported, and the progress bar stops at 30 of 51.
                                                        if (SoftwareAs != "Full" && Index > 30)
                                                            break;
                                                        try
                                                        {
                                                            // The full MAPI message is read from the source
                                                            // store by its MessageInfo.
                                                            MapiMessage extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                            // Adds the message to the folder that initFolder set
                                                            // up for this folder path.
                                                            currentFolder.AddMessage(extractedMapiMessage);
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                // Index and extractedMapiMessage are read inside the
                                                                // delegate. Because Invoke waits for it, they still
                                                                // hold this message's values.
                                                                treeView1.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    // A message with a null Subject updates the progress
                                                                    // bar but leaves the previous status text on screen.
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = Index;
                                                                if (extractedMapiMessage.Subject != null)
                                                                    alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // MessageBox.Show is modal and blocks the calling
                                                            // thread. Each failed message pauses the export
                                                            // until the dialog is closed, and then the loop
                                                            // moves on to the next message.
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Catches failures in GetContents or in the status
                                                // updates for this folder. The folder's remaining
                                                // messages are skipped, and the next checked folder
                                                // goes on.
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Catches failures in looking up or adding the folder,
                                            // for example GetFolderById with an EntryId the store
                                            // does not hold. Only this folder is skipped.
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                                // Runs after the folder loop ends, whether it finished or broke on
                                // abort, so the target is released in both cases.
                                if (export_mode == "pst")
                                    ReleaseStore();
                            }
                            else if (export_mode == "msg" || export_mode == "vcf" || export_mode == "ics")
                            {
                                // MSG, VCF and ICS share one loop and differ only in how each item
                                // is saved. This loop has no abort check at folder level: after an
                                // abort, each remaining checked folder still gets its directory
                                // created and its contents listed before the message loop breaks
                                // on its first item.
                                foreach (var item in FolderList)
                                {
                                    if (item.TreeNode.Checked)
                                    {
                                        string FolderPath = "";
                                        try
                                        {
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            // The output path is destinationPath, then the store
                                            // name, then the folder's full path after
                                            // GetValidFileName. For example, destinationPath
                                            // "D:\Out", store "Mail" and a folder path of "Inbox"
                                            // give "D:\Out\Mail\" followed by GetValidFileName's
                                            // result for "Inbox".
                                            FolderPath = destinationPath + @"\" + DestinationStoreName + @"\" + GetValidFileName(currentFolderInfo.RetrieveFullPath());
                                            // Directory.CreateDirectory creates any missing parent
                                            // directories and does nothing if the directory
                                            // already exists, so exporting to a folder used before
                                            // does not fail here.
                                            Directory.CreateDirectory(FolderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                if (currentFolderMessageInfoCollection.Count > 0)
                                                {
                                                    // The name set is created inside the folder loop, so
                                                    // names are kept unique only within one output
                                                    // directory.
                                                    int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                    // Items whose file names would match get " (n)" added, so none overwrites another.
                                                    System.Collections.Generic.HashSet<string> fileNames = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                                    foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                    {
                                                        if (abortProcess)
                                                            break;
                                                        Index++;
                                                        if (SoftwareAs != "Full" && Index > 30)
                                                            break;
                                                        try
                                                        {
                                                            var extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                            // Characters that file names forbid become spaces.
                                                            // Example: "Re: Q3/Q4?" becomes "Re  Q3 Q4 ". A null
                                                            // Subject gives an empty name.
                                                            string emailSubject1 = GetSubjectFileName(extractedMapiMessage.Subject);
                                                            // Add returns false if the name is already in the
                                                            // set, and then the item's Index is appended.
                                                            // Example: two items titled "Hello", the second at
                                                            // Index 5, become "Hello" and "Hello (5)". If "Hello
                                                            // (5)" is also taken, the loop appends again to give
                                                            // "Hello (5) (5)". Subjects that are null or empty
                                                            // become "", then " (n)". The 100-character cap
                                                            // applies before the suffix, so a suffixed name can
                                                            // be longer.
                                                            while (!fileNames.Add(emailSubject1))
                                                                emailSubject1 += " (" + Index.ToString() + ")";
                                                            // VCF and ICS saves are inside empty catch blocks.
                                                            // An item that cannot be converted or written
                                                            // produces no file and no dialog, but its name stays
                                                            // in fileNames and the progress still advances.
                                                            if (export_mode == "vcf")
                                                            {
                                                                try
                                                                {
                                                                    // ToMapiMessageItem returns a typed item for the
                                                                    // message's class. The cast fails for any item in
                                                                    // the folder that is not a contact, and the empty
                                                                    // catch silently skips it.
                                                                    MapiContact contact = (MapiContact)extractedMapiMessage.ToMapiMessageItem();
                                                                    contact.Save(FolderPath + @"\" + emailSubject1 + ".vcf", ContactSaveFormat.VCard);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                            else if (export_mode == "ics")
                                                            {
                                                                try
                                                                {
                                                                    // As with contacts, only items that convert to
                                                                    // MapiCalendar are written as ICS. Any other item in
                                                                    // the folder is skipped silently.
                                                                    MapiCalendar calendar = (MapiCalendar)extractedMapiMessage.ToMapiMessageItem();
                                                                    calendar.Save(FolderPath + @"\" + emailSubject1 + ".ics", AppointmentSaveFormat.Ics);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    // Save with only a path writes the MAPI message in
                                                                    // MSG format. Unlike VCF and ICS, a failure here
                                                                    // shows a dialog.
                                                                    extractedMapiMessage.Save(FolderPath + @"\" + emailSubject1 + ".msg");
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    MessageBox.Show(ex.Message);
                                                                }
                                                            }
                                                            // The progress and status are updated for every item
                                                            // reached in the loop, whether or not a file was
                                                            // written for it.
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = Index;
                                                                if (extractedMapiMessage.Subject != null)
                                                                    alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "eml")
                            {
                                // EML export has the same folder-path, name-set and trial-cap
                                // handling as the MSG branch, and adds a message-class filter.
                                foreach (var item in FolderList)
                                {
                                    if (item.TreeNode.Checked)
                                    {
                                        string FolderPath = "";
                                        try
                                        {
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            FolderPath = destinationPath + @"\" + DestinationStoreName + @"\" + GetValidFileName(currentFolderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(FolderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                if (currentFolderMessageInfoCollection.Count > 0)
                                                {
                                                    int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                    // Items whose file names would match get " (n)" added, so none overwrites another.
                                                    System.Collections.Generic.HashSet<string> fileNames = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                                    foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                    {
                                                        if (abortProcess)
                                                            break;
                                                        Index++;
                                                        if (SoftwareAs != "Full" && Index > 30)
                                                            break;
                                                        try
                                                        {
                                                            var extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                            // An item is saved only if its lowercased
                                                            // MessageClass contains none of the five words.
                                                            // "IPM.Note" is saved, "IPM.Contact" and
                                                            // "IPM.Appointment" are skipped, and
                                                            // "IPM.Schedule.Meeting.Request" is saved because it
                                                            // contains none of them. A null MessageClass throws
                                                            // on ToLower, and the per-message catch shows a
                                                            // dialog.
                                                            if (!extractedMapiMessage.MessageClass.ToLower().Contains("contact") && !extractedMapiMessage.MessageClass.ToLower().Contains("task") && !extractedMapiMessage.MessageClass.ToLower().Contains("stickynote") && !extractedMapiMessage.MessageClass.ToLower().Contains("appointment") && !extractedMapiMessage.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                string emailSubject1 = GetSubjectFileName(extractedMapiMessage.Subject);
                                                                while (!fileNames.Add(emailSubject1))
                                                                    emailSubject1 += " (" + Index.ToString() + ")";
                                                                // SaveOptions.DefaultEml writes the message as MIME
                                                                // (.eml) text.
                                                                extractedMapiMessage.Save(FolderPath + @"\" + emailSubject1 + ".eml", SaveOptions.DefaultEml);
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = Index;
                                                                if (extractedMapiMessage.Subject != null)
                                                                    alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "mbox")
                            {
                                // One writer variable is used for all folders in this source. A
                                // new writer is created for each folder that passes the
                                // container-class check and closed after that folder's messages.
                                StreamWriter sw = null;
                                foreach (var item in FolderList)
                                {
                                    if (item.TreeNode.Checked)
                                    {
                                        string FolderPath = "";
                                        try
                                        {
                                            // Unlike the other branches, this one creates the
                                            // directory before the folder-class check, so a
                                            // skipped contact or calendar folder still leaves an
                                            // empty directory.
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            // Every "/" in the folder's path becomes a space; destinationPath
                                            // keeps its own.
                                            FolderPath = destinationPath + @"\" + DestinationStoreName + @"\" + GetValidFileName(currentFolderInfo.RetrieveFullPath()).Replace("/", " ");
                                            Directory.CreateDirectory(FolderPath);
                                            // The container-class test skips whole folders whose
                                            // class contains contact, task, stickynote,
                                            // appointment or activity, so no MBOX file is created
                                            // for them. A null ContainerClass throws here and is
                                            // caught per folder.
                                            if (!currentFolderInfo.ContainerClass.ToLower().Contains("contact") && !currentFolderInfo.ContainerClass.ToLower().Contains("task") && !currentFolderInfo.ContainerClass.ToLower().Contains("stickynote") && !currentFolderInfo.ContainerClass.ToLower().Contains("appointment") && !currentFolderInfo.ContainerClass.ToLower().Contains("activity"))
                                            {
                                                // The MBOX file is named after the folder's display
                                                // name, not its full path. Only these four
                                                // characters are replaced, for example "Q1/Q2"
                                                // becomes "Q1 Q2".
                                                var mboxName = currentFolderInfo.DisplayName.Replace(":", " ").Replace("\\", " ").Replace("?", " ").Replace("/", " ");
                                                // StreamWriter(path) replaces any existing file, so
                                                // a new run writes a fresh MBOX for this folder,
                                                // with the writer's default UTF-8 encoding.
                                                sw = new StreamWriter(FolderPath + @"\" + mboxName + ".mbox");
                                                try
                                                {
                                                    if (treeView1.InvokeRequired)
                                                    {
                                                        treeView1.Invoke(new MethodInvoker(delegate
                                                        {
                                                            alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                        }));
                                                    }
                                                    else
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                    if (treeView1.InvokeRequired)
                                                    {
                                                        treeView1.Invoke(new MethodInvoker(delegate
                                                        {
                                                            alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                            alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }
                                                    if (currentFolderMessageInfoCollection.Count > 0)
                                                    {
                                                        int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                        foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                        {
                                                            if (abortProcess)
                                                                break;
                                                            Index++;
                                                            if (SoftwareAs != "Full" && Index > 30)
                                                                break;
                                                            try
                                                            {
                                                                var extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                                if (!extractedMapiMessage.MessageClass.ToLower().Contains("contact") && !extractedMapiMessage.MessageClass.ToLower().Contains("task") && !extractedMapiMessage.MessageClass.ToLower().Contains("stickynote") && !extractedMapiMessage.MessageClass.ToLower().Contains("appointment") && !extractedMapiMessage.MessageClass.ToLower().Contains("activity"))
                                                                {
                                                                    // This branch has no name set. Each temporary EML is
                                                                    // read and deleted before the next message is saved,
                                                                    // so two messages with the same subject never exist
                                                                    // on disk at the same time.
                                                                    string emailSubject1 = GetSubjectFileName(extractedMapiMessage.Subject);
                                                                    // The EML file is written only as a temporary step
                                                                    // in the same output directory. Its text becomes the
                                                                    // body of one MBOX entry.
                                                                    string emlPath = FolderPath + @"\" + emailSubject1 + ".eml";
                                                                    extractedMapiMessage.Save(emlPath, SaveOptions.DefaultEml);
                                                                    try
                                                                    {
                                                                        // The append runs only if Save produced the file. If
                                                                        // Save threw, the per-message catch has already
                                                                        // shown a dialog and this point is not reached.
                                                                        if (File.Exists(emlPath))
                                                                        {
                                                                            // Every entry starts with a "From " line, which MBOX
                                                                            // readers use as the boundary between messages.
                                                                            string line = "From - ";
                                                                            // The whole EML is read into memory as one string
                                                                            // before it is escaped and appended.
                                                                            StreamReader sr = new StreamReader(emlPath);
                                                                            string value = sr.ReadToEnd();
                                                                            sr.Close();
                                                                            // A line of the message that begins with "From "
                                                                            // (after any ">") gets one more ">", so readers do
                                                                            // not split the message there.
                                                                            value = System.Text.RegularExpressions.Regex.Replace(value, "^(>*From )", ">$1", System.Text.RegularExpressions.RegexOptions.Multiline);
                                                                            // Each entry is laid out as the separator line,
                                                                            // CRLF, the escaped EML text, then one more CRLF, so
                                                                            // the next entry's "From - " starts on its own line.
                                                                            sw.Write(line);
                                                                            sw.Write("\r\n");
                                                                            sw.Write(value);
                                                                            sw.Write("\r\n");
                                                                            // The temporary EML is deleted only after its text
                                                                            // is written to the MBOX, so only the MBOX is left
                                                                            // in the directory.
                                                                            File.Delete(emlPath);
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // A failure while reading, writing or deleting shows
                                                                        // a dialog. The temporary EML may then stay in the
                                                                        // directory, and the progress update below still
                                                                        // runs.
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                                if (treeView1.InvokeRequired)
                                                                {
                                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                                    {
                                                                        alert.ProgressValue = Index;
                                                                        if (extractedMapiMessage.Subject != null)
                                                                            alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                    }));
                                                                }
                                                                else
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                MessageBox.Show(ex.Message);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Catches failures in listing the folder. The writer
                                                    // is still closed on the next line, so whatever
                                                    // entries were written are flushed to the file.
                                                    MessageBox.Show(ex.Message);
                                                }
                                                // Closing flushes the buffered entries to disk. If
                                                // this line is not reached, for example after an
                                                // error from an earlier step in this folder, the
                                                // file may stay incomplete.
                                                sw.Close();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "emlx")
                            {
                                // EMLX export follows the EML branch, with the same class filter
                                // and name set, and only a different extension and save type.
                                foreach (var item in FolderList)
                                {
                                    if (item.TreeNode.Checked)
                                    {
                                        string FolderPath = "";
                                        try
                                        {
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            FolderPath = destinationPath + @"\" + DestinationStoreName + @"\" + GetValidFileName(currentFolderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(FolderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                if (currentFolderMessageInfoCollection.Count > 0)
                                                {
                                                    int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                    // Items whose file names would match get " (n)" added, so none overwrites another.
                                                    System.Collections.Generic.HashSet<string> fileNames = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                                    foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                    {
                                                        if (abortProcess)
                                                            break;
                                                        Index++;
                                                        if (SoftwareAs != "Full" && Index > 30)
                                                            break;
                                                        try
                                                        {
                                                            var extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                            if (!extractedMapiMessage.MessageClass.ToLower().Contains("contact") && !extractedMapiMessage.MessageClass.ToLower().Contains("task") && !extractedMapiMessage.MessageClass.ToLower().Contains("stickynote") && !extractedMapiMessage.MessageClass.ToLower().Contains("appointment") && !extractedMapiMessage.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                string emailSubject1 = GetSubjectFileName(extractedMapiMessage.Subject);
                                                                while (!fileNames.Add(emailSubject1))
                                                                    emailSubject1 += " (" + Index.ToString() + ")";
                                                                // CreateSaveOptions with
                                                                // MailMessageSaveType.EmlxFormat writes the message
                                                                // in EMLX form. The extension written is fixed as
                                                                // ".emlx" no matter what Save produces.
                                                                extractedMapiMessage.Save(FolderPath + @"\" + emailSubject1 + ".emlx", SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                if (extractedMapiMessage.Subject != null)
                                                                    alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "html")
                            {
                                // HTML export follows the EML branch: one file per message, with
                                // the same class filter, name set and trial cap.
                                foreach (var item in FolderList)
                                {
                                    if (item.TreeNode.Checked)
                                    {
                                        string FolderPath = "";
                                        try
                                        {
                                            var currentFolderInfo = personalStorage1.GetFolderById(item.folderInfo.EntryId);
                                            FolderPath = destinationPath + @"\" + DestinationStoreName + @"\" + GetValidFileName(currentFolderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(FolderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                MessageInfoCollection currentFolderMessageInfoCollection = currentFolderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke(new MethodInvoker(delegate
                                                    {
                                                        alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = currentFolderMessageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + currentFolderInfo.RetrieveFullPath() + " )";
                                                }
                                                if (currentFolderMessageInfoCollection.Count > 0)
                                                {
                                                    int Index = 0, counter = currentFolderMessageInfoCollection.Count;
                                                    // Items whose file names would match get " (n)" added, so none overwrites another.
                                                    System.Collections.Generic.HashSet<string> fileNames = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                                    foreach (MessageInfo mInfo in currentFolderMessageInfoCollection)
                                                    {
                                                        if (abortProcess)
                                                            break;
                                                        Index++;
                                                        if (SoftwareAs != "Full" && Index > 30)
                                                            break;
                                                        try
                                                        {
                                                            var extractedMapiMessage = personalStorage1.ExtractMessage(mInfo);
                                                            if (!extractedMapiMessage.MessageClass.ToLower().Contains("contact") && !extractedMapiMessage.MessageClass.ToLower().Contains("task") && !extractedMapiMessage.MessageClass.ToLower().Contains("stickynote") && !extractedMapiMessage.MessageClass.ToLower().Contains("appointment") && !extractedMapiMessage.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                string emailSubject1 = GetSubjectFileName(extractedMapiMessage.Subject);
                                                                while (!fileNames.Add(emailSubject1))
                                                                    emailSubject1 += " (" + Index.ToString() + ")";
                                                                // SaveOptions.DefaultHtml writes the message as a
                                                                // single HTML file.
                                                                extractedMapiMessage.Save(FolderPath + @"\" + emailSubject1 + ".html", SaveOptions.DefaultHtml);
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    alert.ProgressValue = Index;
                                                                    if (extractedMapiMessage.Subject != null)
                                                                        alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = Index;
                                                                if (extractedMapiMessage.Subject != null)
                                                                    alert.prStatus = "Saving Message " + Index.ToString() + "/" + counter.ToString() + ": ( " + extractedMapiMessage.Subject + " )";
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            MessageBox.Show(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when a source file fails outside the folder-level catches. The remaining
                // sources are skipped, and the code goes on to the completion page.
                MessageBox.Show(ex.Message);
            }
            #region Mailbox Process Completed
            // tempPath is joined to "body.html" with no separator added, so tempPath must end in a
            // backslash, or the page is written next to the temp folder with a merged name.
            string tempbodysavepath = tempPath + @"body.html";
            if (File.Exists(tempbodysavepath))
            {
                // Any earlier page is removed first. The writer below would replace it anyway
                // because its append argument is false.
                File.Delete(tempbodysavepath);
            }
            // The page is written as UTF-8, and the browser loads it from this file, not from a
            // string.
            using (StreamWriter sw = new StreamWriter(tempbodysavepath, false, Encoding.UTF8))
            {
                sw.Write("<h1><center>Saving Process has been completed</center></h1>");
                sw.Close();
            }
            // Runs after every source has been handled, after an abort, and after the outer catch,
            // so the tree is always enabled again.
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke(new MethodInvoker(delegate
                {
                    if (tempbodysavepath != "")
                    {
                        if (File.Exists(tempbodysavepath))
                        {
                            // new Uri(path) needs an absolute path. With a relative tempPath it
                            // throws UriFormatException, which escapes this handler, and the tree
                            // would stay disabled.
                            webBrowser1.Url = new Uri(tempbodysavepath);
                        }
                    }
                    // Enabled again only after the completion page is set, so the user cannot
                    // start a new selection while the page is loading.
                    treeView1.Enabled = true;
                }));
            }
            else
            {
                if (tempbodysavepath != "")
                {
                    if (File.Exists(tempbodysavepath))
                    {
                        webBrowser1.Url = new Uri(tempbodysavepath);
                    }
                }
                treeView1.Enabled = true;
            }
            #endregion
        }

        /// <summary>
        /// A subject as a file name: null becomes empty, characters that file names forbid become
        /// spaces, and the name is cut to 100 characters.
        /// </summary>
        private string GetSubjectFileName(string subject)
        {
            // The four explicit replacements are applied first, then every character the platform
            // forbids in file names also becomes a space. Spaces are never trimmed, so a name can
            // end in one or be all spaces.
            string name = (subject ?? "").Replace(":", " ").Replace("\\", " ").Replace("?", " ").Replace("/", " ");
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // Each forbidden character is replaced by a space, not removed, so the name keeps
                // its length before the cut. For example, a tab in a subject becomes a space.
                name = name.Replace(c, ' ');
            }
            // A 130-character subject keeps its first 100 characters, and an 80-character one is
            // returned whole. Callers may add " (n)" after this cut.
            return name.Length > 100 ? name.Substring(0, 100) : name;
        }
    }
}
