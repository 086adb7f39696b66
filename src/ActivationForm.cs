/*
 * Takes an activation key and writes it to the current user's registry as the OffKey value under
 * RegLocation, then asks the owning Form1 to validate it through software_activation. The form
 * must be shown with a Form1 as its Owner. The key is written before validation, so it stays
 * stored even when validation reports failure.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GarnoTor
{
    public partial class ActivationForm : Form
    {
        private string RegLocation = @"Software\REGAIN\PSTRECOVERY";

        public Product pd { get; set; }

        public ActivationForm()
        {
            InitializeComponent();
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            if (pd != null && !string.IsNullOrEmpty(pd.pd_title))
            {
                this.Text = "Activate " + pd.pd_title;
            }
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            // Trimmed first, so a key of only whitespace counts as empty.
            string key = textBoxKey.Text.Trim();
            if (string.IsNullOrEmpty(key))
            {
                MessageBox.Show("Please enter the activation key.", this.Text);
                return;
            }
            try
            {
                // CreateSubKey opens the key if it exists or creates it; each attempt overwrites
                // the previous OffKey.
                Registry.CurrentUser.CreateSubKey(RegLocation).SetValue("OffKey", key, RegistryValueKind.String);
                // A missing or non-Form1 owner throws here, and the catch below shows the message.
                if (((Form1)this.Owner).software_activation())
                {
                    MessageBox.Show("Thank you, the software has been activated.", this.Text);
                    this.Close();
                }
                else
                {
                    MessageBox.Show("The activation key is not valid.", this.Text);
                }
            }
            catch (Exception ex)
            {
                // Any registry or validation error is shown as its raw message, and the form stays
                // open.
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
