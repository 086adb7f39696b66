using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace GarnoTor.Tests
{
    public class OpenAndViewTests
    {
        [Fact]
        public void StartShowsMainWindowDemoTitleThenOpenDialog()
        {
            Ui.Run(() =>
            {
                bool dialogSeen = false;
                Ui.WhenShown<BrowseLoadDialog>(dialog => { dialogSeen = true; Ui.OpenFiles(dialog); });
                Form1 form = new Form1();
                form.Show();
                Ui.Pump(() => dialogSeen && form.Text.Contains("Demo Version v"));
                Assert.StartsWith("Fabrikam PST Recovery Tool", form.Text);
                Assert.True(Ui.Get<ToolStripButton>(form, "toolStripButton4").Visible);
                Assert.True(Ui.Get<ToolStripButton>(form, "toolStripBuyNow").Visible);
                Assert.Equal("Demo", Ui.Get<string>(form, "SoftwareAs"));
                Assert.Empty(Ui.Get<TreeView>(form, "treeView1").Nodes);
                Assert.Equal(System.Net.SecurityProtocolType.Tls12, System.Net.ServicePointManager.SecurityProtocol);
            });
        }

        [Fact]
        public void OpenScansFoldersWithCountsCheckedAndExpanded()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                TreeNode file = Ui.Get<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Single();
                Assert.Equal(Ui.SamplePst, file.Text);
                Assert.True(file.Checked);
                Assert.True(file.IsExpanded);
                Assert.Equal(new[] { "Inbox(3)", "Contacts(1)", "Calendar(1)", "Tasks(1)", "Notes(1)" }, file.Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode projects = Ui.Node(form, "Inbox(3)", "Projects(1)");
                Assert.True(projects.Checked);
                Assert.Equal(6, Ui.Get<System.Collections.Generic.List<sourceFileList>>(form, "sourceFileListData")[0].FolderList.Count);
            });
        }

        [Fact]
        public void OpenErrorsLeaveTheFormUsable()
        {
            Ui.Run(() =>
            {
                string notAStore = Path.Combine(Ui.TempDir(), "broken.pst");
                File.WriteAllText(notAStore, "this is not a personal storage");
                Form1 form = Ui.Start(notAStore, Ui.SamplePst);
                TreeNodeCollection nodes = Ui.Get<TreeView>(form, "treeView1").Nodes;
                Assert.Equal(2, nodes.Count);
                Assert.Empty(nodes[0].Nodes);
                Assert.Equal(5, nodes[1].Nodes.Count);

                bool stayed = false;
                Ui.WhenShown<BrowseLoadDialog>(dialog =>
                {
                    Ui.Get<ListBox>(dialog, "listBoxFiles").Items.Clear();
                    Ui.Click(dialog, "buttonOK");
                    Application.DoEvents();
                    stayed = dialog.Visible;
                    Ui.Click(dialog, "buttonCancel");
                });
                Ui.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(stayed);
                Assert.Contains("Please add at least one PST or OST file.", Ui.Messages);
                Assert.Equal(2, nodes.Count);
            });
        }

        [Fact]
        public void SelectingAFolderListsItsItemsAndTheSecondTimeUsesTheCache()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                FastObjectListView list = Ui.Get<FastObjectListView>(form, "fastObjectListView1");
                TreeView tree = Ui.Get<TreeView>(form, "treeView1");
                TreeNode inbox = Ui.Node(form, "Inbox(3)");
                tree.SelectedNode = inbox;
                Ui.WaitForWorkers(form);
                Assert.Equal(new[] { "Quarterly report", "Lunch on Friday?", "Formatted note" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text));
                Assert.Equal("Alice Example<alice@example.com>", list.Items[0].SubItems[2].Text);
                Assert.Equal("Attachment", list.Items[0].ImageKey);
                Assert.Equal("Read", list.Items[1].ImageKey);

                tree.SelectedNode = Ui.Node(form, "Contacts(1)");
                Ui.WaitForWorkers(form);
                Assert.Equal("con", list.Items[0].ImageKey);

                File.Move(Ui.SamplePst, Ui.SamplePst + ".moved");
                try
                {
                    tree.SelectedNode = inbox;
                    Assert.Null(Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bwscanning").IsBusy ? "busy" : null);
                    Assert.Equal(3, list.Items.Count);
                }
                finally
                {
                    File.Move(Ui.SamplePst + ".moved", Ui.SamplePst);
                }
            });
        }

        [Fact]
        public void SelectingAnotherFolderWhileOneLoadsListsEachOnce()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                TreeView tree = Ui.Get<TreeView>(form, "treeView1");
                tree.SelectedNode = Ui.Node(form, "Inbox(3)");
                tree.SelectedNode = Ui.Node(form, "Contacts(1)");
                Ui.WaitForWorkers(form);
                Assert.Single(Ui.Get<FastObjectListView>(form, "fastObjectListView1").Items);
                var folders = Ui.Get<System.Collections.Generic.List<sourceFileList>>(form, "sourceFileListData")[0].FolderList;
                Assert.Equal(3, folders.First(f => f.TreeNode.Text == "Inbox(3)").MessageHeaderList.Count);
            });
        }

        [Fact]
        public void SelectingAnItemFillsThePreview()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                FastObjectListView list = Ui.Get<FastObjectListView>(form, "fastObjectListView1");
                Ui.Get<TreeView>(form, "treeView1").SelectedNode = Ui.Node(form, "Inbox(3)");
                Ui.WaitForWorkers(form);
                string temp = Path.GetTempPath();
                string tempPath = Ui.Get<string>(form, "tempPath");

                list.Items[0].Selected = true;
                Assert.Equal("Quarterly report", Ui.Get<Label>(form, "textBoxszSubject").Text);
                Assert.Equal("Bob Example<bob@example.com>,", Ui.Get<Label>(form, "textBoxszTo").Text);
                Assert.Equal("report.txt", Ui.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Single().Text);
                Assert.Contains("<b>report</b>", File.ReadAllText(temp + "temp.html"));

                list.Items[1].Selected = true;
                Assert.Equal("Dave Example<dave@example.com>,", Ui.Get<Label>(form, "label6").Text);
                Assert.Empty(Ui.Get<ListView>(form, "listView1").Items);
                Assert.Contains("lunch on Friday", File.ReadAllText(temp + "temp.txt"));

                list.Items[2].Selected = true;
                Assert.Contains("<strong>bold</strong>", File.ReadAllText(temp + "temp.html"));

                Ui.Get<TreeView>(form, "treeView1").SelectedNode = Ui.Node(form, "Contacts(1)");
                Ui.WaitForWorkers(form);
                list.Items[0].Selected = true;
                Assert.Contains("<b>DisplayName : </b>Erin Example", File.ReadAllText(tempPath + "left.html"));
                Assert.Contains(temp + "temp.", File.ReadAllText(tempPath + "main.html"));
            });
        }

        [Fact]
        public void CheckingANodeChecksOrClearsItsWholeSubtree()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                TreeNode file = Ui.Get<TreeView>(form, "treeView1").Nodes[0];
                TreeNode inbox = Ui.Node(form, "Inbox(3)");
                TreeNode projects = Ui.Node(form, "Inbox(3)", "Projects(1)");
                file.Checked = false;
                Assert.False(inbox.Checked);
                Assert.False(projects.Checked);
                inbox.Checked = true;
                Assert.True(projects.Checked);
                Assert.False(Ui.Node(form, "Contacts(1)").Checked);
            });
        }

        [Fact]
        public void CancelStopsListingAFolder()
        {
            Ui.Run(() =>
            {
                string big = Path.Combine(Ui.TempDir(), "big.pst");
                TestStores.WriteMailStore(big, "Inbox", 300);
                Form1 form = Ui.Start(big);
                Ui.Get<TreeView>(form, "treeView1").SelectedNode = Ui.Node(form, "Inbox(300)");
                AlertForm alert = Ui.Get<AlertForm>(form, "alert");
                Ui.Click(alert, "buttonCancel");
                Ui.WaitForWorkers(form);
                Assert.True(alert.IsDisposed || !alert.Visible);
                Assert.True(Ui.Get<FastObjectListView>(form, "fastObjectListView1").Items.Count < 300);
                Assert.Null(Ui.Get<clsFolderList>(form, "currentFolderInfo").MessageHeaderList);
            });
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                Ui.Call(form, "exitToolStripMenuItem_Click", null, EventArgs.Empty);
                Application.DoEvents();
                Assert.False(form.Visible);
            });
        }
    }
}
