using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace GarnoTor.Tests
{
    public class ExportTests
    {
        static readonly string[] Modes = { "pst", "msg", "vcf", "ics", "eml", "mbox", "emlx", "html" };

        // File > Export: the dialog's choice of format and folder, then the export worker.
        static void Export(Form1 form, string mode, string destination)
        {
            Ui.WhenShown<ExportData>(dialog =>
            {
                Ui.Get<ComboBox>(dialog, "comboBoxFormat").SelectedIndex = Array.IndexOf(Modes, mode);
                Ui.Get<TextBox>(dialog, "textBoxDestination").Text = destination;
                Ui.Click(dialog, "buttonExport");
            });
            Ui.Call(form, "exportToolStripMenuItem_Click", null, EventArgs.Empty);
            Ui.WaitForWorkers(form);
        }

        static string[] Files(string dir, string pattern)
        {
            return Directory.Exists(dir) ? Directory.GetFiles(dir, pattern).Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];
        }

        [Fact]
        public void ExportWritesTheCheckedFoldersAndShowsTheCompletionPage()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                Ui.Node(form, "Inbox(3)", "Projects(1)").Checked = false;
                string dest = Ui.TempDir();
                Export(form, "eml", dest);
                string top = Path.Combine(dest, "sample", "TopofPersonalFolders");
                Assert.Equal(new[] { "Formatted note.eml", "Lunch on Friday .eml", "Quarterly report.eml" }, Files(Path.Combine(top, "Inbox"), "*"));
                Assert.False(Directory.Exists(Path.Combine(top, "Inbox", "Projects")));
                Assert.Contains("Saving Process has been completed", File.ReadAllText(Ui.Get<string>(form, "tempPath") + "body.html"));
                Assert.True(Ui.Get<TreeView>(form, "treeView1").Enabled);
            });
        }

        [Fact]
        public void ExportWithoutDestinationKeepsTheDialogOpen()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                bool stayed = false;
                Ui.WhenShown<ExportData>(dialog =>
                {
                    Ui.Click(dialog, "buttonExport");
                    Application.DoEvents();
                    stayed = dialog.Visible;
                    Ui.Click(dialog, "buttonCancel");
                });
                Ui.Call(form, "toolStripExport_Click", null, EventArgs.Empty);
                Assert.True(stayed);
                Assert.Contains("Please select a destination folder.", Ui.Messages);
                Assert.Null(Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bwsaving"));
            });
        }

        [Fact]
        public void DemoExportsOnlyTheFirstThirtyItemsOfAFolder()
        {
            Ui.Run(() =>
            {
                string store = Path.Combine(Ui.TempDir(), "many.pst");
                TestStores.WriteMailStore(store, "Inbox", 35);
                Form1 form = Ui.Start(store);
                string dest = Ui.TempDir();
                Export(form, "eml", dest);
                string[] files = Files(Path.Combine(dest, "many", "TopofPersonalFolders", "Inbox"), "*.eml");
                Assert.Equal(30, files.Length);
                Assert.Contains("Message 30.eml", files);
                Assert.DoesNotContain("Message 31.eml", files);
            });
        }

        [Fact]
        public void MailFormatsSkipContactsAppointmentsTasksAndNotes()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                foreach (string mode in new[] { "eml", "emlx", "html" })
                {
                    string dest = Ui.TempDir();
                    Export(form, mode, dest);
                    string top = Path.Combine(dest, "sample", "TopofPersonalFolders");
                    Assert.Equal(3, Files(Path.Combine(top, "Inbox"), "*." + mode).Length);
                    Assert.Single(Files(Path.Combine(top, "Inbox", "Projects"), "*." + mode));
                    foreach (string other in new[] { "Contacts", "Calendar", "Tasks", "Notes" })
                    {
                        Assert.Empty(Files(Path.Combine(top, other), "*"));
                    }
                }
                string emlx = Ui.TempDir();
                Export(form, "emlx", emlx);
                string first = Directory.GetFiles(Path.Combine(emlx, "sample", "TopofPersonalFolders", "Inbox"))[0];
                string[] lines = File.ReadAllText(first).Split('\n');
                Assert.True(int.Parse(lines[0].Trim()) > 0);
                Assert.Contains("<plist", File.ReadAllText(first));
            });
        }

        [Fact]
        public void MboxHasOneFileAFolderWithFromSeparatorsAndNoneForOtherItems()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                string dest = Ui.TempDir();
                Export(form, "mbox", dest);
                string top = Path.Combine(dest, "sample", "TopofPersonalFolders");
                Assert.Equal(new[] { "Inbox.mbox" }, Files(Path.Combine(top, "Inbox"), "*"));
                string mbox = File.ReadAllText(Path.Combine(top, "Inbox", "Inbox.mbox"));
                Assert.Equal(3, mbox.Split(new[] { "From - \r\n" }, StringSplitOptions.None).Length - 1);
                Assert.StartsWith("From - \r\n", mbox);
                Assert.Contains("Subject: Lunch on Friday?", mbox);
                Assert.Empty(Files(Path.Combine(top, "Contacts"), "*"));
            });
        }

        [Fact]
        public void VcfAndIcsWriteOnlyContactsAndAppointmentsAndMsgEveryItem()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                string vcf = Ui.TempDir(), ics = Ui.TempDir(), msg = Ui.TempDir();
                Export(form, "vcf", vcf);
                Export(form, "ics", ics);
                Export(form, "msg", msg);
                string[] vcards = Directory.GetFiles(vcf, "*", SearchOption.AllDirectories);
                Assert.Equal("Erin Example.vcf", Path.GetFileName(vcards.Single()));
                Assert.Contains("BEGIN:VCARD", File.ReadAllText(vcards[0]));
                string[] events = Directory.GetFiles(ics, "*", SearchOption.AllDirectories);
                Assert.Contains("BEGIN:VEVENT", File.ReadAllText(events.Single()));
                Assert.Equal(8, Directory.GetFiles(msg, "*.msg", SearchOption.AllDirectories).Length);
            });
        }

        // Two items with one subject, one without a subject and one with a subject too long for a
        // file name each get a file of their own; an mbox escapes a body line starting "From ".
        [Fact]
        public void EveryItemGetsItsOwnFileWhateverItsSubject()
        {
            Ui.Run(() =>
            {
                string store = Path.Combine(Ui.TempDir(), "subjects.pst");
                using (PersonalStorage pst = PersonalStorage.Create(store, FileFormatVersion.Unicode))
                {
                    FolderInfo inbox = pst.RootFolder.AddSubFolder("Inbox", "IPF.Note");
                    foreach (string subject in new[] { "Same", "Same", null, new string('x', 300) })
                    {
                        inbox.AddMessage(new MapiMessage { Subject = subject, SenderEmailAddress = "a@example.com", Body = "Hi\r\nFrom the desk of Bob\r\n" });
                    }
                }
                Form1 form = Ui.Start(store);
                foreach (string mode in new[] { "msg", "eml", "emlx", "html" })
                {
                    string dest = Ui.TempDir();
                    Export(form, mode, dest);
                    Assert.Equal(4, Files(Path.Combine(dest, "subjects", "TopofPersonalFolders", "Inbox"), "*." + mode).Length);
                }
                string mboxDest = Ui.TempDir();
                Export(form, "mbox", mboxDest);
                string mbox = File.ReadAllText(Path.Combine(mboxDest, "subjects", "TopofPersonalFolders", "Inbox", "Inbox.mbox"));
                Assert.Equal(4, mbox.Split(new[] { ">From the desk" }, StringSplitOptions.None).Length - 1);
                Assert.Empty(Ui.Messages);
            });
        }

        // The store's folders have no container class, and Inbox is gone from the file when the
        // export runs.
        [Fact]
        public void PstExportKeepsEachFolderTypeAndReportsAFolderItCannotRead()
        {
            Ui.Run(() =>
            {
                string store = Path.Combine(Ui.TempDir(), "plain.pst");
                using (PersonalStorage pst = PersonalStorage.Create(store, FileFormatVersion.Unicode))
                {
                    pst.RootFolder.AddSubFolder("Contacts", "");
                    pst.RootFolder.AddSubFolder("Inbox", "").AddMessage(new MapiMessage { Subject = "Kept" });
                }
                Form1 form = Ui.Start(store);
                using (PersonalStorage pst = PersonalStorage.Create(store, FileFormatVersion.Unicode))
                {
                    pst.RootFolder.AddSubFolder("Contacts", "");
                }
                string dest = Ui.TempDir();
                Export(form, "pst", dest);
                Assert.NotEmpty(Ui.Messages);
                using (PersonalStorage pst = PersonalStorage.FromFile(Path.Combine(dest, "plain.pst")))
                {
                    FolderInfo top = pst.RootFolder.GetSubFolders().First(f => f.DisplayName == "Top of Personal Folders");
                    Assert.Equal("IPF.Contact", top.GetSubFolders().Single().ContainerClass);
                }

                string damaged = Path.Combine(dest, "damaged.pst");
                File.WriteAllText(damaged, "not a store");
                Ui.Call(form, "CreatePST", damaged, "");
                Ui.Call(form, "ReleaseStore");
                Assert.Equal("not a store", File.ReadAllText(damaged));
            });
        }

        [Fact]
        public void PstExportOpensAgainWithTheSameFoldersAndItems()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                string dest = Ui.TempDir();
                Export(form, "pst", dest);
                string pst = Directory.GetFiles(dest, "*.pst").Single();
                Assert.Equal("sample.pst", Path.GetFileName(pst));

                Form1 again = Ui.Start(pst);
                TreeNode top = Ui.Node(again, "Top of Personal Folders");
                Assert.Equal(new[] { "Inbox(3)", "Contacts(1)", "Calendar(1)", "Tasks(1)", "Notes(1)" }, top.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Projects(1)", top.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
                using (PersonalStorage store = PersonalStorage.FromFile(pst))
                {
                    FolderInfo contacts = store.RootFolder.GetSubFolders().Cast<FolderInfo>().First(f => f.DisplayName == "Top of Personal Folders").GetSubFolders().Cast<FolderInfo>().First(f => f.DisplayName == "Contacts");
                    Assert.Equal("IPF.Contact", contacts.ContainerClass);
                    Assert.Equal("Erin Example", store.ExtractMessage(contacts.GetContents()[0]).Subject);
                }
            });
        }
    }
}
