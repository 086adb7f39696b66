/*
 * A Windows Forms dialog that signs a user in to Exchange Web Services, then fills MailBoxList,
 * usertype and exservices for whoever reads them after the form closes. The first tab signs in
 * with a typed email and password. ConnectOffice365 runs on a worker thread while LogintoServer
 * pumps UI messages until the shared connecting_thread flag turns true or errormessage becomes
 * non-empty. The second tab, shown only for Office 365, gets a token through _access_paramiter on
 * a thread-pool task and passes UI work back through progressBar1.Invoke when needed. After a
 * successful sign-in either path may write a settings file, can collect directory mailboxes when
 * the administrator box is ticked, and closes the form.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Security.Authentication;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using MetroFramework;
using MetroFramework.Controls;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.NetworkInformation;

namespace GarnoTor
{
    public partial class LoginOffice365 : Form
    {
        bool cancel_process = false;
        bool stop_login = false;
        // Office365 
        private IContainer components;
        private MetroTabControl metroTabControl1;
        private MetroTabPage metroTabPage1;
        private Label labelEmail;
        private TextBox textBoxEmail;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Label labelServer;
        private TextBox textBoxServer;
        private Button buttonLogin;
        private MetroTabPage metroTabPage2;
        private Label label10;
        private Label MFA_Status;
        private Button buttonConnect;
        private ProgressBar progressBar1;
        private Button button2;
        private CheckBox checkBoxMyOrgnizationTanet;
        private CheckBox checkBoxAdministrator;
        private Label prstatus;
        private CheckBox checkBoxClearCache;
        /// <summary>
        /// Caption of the message box shown when the typed email fails validation.
        /// </summary>
        private string pd_title = "Office 365 or Exchange Server Login";
        /// <summary>
        /// When non-empty, replaces the window caption in LoginOffice365_Load.
        /// </summary>
        public string box_title { get; set; }
        // azure properties
        public string enterprise_tenant_id = "<tenant-id>";
        public string enterprise_client_id = "<client-id>";
        private string textClient_id = "";
        private string textTenant_id = "";
        private string textGlobalAdminUser = "";
        private string textGlobalAdminPassword = "";
        /// <summary>
        /// Copied into _access_paramiter before every token request.
        /// </summary>
        public string _store_usertype { get; set; } = "source";
        string[] ewsScopesAzure = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All", "user.read" };

        /// <summary>
        /// Stays a relative name, so ConnectOffice365 writes it into the process's current working
        /// directory, not the per-user folder.
        /// </summary>
        string _office365_settingPath = "_office_setting.ini";
        /// <summary>
        /// Rebased under the roaming application data folder in LoginOffice365_Load; if that step
        /// fails it stays relative.
        /// </summary>
        string _azure_settingPath = "_azure_setting.ini";
        private HttpClient _httpClient = new HttpClient();

        string _oAuthHeader = string.Empty;
        string _pfXAnchorMailbox = string.Empty;
        string _internalRpcClientServer = string.Empty;
        string _pfXAnchorMailboxContent = string.Empty;
        string _pfXPublicFolderMailbox = string.Empty;
        ExtendedPropertyDefinition PR_REPLICA_LIST = new ExtendedPropertyDefinition(0x6698, MapiPropertyType.Binary);

        /// <summary>
        /// Replaced with a new instance on every connection attempt and public, so it stays
        /// readable after the form closes.
        /// </summary>
        public ExchangeService exservices { get; set; }
        public string SERVER { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public bool archivemailbox { get; set; }
        public string exchange_version { get; set; }
        public string domain_name { get; set; }
        public string _language { get; set; }
        public string errormessage { get; set; }
        public bool isOffice365 { get; set; }

        /// <summary>
        /// Reset at the start of each login; entries are added through CheckMailbox so the
        /// directory lookup adds no exact duplicate.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        /// <summary>
        /// Must be assigned before the token login starts; a null value throws inside the
        /// background task and only shows up as a message box.
        /// </summary>
        public AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Success flag shared between the worker thread or task and the UI thread; set true only
        /// after the FindFolders probe succeeds.
        /// </summary>
        public bool connecting_thread { get; set; }
        
        //Constructor
        public LoginOffice365()
        {
            InitializeComponent();
            try
            {
                // Assigning rather than OR-ing limits every ServicePointManager connection in the
                // process to TLS 1.2 from here on.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                Run();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Adds ValidateServerCertificate to the process-wide validation handlers, so it affects
        /// every HTTPS request made through ServicePointManager.
        /// </summary>
        public void Run()
        {
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }
        /// <summary>
        /// Accepts a server certificate only when the platform reported no policy error: a name
        /// mismatch, a broken chain or a missing certificate is each rejected.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Splits on backslashes and skips empty segments, so leading, trailing or doubled
        /// separators are dropped. For example, ("C:\Data", "\a\\b\") gives the segments "", "a",
        /// "", "b", "" and yields C:\Data\a\b. Passing "\a" straight to Path.Combine would count as
        /// rooted and discard the first path.
        /// </summary>
        private static string PathCombine(string sourcePath, string AppendPath)
        {
            string path = sourcePath;
            foreach (string st in AppendPath.Split('\\'))
            {
                if (!string.IsNullOrEmpty(st))
                {
                    path = Path.Combine(path, st);
                }
            }
            return path;
        }
        /// <summary>
        /// Sets up the form for the chosen server kind before it is shown.
        /// </summary>
        private void LoginOffice365_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(box_title))
            {
                this.Text = box_title;
            }
            MailBoxList = new List<string>();
            // The server box is needed only for an on-premises server, because the Office 365 path
            // uses a fixed EWS address.
            labelServer.Visible = textBoxServer.Visible = !isOffice365;
            textBoxServer.Text = domain_name;
            if (!isOffice365)
            {
                // Token sign-in is offered only for Office 365, so the second tab is removed
                // otherwise.
                metroTabControl1.TabPages.Remove(metroTabPage2);
            }
            // Errors creating the folder are swallowed, and _azure_settingPath then keeps its
            // relative value.
            try
            {
                string _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                _appDataPath = PathCombine(_appDataPath, "LORRONOSOFTWARE");
                if (!Directory.Exists(_appDataPath))
                {
                    Directory.CreateDirectory(_appDataPath);
                }
                _azure_settingPath = PathCombine(_appDataPath, _azure_settingPath);
            }
            catch
            {

            }
        }
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Blocks the click handler without freezing the window until ConnectOffice365 reports
        /// success or an error.
        /// </summary>
        private void LogintoServer()
        {
            // Both values are cleared first, so a result left over from an earlier attempt cannot
            // end the wait loop at once.
            connecting_thread = false;
            errormessage = "";

            Thread _thread_r = new Thread(ConnectOffice365);
            _thread_r.Start();
            while (!connecting_thread)
            {
                // DoEvents keeps the form painting and handling input during the 100 ms polling.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                // Failure paths set errormessage, which is the only way out of the loop when the
                // flag never turns true.
                if (!string.IsNullOrEmpty(errormessage))
                {
                    break;
                }
            }


        }
        /// <summary>
        /// Builds an ExchangeService with basic credentials and proves it works with one folder
        /// query before reporting success.
        /// </summary>
        private void ConnectOffice365()
        {
            connecting_thread = false;
            try
            {
                if (isOffice365 == true)
                {
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(username, password);
                    // Office 365 uses one fixed endpoint, so domain_name is ignored in this
                    // branch.
                    exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                    try
                    {
                        // The FindFolders call serves as the connection test. Any authentication,
                        // network or certificate failure throws here, before connecting_thread is
                        // set.
                        FolderView Viewtop = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, Viewtop);

                        try
                        {
                            string _textsetting = string.Empty;
                            _textsetting += "EMAIL:-" + username + Environment.NewLine;
                            // Each line has the form KEY:-value. The password is encrypted with
                            // DPAPI in CurrentUser scope and then base64-encoded, so only the same
                            // Windows user can turn it back into text.
                            _textsetting += "PASSWORD:-" + Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(password), null, System.Security.Cryptography.DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            // A failure to write the file is swallowed, so the login still counts
                            // as successful.
                            File.WriteAllText(_office365_settingPath, _textsetting);

                        }
                        catch
                        {

                        }
                        connecting_thread = true;
                    }
                    catch (Exception ex)
                    {
                        errormessage = ex.Message;
                        connecting_thread = false;
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    exservices = new ExchangeService();
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(username, password);
                    exservices.Url = new Uri("https://" + domain_name + "/EWS/Exchange.asmx");
                    try
                    {
                        FolderView Viewtop = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, Viewtop);
                        try
                        {
                            string _textsetting = string.Empty;
                            _textsetting += "EMAIL:-" + username + Environment.NewLine;
                            _textsetting += "PASSWORD:-" + Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(password), null, System.Security.Cryptography.DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            // Only the on-premises file carries a DOMAIN line, because Office 365
                            // needs no host.
                            _textsetting += "DOMAIN:-" + domain_name + Environment.NewLine;
                            File.WriteAllText(_office365_settingPath, _textsetting);
                        }
                        catch
                        {

                        }
                        connecting_thread = true;
                    }
                    catch (Exception ex)
                    {
                        // Setting errormessage is what ends LogintoServer's wait loop on failure.
                        errormessage = ex.Message;
                        connecting_thread = false;
                        MessageBox.Show(ex.Message);
                    }

                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
                connecting_thread = false;
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same directory lookup as RetriveExchangeMailBoxList, but it runs against the service
        /// passed in instead of exservices.
        /// </summary>
        private List<string> ListMailboxes(ExchangeService service)
        {
            try
            {
                // Expanded results contain the DN in the address
                var properties = new PropertySet(BasePropertySet.FirstClassProperties);
                // Resolves "SMTP:" in the directory only and returns contact details. Entries
                // whose contact has no alias are skipped, and errors are recorded in errormessage
                // rather than thrown.
                var results = service.ResolveName("SMTP:", ResolveNameSearchLocation.DirectoryOnly, true, properties);
                foreach (var item in results)
                {
                    if(item.Contact.Alias !=null)
                    {
                        CheckMailbox(item.Mailbox.Address);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
            }
            return MailBoxList;
        }
        /// <summary>
        /// Appends to the existing MailBoxList and returns that same instance, so the caller keeps
        /// any entries added before the call.
        /// </summary>
        private List<string> RetriveExchangeMailBoxList(bool office365)
        {
            // Cleared so a message left here belongs to this lookup only. The callers go on with
            // whatever was gathered.
            errormessage = "";
            try
            {
                // Expanded results contain the DN in the address
                var properties = new PropertySet(BasePropertySet.FirstClassProperties);
                var results = exservices.ResolveName("SMTP:", ResolveNameSearchLocation.DirectoryOnly, true, properties);
                foreach (var item in results)
                {
                    if (item.Contact.Alias != null)
                    {
                        CheckMailbox(item.Mailbox.Address);
                    }
                }

            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
            }
            return MailBoxList;
        }
        private void CheckMailbox(string mailbox)
        {
            bool exist = false;
            foreach (string s in MailBoxList)
            {
                if (s == mailbox)
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                MailBoxList.Add(mailbox);
            }
        }
        /// <summary>
        /// Unlike Run, which adds a handler, this assignment replaces every handler already
        /// registered, leaving only the no-errors check.
        /// </summary>
        private void Security()
        {
            
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback
            (
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            );
        }
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            // Sets stop_login before closing, so the form ends without a connected result.
            stop_login = true;
            this.Close();
        }

        #region "Azure MFA"
        /// <summary>
        /// Runs the token sign-in inside Task.Run without awaiting it, so the click handler returns
        /// at once while the marquee keeps running. The outer catch only covers failures while
        /// starting the task.
        /// </summary>
        private void LoginByAzureAuthication()
        {
            try
            {
                System.Threading.Tasks.Task.Run(async () =>
                {

                    try
                    {
                        AuthenticationResult authResult = null;

                        #region "Login using new acess token"

                        try
                        {
                            // Values are copied into the shared parameter object before any token
                            // call uses it.
                            _access_paramiter._store_usertype = _store_usertype;
                            _access_paramiter.ClientId = enterprise_client_id;
                            _access_paramiter.TenantId = enterprise_tenant_id;
                            var options = new PublicClientApplicationOptions
                            {
                                ClientId = enterprise_client_id,
                                TenantId = enterprise_tenant_id,
                            };
                            // Matches the "common" authority given to the MSAL builder below.
                            _access_paramiter.Tenant_type = "common";

                            IPublicClientApplication pca = PublicClientApplicationBuilder.CreateWithApplicationOptions(options)
                            .WithAuthority(AzureCloudInstance.AzurePublic, "common", true)
                            .Build();

                            // A ticked clear-cache box asks GetAccessToken for a token; otherwise
                            // RefreshAccessToken is asked.
                            if (checkBoxClearCache.Checked)
                            {
                                authResult = await _access_paramiter.GetAccessToken(_access_paramiter);
                            }
                            else
                            {
                                // get access token using old refresh token
                                authResult = await _access_paramiter.RefreshAccessToken(authResult, _access_paramiter);
                            }

                            var accounts = await pca.GetAccountsAsync();
                        }
                        catch (MsalException ex)
                        {
                            MessageBox.Show("Error acquiring access token: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            connecting_thread = false;
                        }
                        #endregion

                        #region "Login successfully"

                        try
                        {
                            // Without a token the EWS setup is skipped, and connecting_thread
                            // keeps whatever value it had.
                            if (authResult != null)
                            {
                                #region "new logic check for access token expired or new"

                                _access_paramiter.exservices = exservices = new ExchangeService();
                                exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                                // The token is sent as bearer credentials, and the X-AnchorMailbox
                                // header names the signed-in account as the mailbox the EWS
                                // requests are routed to.
                                exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                exservices.HttpHeaders.Add("X-AnchorMailbox", authResult.Account.Username);
                                try
                                {
                                    // username takes the signed-in account name so the mailbox
                                    // list below can fall back to it.
                                    _access_paramiter.currentmailbox = username = authResult.Account.Username;
                                    FolderView Viewtop = new FolderView(int.MaxValue);
                                    exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, Viewtop);
                                    connecting_thread = true;

                                    try
                                    {
                                        // The Azure settings file is written only when this box is
                                        // ticked; the same box also drives archivemailbox.
                                        if (checkBoxMyOrgnizationTanet.Checked == true)
                                        {
                                            string _textsetting = string.Empty;
                                            _textsetting += "CLIENTID:-" + textClient_id + Environment.NewLine;
                                            _textsetting += "TENANTID:-" + textTenant_id + Environment.NewLine;
                                            File.WriteAllText(_azure_settingPath, _textsetting);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                catch (Exception ex)
                                {
                                    errormessage = ex.Message;
                                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    connecting_thread = false;
                                }
                                #endregion
                            }
                        }
                        catch (MsalException ex)
                        {
                            MessageBox.Show("Error acquiring access token: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            connecting_thread = false;
                        }
                        #endregion
                        if (connecting_thread)
                        {
                            // Inside the task this is normally true, because a thread-pool thread
                            // does not own the control; the else branch covers running on the UI
                            // thread.
                            if (progressBar1.InvokeRequired)
                            {
                                this.progressBar1.Invoke((MethodInvoker)delegate ()
                                {
                                    prstatus.Text = "Please wait... Loading Mailbox List";
                                    buttonConnect.Text = "Connected";
                                    // The lookup runs on the UI thread inside Invoke, so the
                                    // window is unresponsive until the directory query returns.
                                    if (checkBoxAdministrator.Checked)
                                    {
                                        // The signed-in user goes in first, so with the
                                        // administrator box ticked the list is never empty and
                                        // usertype stays "Administrator" even if the lookup fails.
                                        MailBoxList.Add(username);
                                        usertype = "Administrator";
                                        MailBoxList = RetriveExchangeMailBoxList(true);
                                    }
                                    // Without the administrator box the list is still empty here,
                                    // so the user's own mailbox becomes the only entry.
                                    if (MailBoxList.Count == 0)
                                    {
                                        usertype = "User";
                                        MailBoxList.Add(username);
                                    }

                                    buttonConnect.Enabled = false;

                                    MFA_Status.Text = "Successfully Connected with Office365 or Exchange Server Account - Next Step Mapping OST file to Exchange Mailbox";
                                    // Closing here ends the dialog with exservices, MailBoxList
                                    // and usertype filled in.
                                    this.Close();
                                });
                            }
                            else
                            {
                                prstatus.Text = "Please wait... Loading Mailbox List";
                                buttonConnect.Text = "Connected";
                                if (checkBoxAdministrator.Checked)
                                {
                                    MailBoxList.Add(username);
                                    usertype = "Administrator";
                                    MailBoxList = RetriveExchangeMailBoxList(true);
                                }
                                if (MailBoxList.Count == 0)
                                {
                                    usertype = "User";
                                    MailBoxList.Add(username);
                                }

                                buttonConnect.Enabled = false;

                                MFA_Status.Text = "Successfully Connected with Office365 or Exchange Server Account - Next Step Mapping OST file to Exchange Mailbox";
                                this.Close();
                            }
                        }
                        else
                        {
                            if (progressBar1.InvokeRequired)
                            {
                                this.progressBar1.Invoke((MethodInvoker)delegate ()
                                {

                                    // Shows the last recorded error and stops the marquee so the
                                    // user can try again.
                                    MFA_Status.Text = errormessage;
                                    progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                                });
                            }
                            else
                            {
                                MFA_Status.Text = errormessage;
                                progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                            }
                        }
                    }
                    catch (Exception mex)
                    {
                        MessageBox.Show(mex.Message);
                    }

                });

            }
            catch (Exception ioex)
            {
                MessageBox.Show(ioex.Message);
            }
        }

        #endregion


        /// <summary>
        /// Prepares the status and progress display and starts the background token login; the
        /// handler returns before the login finishes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // A new list keeps mailboxes from an earlier attempt out of this one.
                MailBoxList = new List<string>();
                MFA_Status.Text = "Please wait... Login Process started";

                progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;

                LoginByAzureAuthication();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Password path: validates the email, copies the form fields, waits in LogintoServer, then
        /// builds the mailbox list the same way the token path does.
        /// </summary>
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            if (!IsValidEmail(textBoxEmail.Text.Trim()))
            {
                MessageBox.Show("Please enter a valid email address.", pd_title);
                return;
            }
            MailBoxList = new List<string>();
            username = textBoxEmail.Text.Trim();
            password = textBoxPassword.Text;
            // Used only by the on-premises branch of ConnectOffice365 to build the EWS address.
            domain_name = textBoxServer.Text.Trim();
            LogintoServer();
            // On failure the form stays open; ConnectOffice365 has already shown the error.
            if (connecting_thread)
            {
                if (checkBoxAdministrator.Checked)
                {
                    MailBoxList.Add(username);
                    usertype = "Administrator";
                    // Appends directory mailboxes after the user's own address.
                    MailBoxList = RetriveExchangeMailBoxList(isOffice365);
                }
                if (MailBoxList.Count == 0)
                {
                    usertype = "User";
                    MailBoxList.Add(username);
                }
                this.Close();
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help page through the shell's default handler for the address.
            System.Diagnostics.Process.Start("https://www.vendor.example/setting/azure-app-registration.html");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same help page as above, opened at another section.
            System.Diagnostics.Process.Start("https://www.vendor.example/setting/azure-app-registration.html#appid");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Same effect as the disconnect button: marks the login as stopped and closes the
            // form.
            stop_login = true;
            this.Close();
        }

        private void textBoxClientId_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mirrors the checkbox state into archivemailbox. The same checkbox decides whether the
        /// token path saves the Azure settings file.
        /// </summary>
        private void checkBoxMyOrgnizationTanet_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMyOrgnizationTanet.Checked)
            {
                archivemailbox = true;
            }
            else
            {
                archivemailbox = false;
            }
        }
    }
}
