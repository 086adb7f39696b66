using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

namespace GarnoTor.Tests
{
    // Runs against the EWS stand-in, whose mailboxes are folder trees under EWS_STANDIN_ROOT.
    public class ExchangeImportTests
    {
        static string NewRoot()
        {
            string root = Ui.TempDir();
            Environment.SetEnvironmentVariable("EWS_STANDIN_ROOT", root);
            return root;
        }

        static void Login<T>(string email, string password) where T : LoginOffice365
        {
            Ui.WhenShown<T>(login =>
            {
                Ui.Get<TextBox>(login, "textBoxEmail").Text = email;
                Ui.Get<TextBox>(login, "textBoxPassword").Text = password;
                int seen = Ui.Messages.Count;
                Ui.Click(login, "buttonLogin");
                if (login.Visible)
                {
                    Ui.Pump(() => Ui.Messages.Count > seen && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
                    login.Close();
                }
            });
        }

        static void AssertImported(string mailbox)
        {
            Assert.Equal(new[] { "Calendar", "Contacts", "Inbox", "Notes", "Tasks" }, Directory.GetDirectories(mailbox).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("IPF.Contact", File.ReadAllText(Path.Combine(mailbox, "Contacts", ".folderclass")).Trim());
            Assert.Equal("IPF.Appointment", File.ReadAllText(Path.Combine(mailbox, "Calendar", ".folderclass")).Trim());
            Assert.Equal(3, Directory.GetFiles(Path.Combine(mailbox, "Inbox"), "*.eml").Length);
            Assert.Contains("Subject: Project kickoff", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Inbox", "Projects"), "*.eml").Single()));
            Assert.Contains("Erin Example", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Contacts"), "contact-*.txt").Single()));
            Assert.Contains("Team meeting", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Calendar"), "appointment-*.txt").Single()));
            Assert.Contains("Send invoices", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Tasks"), "task-*.txt").Single()));
            Assert.Contains("Wi-Fi password", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Notes"), "note-*.txt").Single()));
        }

        [Fact]
        public void Office365BasicLoginImportsTheCheckedFoldersIntoTheMailbox()
        {
            Ui.Run(() =>
            {
                string root = NewRoot();
                Form1 form = Ui.Start(Ui.SamplePst);
                Login<LoginOffice365>("user@contoso.example", "pw");
                Ui.WhenShown<MigrateToOffice365>(migrate => Ui.Click(migrate, "buttonStart"));
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.WaitForWorkers(form);
                AssertImported(Path.Combine(root, "outlook.office365.com", "user@contoso.example"));
                Assert.DoesNotContain("PASSWORD:-pw" + Environment.NewLine, File.ReadAllText("_office_setting.ini"));
                Assert.Equal(System.Net.SecurityProtocolType.Tls12, System.Net.ServicePointManager.SecurityProtocol);
            });
        }

        [Fact]
        public void AmazonWorkmailImportsIntoTheWorkmailServer()
        {
            Ui.Run(() =>
            {
                string root = NewRoot();
                Form1 form = Ui.Start(Ui.SamplePst);
                bool mfaPage = true;
                Ui.WhenShown<AmazonWorkmailLogin>(login => mfaPage = Ui.Get<MetroFramework.Controls.MetroTabControl>(login, "metroTabControl1").TabPages.Count > 1);
                Login<AmazonWorkmailLogin>("user@workmail.example", "pw");
                Ui.WhenShown<MigrateToOffice365>(migrate => Ui.Click(migrate, "buttonStart"));
                Ui.Call(form, "amazonWorkmailToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.WaitForWorkers(form);
                Assert.False(mfaPage);
                AssertImported(Path.Combine(root, "ews.mail.us-east-1.awsapps.com", "user@workmail.example"));
                Assert.DoesNotContain("PASSWORD:-pw" + Environment.NewLine, File.ReadAllText("_office_setting.ini"));
            });
        }

        [Fact]
        public void LoginRefusesABadEmailAndEmptyCredentials()
        {
            Ui.Run(() =>
            {
                NewRoot();
                Form1 form = Ui.Start(Ui.SamplePst);
                Login<LoginOffice365>("not an email", "pw");
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains("Please enter a valid email address.", Ui.Messages);
                Login<LoginOffice365>("user@contoso.example", "");
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains(Ui.Messages, m => m.Contains("(401) Unauthorized"));
                Assert.False(Ui.Get<bool>(form, "connecting_thread"));
            });
        }

        [Fact]
        public void ImportReportsAStoreThatCannotBeOpened()
        {
            Ui.Run(() =>
            {
                NewRoot();
                string store = Path.Combine(Ui.TempDir(), "gone.pst");
                File.Copy(Ui.SamplePst, store);
                Form1 form = Ui.Start(store);
                File.Delete(store);
                Login<LoginOffice365>("user@contoso.example", "pw");
                Ui.WhenShown<MigrateToOffice365>(migrate => Ui.Click(migrate, "buttonStart"));
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.WaitForWorkers(form);
                Assert.Contains(Ui.Messages, m => m.Contains("gone.pst"));
            });
        }

        // The target folder is deleted on the server, so every save is refused.
        [Fact]
        public void ItemsTheServerRefusesAreReported()
        {
            Ui.Run(() =>
            {
                string root = NewRoot();
                Form1 form = Ui.Start(Ui.SamplePst);
                ExchangeService service = new ExchangeService { Credentials = new WebCredentials("user@contoso.example", "pw"), Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx") };
                Ui.Set(form, "exservices", service);
                Folder gone = (Folder)Ui.Call(form, "CreateFolder", "Gone", "IPF.Note");
                Directory.Delete(Path.Combine(root, "outlook.office365.com", "user@contoso.example", "Gone"), true);
                Ui.Set(form, "CurrentFolder", gone);
                string[] tempFiles = Directory.GetFiles(Ui.Get<string>(form, "tempPath"), "temp*.eml");
                MapiMessage mail = null, task = null;
                using (PersonalStorage pst = PersonalStorage.FromFile(Ui.SamplePst))
                    foreach (FolderInfo folder in pst.RootFolder.GetSubFolders())
                        foreach (MessageInfo info in folder.GetContents())
                        {
                            MapiMessage message = pst.ExtractMessage(info);
                            if (message.MessageClass == "IPM.Note") mail = message; else if (message.MessageClass == "IPM.Task") task = message;
                            Ui.Call(form, "ImportOffice365Server", message.MessageClass, message);
                        }
                Ui.Call(form, "ImportActivityItems", gone.Id, task);
                Ui.Call(form, "ImportActivityItems", gone.Id, mail);
                Ui.Call(form, "ImportAppointmentItems", Folder.Bind(service, WellKnownFolderName.Calendar).Id, mail);
                Assert.Equal(8, Ui.Messages.Count(m => m.Contains("could not be found")));
                Assert.Equal(2, Ui.Messages.Count(m => m.Contains("cast")));
                Assert.Empty(Directory.GetFiles(Path.Combine(root, "outlook.office365.com", "user@contoso.example", "Calendar"), "appointment-*"));
                Assert.Equal(tempFiles, Directory.GetFiles(Ui.Get<string>(form, "tempPath"), "temp*.eml"));
            });
        }

        [Fact]
        public void MultiFactorLoginEndsInMsalsErrorMessage()
        {
            Ui.Run(() =>
            {
                NewRoot();
                Form1 form = Ui.Start(Ui.SamplePst);
                Ui.WhenShown<LoginOffice365>(login =>
                {
                    Ui.Get<MetroFramework.Controls.MetroTabControl>(login, "metroTabControl1").SelectedIndex = 1;
                    Ui.Click(login, "buttonConnect");
                    Ui.Pump(() => Ui.Messages.Count > 0);
                    login.Close();
                });
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Null(Ui.Get<object>(form, "exservices"));
            });
        }

        [Fact]
        public void DemoImportsOnlyTheFirstThirtyItemsOfAFolder()
        {
            Ui.Run(() =>
            {
                string root = NewRoot();
                string store = Path.Combine(Ui.TempDir(), "many.pst");
                TestStores.WriteMailStore(store, "Archive", 35);
                Form1 form = Ui.Start(store);
                Login<LoginOffice365>("user@contoso.example", "pw");
                Ui.WhenShown<MigrateToOffice365>(migrate => Ui.Click(migrate, "buttonStart"));
                Ui.Call(form, "office365ToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.WaitForWorkers(form);
                Assert.Equal(30, Directory.GetFiles(Path.Combine(root, "outlook.office365.com", "user@contoso.example", "Archive"), "*.eml").Length);
            });
        }
    }
}
