/*
 * Tests the about box, the buy and help links and the activation flow by driving Form1 through the
 * Ui helper. Each test starts the form and pumps messages until its title names the demo edition,
 * then calls private handlers by name. Any dialog a handler opens is answered by a WhenShown
 * callback that is registered before that handler is called. The tests read and rewrite the
 * productInfo and OffKey values under one per-user registry key. The last three tests delete that
 * key when they finish, so a later test starts from a missing key.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GarnoTor.Tests
{
    public class AboutAndActivationTests
    {
        /// <summary>
        /// Per-user registry key read and written by the form: productInfo holds the product XML,
        /// and OffKey holds the last key entered in the activation dialog.
        /// </summary>
        const string RegLocation = @"Software\REGAIN\PSTRECOVERY";

        [Fact]
        public void AboutBoxShowsTheProductVersionAndDemoEdition()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                Ui.Pump(() => form.Text.Contains("Demo Version"));
                // These are filled inside the dialog callback and asserted only after the menu
                // handler has returned and the box has been closed with OK.
                string product = null, version = null, edition = null;
                Ui.WhenShown<AboutBox1>(about =>
                {
                    product = Ui.Get<Label>(about, "labelProductName").Text;
                    version = Ui.Get<Label>(about, "labelVersion").Text;
                    edition = Ui.Get<Label>(about, "labelEdition").Text;
                    Ui.Click(about, "okButton");
                });
                Ui.Call(form, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Fabrikam PST Recovery Tool", product);
                Assert.Equal("Version 02.10.018 (2.10.18.0)", version);
                Assert.Equal("Demo Version", edition);
            });
        }

        // This Mono cannot shell-open a URL, so the product information names two scripts as its
        // buy and help pages: each click must start the one that software_activation read.
        [Fact]
        public void BuyNowAndHelpOpenThePagesOfTheProductInformation()
        {
            Ui.Run(() =>
            {
                string bin = Ui.TempDir(), log = Path.Combine(bin, "opened.txt");
                foreach (string page in new[] { "buy", "help" })
                {
                    // Each script appends its own name as one line to opened.txt, so the log
                    // records which page was started on each click.
                    File.WriteAllText(Path.Combine(bin, page), "#!/bin/sh\necho " + page + " >> '" + log + "'\n");
                    // Marks the script executable so that it can be started directly as a program
                    // in place of a URL.
                    System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, page)).WaitForExit();
                }
                Form1 form = Ui.Start();
                Ui.Pump(() => form.Text.Contains("Demo Version"));
                string info = (string)Registry.CurrentUser.OpenSubKey(RegLocation).GetValue("productInfo");
                info = info.Replace("http://www.fabrikam.example/buy-outlook-pst-recovery.html", Path.Combine(bin, "buy"));
                info = info.Replace("<pd_helpurl>http://www.fabrikam.example/outlook-pst-recovery.html", "<pd_helpurl>" + Path.Combine(bin, "help"));
                Registry.CurrentUser.CreateSubKey(RegLocation).SetValue("productInfo", info);
                // Called after the registry has been rewritten, so the pages the form now holds
                // are the two script paths.
                form.software_activation();
                Ui.Call(form, "buyNowToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.Call(form, "softwareHelpToolStripMenuItem_Click", null, EventArgs.Empty);
                Ui.Call(form, "toolStripBuyNow_Click", null, EventArgs.Empty);
                // The scripts run as separate processes, so the test waits for all three lines;
                // the lines may land in any order, which is why they are sorted below.
                Ui.Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == 3);
                // Both buy entries start the buy script and the help entry starts the help script,
                // so the sorted log is buy, buy, help.
                Assert.Equal(new[] { "buy", "buy", "help" }, File.ReadAllLines(log).OrderBy(l => l));
                // Passing false makes the delete succeed quietly even when the key is already
                // gone.
                Registry.CurrentUser.DeleteSubKeyTree(RegLocation, false);
            });
        }

        [Fact]
        public void ActivationStoresTheKeyRefusesItAndTheProgramStaysDemo()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                Ui.Pump(() => form.Text.Contains("Demo Version"));
                Ui.WhenShown<ActivationForm>(activation =>
                {
                    // The first click has an empty key box and gives the first message; the second
                    // click, with a key that is refused, gives the second.
                    Ui.Click(activation, "buttonActivate");
                    Ui.Get<TextBox>(activation, "textBoxKey").Text = "AAAA-BBBB-CCCC-DDDD";
                    Ui.Click(activation, "buttonActivate");
                    Ui.Click(activation, "buttonCancel");
                });
                Ui.Call(form, "toolStripButton4_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Please enter the activation key.", "The activation key is not valid." }, Ui.Messages);
                // The entered key is stored in OffKey even though it was refused.
                Assert.Equal("AAAA-BBBB-CCCC-DDDD", Registry.CurrentUser.OpenSubKey(RegLocation).GetValue("OffKey"));
                Ui.Pump(() => form.Text.Contains("Demo Version"));
                Assert.Equal("Demo", Ui.Get<string>(form, "SoftwareAs"));
                Assert.True(Ui.Get<ToolStripButton>(form, "toolStripButton4").Visible);
                Registry.CurrentUser.DeleteSubKeyTree(RegLocation, false);
            });
        }

        [Fact]
        public void SoftwareActivationBranches()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                Ui.Pump(() => form.Text.Contains("Demo Version"));

                // With no key at all, activation returns false and writes the default product XML
                // back to the registry, as the next two asserts show.
                Registry.CurrentUser.DeleteSubKeyTree(RegLocation, false);
                Assert.False(form.software_activation());
                Assert.Equal("Fabrikam PST Recovery Tool", Ui.Get<Product>(form, "pd").pd_title);
                Assert.Contains("<pd_title>Fabrikam PST Recovery Tool</pd_title>", (string)Registry.CurrentUser.OpenSubKey(RegLocation).GetValue("productInfo"));

                // OffKey is present but not accepted: activation still returns false, and the
                // license object's STATUS stays null.
                Registry.CurrentUser.CreateSubKey(RegLocation).SetValue("OffKey", "bm90IGEga2V5");
                Assert.False(form.software_activation());
                Assert.Null(Ui.Get<Lisense>(form, "lc").STATUS);

                string info = (string)Registry.CurrentUser.OpenSubKey(RegLocation).GetValue("productInfo");
                // A stored productInfo is read in preference to the default, which shows up as the
                // changed title in pd.
                Registry.CurrentUser.CreateSubKey(RegLocation).SetValue("productInfo", info.Replace("<pd_title>Fabrikam PST Recovery Tool</pd_title>", "<pd_title>Stored Title</pd_title>"));
                Assert.False(form.software_activation());
                Assert.Equal("Stored Title", Ui.Get<Product>(form, "pd").pd_title);
                Registry.CurrentUser.DeleteSubKeyTree(RegLocation, false);
            });
        }
    }
}
