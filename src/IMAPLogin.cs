/*
 * Collects IMAP account details in a modal dialog, builds an Aspose ImapClient from them and hands
 * the result back through public properties. The caller sets imap_address and box_title before
 * showing the form, and Load copies them into the window. After the dialog closes,
 * connecting_thread tells the caller whether a client was built; if so, imap_client,
 * email_address, MailBoxList and usertype are filled in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;

namespace GarnoTor
{
    public partial class IMAPLogin : Form
    {
        public string imap_address { get; set; }
        public string box_title { get; set; }
        public ImapClient imap_client { get; set; }
        public string email_address { get; set; }
        public List<string> MailBoxList { get; set; }
        public string usertype { get; set; }
        /// <summary>
        /// True only after a successful login click; both buttons reset it to false first.
        /// </summary>
        public bool connecting_thread { get; set; }

        public IMAPLogin()
        {
            InitializeComponent();
        }

        private void IMAPLogin_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(box_title))
            {
                this.Text = box_title;
            }
            textBoxServer.Text = imap_address;
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            connecting_thread = false;
            int port;
            if (!int.TryParse(textBoxPort.Text.Trim(), out port))
            {
                MessageBox.Show("Please enter a valid port number.", this.Text);
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Port 993 selects implicit SSL; any other port, for example 143, leaves the
                // security mode to Auto.
                SecurityOptions securityOptions = port == 993 ? SecurityOptions.SSLImplicit : SecurityOptions.Auto;
                imap_client = new ImapClient(textBoxServer.Text.Trim(), port, textBoxEmail.Text.Trim(), textBoxPassword.Text, securityOptions);
                email_address = textBoxEmail.Text.Trim();
                MailBoxList = new List<string>();
                MailBoxList.Add(email_address);
                usertype = "User";
                connecting_thread = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // Cleared so a failed attempt leaves no client for the caller to pick up.
                imap_client = null;
                MessageBox.Show(ex.Message, this.Text);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            connecting_thread = false;
            this.Close();
        }
    }
}
