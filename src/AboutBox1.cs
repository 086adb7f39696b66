/*
 * Fills the about dialog's labels when the form loads, using a Product record and, for the full
 * edition, a Lisense record; OK closes the form. Callers must set pd, and lc when SoftwareAs is
 * "Full", before showing it, because the Load handler reads them directly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GarnoTor
{
    public partial class AboutBox1 : Form
    {
        public Product pd { get; set; }
        public Lisense lc { get; set; }
        public string SoftwareAs { get; set; }

        public AboutBox1()
        {
            InitializeComponent();
        }

        private void AboutBox1_Load(object sender, EventArgs e)
        {
            this.Text = "About " + pd.pd_title;
            labelProductName.Text = pd.pd_title;
            // Shows two versions: the product record's pd_version, then in parentheses the version
            // of the running assembly.
            labelVersion.Text = "Version " + pd.pd_version + " (" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")";
            // Only the exact, case-sensitive string "Full" selects the licence line; any other
            // value, including null, shows the demo text.
            if (SoftwareAs == "Full")
            {
                labelEdition.Text = "Full Version - Plan: " + lc.Plan + ", Email: " + lc.email_id + ", Expires: " + lc.expire_date;
            }
            else
            {
                labelEdition.Text = "Demo Version";
            }
            labelSupport.Text = "Support: " + pd.pd_support;
            labelSales.Text = "Sales: " + pd.pd_sales;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
