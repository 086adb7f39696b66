/*
 * Tests the Gmail import against a local IMAP server reached with MailKit. Each test that checks
 * the account first empties it, then opens a store in Form1. The Import helper fills the IMAP
 * login with the local server and port, and the migration dialog's Start button begins the import.
 * Results are read back over a second MailKit connection and compared as sorted subject lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using Xunit;

namespace GarnoTor.Tests
{
    // Runs against the local dovecot that tests/run.sh starts (user test@example.com / secret).
    public class ImapImportTests
    {
        /// <summary>
        /// IMAP_TEST_PORT overrides the port; without it the tests use 10143.
        /// </summary>
        static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("IMAP_TEST_PORT") ?? "10143");

        /// <summary>
        /// The connection is plain, with no TLS, and already authenticated; the caller disposes it.
        /// </summary>
        static ImapClient Account()
        {
            ImapClient client = new ImapClient();
            client.Connect("127.0.0.1", Port, SecureSocketOptions.None);
            client.Authenticate("test@example.com", "secret");
            return client;
        }

        static void EmptyAccount()
        {
            using (ImapClient client = Account())
            {
                // A child's full name is longer than its parent's, so sorting by length, longest
                // first, deletes each child before its parent.
                foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0]).OrderByDescending(f => f.FullName.Length))
                {
                    // INBOX cannot be deleted, so its messages are flagged deleted and expunged
                    // instead.
                    if (folder.FullName.Equals("INBOX", StringComparison.OrdinalIgnoreCase))
                    {
                        folder.Open(FolderAccess.ReadWrite);
                        if (folder.Count > 0) folder.AddFlags(Enumerable.Range(0, folder.Count).ToList(), MessageFlags.Deleted, true);
                        folder.Expunge();
                    }
                    else
                    {
                        folder.Delete();
                    }
                }
            }
        }

        static string[] Subjects(ImapClient client, string folderName)
        {
            IMailFolder folder = client.GetFolder(folderName);
            folder.Open(FolderAccess.ReadOnly);
            // The range 0 to -1 fetches every message in the folder.
            return folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).OrderBy(s => s).ToArray();
        }

        // Import > Gmail: the IMAP login pointed at the local server, then the migration dialog's Start.
        static void Import(Form1 form, string password)
        {
            Ui.WhenShown<IMAPLogin>(login =>
            {
                // Checks the dialog's default server before pointing it at the local one.
                Assert.Equal("imap.gmail.com", Ui.Get<TextBox>(login, "textBoxServer").Text);
                Ui.Get<TextBox>(login, "textBoxServer").Text = "127.0.0.1";
                Ui.Get<TextBox>(login, "textBoxPort").Text = Port.ToString();
                Ui.Get<TextBox>(login, "textBoxEmail").Text = "test@example.com";
                Ui.Get<TextBox>(login, "textBoxPassword").Text = password;
                Ui.Click(login, "buttonLogin");
                // A login that fails leaves the dialog open; Cancel closes it so the menu handler
                // returns.
                if (login.Visible) Ui.Click(login, "buttonCancel");
            });
            Ui.WhenShown<MigrateToGmail>(migrate => Ui.Click(migrate, "buttonStart"));
            Ui.Call(form, "gmailToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void GmailImportAppendsTheCheckedMailFoldersToTheAccount()
        {
            Ui.Run(() =>
            {
                EmptyAccount();
                Form1 form = Ui.Start(Ui.SamplePst);
                Ui.Node(form, "Notes(1)").Checked = false;
                Import(form, "secret");
                // 4 items are the 3 Inbox messages and the 1 in Projects: Notes was unchecked and
                // Contacts is not imported as mail.
                Assert.Contains("4 items have been imported into test@example.com", Ui.Messages);
                using (ImapClient client = Account())
                {
                    Assert.Equal(new[] { "Formatted note", "Lunch on Friday?", "Quarterly report" }, Subjects(client, "INBOX"));
                    Assert.Equal(new[] { "Project kickoff" }, Subjects(client, "INBOX/Projects"));
                    Assert.DoesNotContain(client.GetFolders(client.PersonalNamespaces[0]), f => f.Name == "Contacts" || f.Name == "Notes");
                }
            });
        }

        [Fact]
        public void DemoImportsOnlyTheFirstThirtyItemsOfAFolder()
        {
            Ui.Run(() =>
            {
                EmptyAccount();
                string store = Path.Combine(Ui.TempDir(), "many.pst");
                TestStores.WriteMailStore(store, "Archive", 35);
                Form1 form = Ui.Start(store);
                Import(form, "secret");
                using (ImapClient client = Account())
                {
                    string[] subjects = Subjects(client, "Archive");
                    // 35 messages were written to Archive; the demo edition appends the first 30.
                    Assert.Equal(30, subjects.Length);
                    Assert.DoesNotContain("Message 31", subjects);
                }
            });
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheServersMessage()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start(Ui.SamplePst);
                bool migrated = false;
                // The migration dialog must not open after a refused login; if it does, it is
                // closed so that the test can still finish and fail on the assert.
                Ui.WhenShown<MigrateToGmail>(migrate => { migrated = true; migrate.Close(); });
                Import(form, "wrong");
                Assert.False(migrated);
                Assert.Contains(Ui.Messages, m => m.Contains("Authentication failed"));
                // No IMAP client is kept after the failed login.
                Assert.Null(Ui.Get<Aspose.Email.Clients.Imap.ImapClient>(form, "imap_client"));
            });
        }
    }
}
