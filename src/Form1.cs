namespace GarnoTor
{
    using Aspose.Email;
    using Aspose.Email.Clients.Imap;
    using Aspose.Email.Mapi;
    using Aspose.Email.Storage.Pst;
    using BrightIdeasSoftware;
    using ExMessageProperties;
    using Microsoft.Exchange.WebServices.Data;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Management;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Mail;
    using System.Net.Mime;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Task = System.Threading.Tasks.Task;

    public partial class Form1 : Form
    {
        private string DestinationStoreName = "Recovered";
        public Aspose.Email.Clients.Imap.ImapClient imap_client { get; set; }
        private string tempPath;
        private string OSTFilePath;
        public string usertype { get; set; }
        public List<string> MailBoxList { get; set; }
        public string defaultusername { get; set; }
        public ExchangeService exservices { get; set; }
        private string export_mode = "pst";
        private string destinationPath = string.Empty;
        private string foldername = string.Empty;
        private Microsoft.Exchange.WebServices.Data.Folder CurrentFolder;
        private string SelectedFolder = string.Empty;
        private string folderClass = string.Empty;
        private string SoftwareAs = "Demo";
        private string OffLineKey = string.Empty;
        private Lisense lc = new Lisense();
        private Product pd = new Product();
        private bool scanningProcess;
        private List<clsFolderList> FolderList = new List<clsFolderList>();
        private List<MapiMessage> tempMessageList = new List<MapiMessage>();
        private List<ExMailHeaderClass> tempMessageHeaderList = new List<ExMailHeaderClass>();
        private ImageList _smallImageList = new ImageList();
        private ImageList _largeImageList = new ImageList();
        public List<sourceFileList> sourceFileListData = new List<sourceFileList>();

        private bool viewmessage;
        private PersonalStorage pst;
        private FolderInfo currentFolder;
        private BackgroundWorker bwscanning;
        private BackgroundWorker bwsaving;
        private BackgroundWorker processingworker;
        private bool writeemail = true;
        private PersonalStorage personalStorage;
        private PersonalStorage personalStorage1;
        private clsFolderList currentFolderInfo;
        private AlertForm alert;

        private IconListManager _iconListManager;
        private bool connecting_thread;
        private bool abortProcess;
        private string ProgressPercent;
        private string productCode = "GARNOTOR";
        private string RegLocation = @"Software\REGAIN\PSTRECOVERY";
        private AccessParameters _access_paramiter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton toolStripBuyNow;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ToolStripButton toolStripExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader Att1;
        private System.Windows.Forms.ColumnHeader MessageType;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private BrightIdeasSoftware.FastObjectListView fastObjectListView1;
        private BrightIdeasSoftware.OLVColumn Att2;
        private BrightIdeasSoftware.OLVColumn olvColumnMessageType;
        private BrightIdeasSoftware.OLVColumn olvColumnFrom;
        private BrightIdeasSoftware.OLVColumn olvColumnSubject;
        private BrightIdeasSoftware.OLVColumn olvColumnDate;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label textBoxszFrom;
        private System.Windows.Forms.Label textBoxszDate;
        private System.Windows.Forms.Label textBoxszSubject;
        private System.Windows.Forms.Label textBoxszTo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripComboBox1;
        private System.Windows.Forms.ToolStripMenuItem gmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yahooMailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hotmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goDaddyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem amazonWorkmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem office365ToolStripMenuItem;

        public Form1()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            try
            {
                _access_paramiter = new AccessParameters();
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                Run();
            }
            catch
            {
            }
        }
        public void Run()
        {
            ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        public static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void SetupColumns()
        {
            this.Att1.ImageKey = "Attachment";
            this.olvColumnMessageType.ImageKey = "Read";

            Att2.ImageGetter = new ImageGetterDelegate(this.Att1ImageGetter);
            olvColumnMessageType.ImageGetter = new ImageGetterDelegate(this.MessageTypeImageGetter);
        }

        private Object Att1ImageGetter(Object rowObject)
        {
            try
            {
                if (rowObject != null)
                {
                    if (((ExMailHeaderClass)rowObject).szATTSTAT != "False")
                    {
                        return "Attachment";
                    }
                    return -1;
                }
                else
                {
                    return -1;
                }


            }
            catch
            {
                return -1;
            }
        }

        private Object MessageTypeImageGetter(Object rowObject)
        {
            try
            {
                if (rowObject != null)
                {
                    ExMailHeaderClass header = (ExMailHeaderClass)rowObject;
                    if (header.szTYPE.Contains("IPF.Appointment") || header.szTYPE.Contains("IPM.Appointment"))
                    {
                        return "cal";
                    }
                    else if (header.szTYPE.Contains("IPF.Contact") || header.szTYPE.Contains("IPM.Contact") || header.szTYPE.Contains("IPF.DistList") || header.szTYPE.Contains("IPM.DistList"))
                    {
                        return "con";
                    }
                    else if (header.szTYPE.Contains("IPF.Task") || header.szTYPE.Contains("IPM.Task"))
                    {
                        return "task";
                    }
                    else if (header.szTYPE.Contains("IPF.StickyNote") || header.szTYPE.Contains("IPM.StickyNote"))
                    {
                        return "not";
                    }
                    else if (header.szTYPE.Contains("IPF.Note") || header.szTYPE.Contains("IPM.Note"))
                    {
                        return "Read";
                    }
                    else
                    {
                        return "UnRead";
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        private void bwscanning_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                alert.Message = "In progress, please wait... ";
                alert.ProgressPercent = e.ProgressPercentage.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void bwscanning_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                this.fastObjectListView1.Enabled = true;
                alert.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void bwsaving_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Default;
                treeView1.Enabled = true;
                alert.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (bwscanning != null && bwscanning.WorkerSupportsCancellation)
            {
                abortProcess = true;
                bwscanning.CancelAsync();
            }
            if (bwsaving != null && bwsaving.WorkerSupportsCancellation)
            {
                abortProcess = true;
                bwsaving.CancelAsync();
            }
            alert.Close();
        }
        #region Load and Extract folder Data
        void toolStripOpen_Click(object sender, EventArgs e)
        {
            try
            {
                BrowseLoadDialog frm = new BrowseLoadDialog();
                frm.Owner = this;
                frm.pd = pd;
                frm.sourceFileListData = sourceFileListData;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.FormClosed += (_, __) => {
                    if (frm != null)
                    {
                        if (!frm.CancelProcess)
                        {
                            tempPath = frm.tempPath;
                            OSTFilePath = frm.PSTFilePath;
                            this.scanningProcess = false;
                            sourceFileListData = frm.sourceFileListData;
                            try
                            {
                                treeView1.Nodes.Clear();
                                this.viewmessage = false;
                                bwscanning = new BackgroundWorker();
                                bwscanning.WorkerReportsProgress = true;
                                bwscanning.WorkerSupportsCancellation = true;
                                bwscanning.RunWorkerCompleted += bwscanning_RunWorkerCompleted;
                                bwscanning.ProgressChanged += bwscanning_ProgressChanged;
                                bwscanning.DoWork += bw_DoWork;
                                if (!bwscanning.IsBusy)
                                {
                                    alert = new AlertForm();
                                    alert.ProgressStyle = ProgressBarStyle.Marquee;
                                    alert.StartPosition = FormStartPosition.CenterScreen;
                                    alert.Canceled += new EventHandler<EventArgs>(buttonCancel_Click);
                                    alert.Show();
                                    bwscanning.RunWorkerAsync();
                                }
                                frm = null;
                            }
                            catch { }
                        }
                    }
                };
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            processingworker = sender as BackgroundWorker;
            Thread.Sleep(500);

            foreach (sourceFileList soFileList in sourceFileListData)
            {
                if (processingworker.CancellationPending)
                {
                    break;
                }
                try
                {
                    StartOSTPSTScaningProcess(soFileList);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    alert.ProgressStyle = ProgressBarStyle.Blocks;
                });
            }
            else
            {
                alert.ProgressStyle = ProgressBarStyle.Blocks;
            }

        }

        #endregion

        #region public function
        private void LoadLInformation()
        {
            try
            {
                string l2 = "ENCRYPTED_LICENSE_PLACEHOLDER";

                Aspose.Email.License license = new Aspose.Email.License();
                l2 = Decrypt(l2);
                string decompressString =DecompressString(l2);
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(decompressString));
                stream.Seek(0, SeekOrigin.Begin);
                license.SetLicense(stream);
                stream.Close();
            }
            catch
            {

            }
        }
        private string DecompressString(string compressedText)
        {
            byte[] gzipBuffer = Convert.FromBase64String(compressedText);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(gzipBuffer, 0);
                memoryStream.Write(gzipBuffer, 4, gzipBuffer.Length - 4);

                var buffer = new byte[dataLength];

                memoryStream.Position = 0;
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    gZipStream.Read(buffer, 0, buffer.Length);
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }
        private static string Decrypt(string cipherText)
        {
            string psd = "DECRYPTION_PASSWORD_PLACEHOLDER";
            cipherText = cipherText.Replace(" ", "+");
            byte[] buffer = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(psd, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(buffer, 0, buffer.Length);
                        cs.Close();
                    }
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }
        private string GetValidFileName(string fileName)
        {
            fileName = fileName.Replace(":", "");
            return fileName.Replace(" ", string.Empty);
        }

        private int GetImageIndex(string FolderName, string FolderClass)
        {
            int ImageIndex = 0;
            if (FolderName == "Trash" || FolderName == "Deleted Items")
            {
                ImageIndex = (int)ExchangeImageIndex.Trash;
            }
            else if (FolderName == "Sent" || FolderName == "Sent Items")
            {
                ImageIndex = (int)ExchangeImageIndex.SentMail;
            }
            else if (FolderName == "Meetings By Category")
            {
                ImageIndex = (int)ExchangeImageIndex.Calendar;
            }
            else if (FolderName == "JunkMail")
            {
                ImageIndex = (int)ExchangeImageIndex.JunkMail;
            }
            else if (FolderName == "Inbox")
            {
                ImageIndex = (int)ExchangeImageIndex.Inbox;
            }
            else if (FolderName == "Follow-Up")
            {
                ImageIndex = (int)ExchangeImageIndex.FolderSearch;
            }
            else if (FolderName == "Drafts")
            {
                ImageIndex = (int)ExchangeImageIndex.Draft;
            }
            else if (FolderName == "Contacts" || FolderClass.Contains("IPF.Contact") || FolderClass.Contains("IPM.Contact"))
            {
                ImageIndex = (int)ExchangeImageIndex.Contact;
            }
            else if (FolderName == "Calendar" || FolderClass.Contains("IPF.Appointment") || FolderClass.Contains("IPM.Appointment"))
            {
                ImageIndex = (int)ExchangeImageIndex.Calendar;
            }
            else if (FolderName == "Notes" || FolderClass.Contains("IPF.StickyNote") || FolderClass.Contains("IPM.StickyNote"))
            {
                ImageIndex = (int)ExchangeImageIndex.QuickSteps;
            }
            else if (FolderName == "Journal" || FolderClass.Contains("IPF.Journal") || FolderClass.Contains("IPM.Journal"))
            {
                ImageIndex = (int)ExchangeImageIndex.Journal;
            }
            else if (FolderName == "All")
            {
                ImageIndex = (int)ExchangeImageIndex.Email;
            }
            else if (FolderName == "To do's" || FolderName == "Alarms" || FolderName == "Task" || FolderClass.Contains("IPF.Task") || FolderClass.Contains("IPM.Task"))
            {
                ImageIndex = (int)ExchangeImageIndex.Task;
            }
            else if (FolderName == "Personal")
            {
                ImageIndex = (int)ExchangeImageIndex.Email;
            }
            else if (FolderName == "Incomplete")
            {
                ImageIndex = (int)ExchangeImageIndex.Email;
            }
            else if (FolderName == "Completed")
            {
                ImageIndex = (int)ExchangeImageIndex.Email;
            }
            else
            {
                ImageIndex = (int)ExchangeImageIndex.Email;
            }
            return ImageIndex;
        }

        private void GetSubFolderData(PersonalStorage personalStorage, FolderInfo SubfolderInfo, TreeNode Node)
        {
            int imageIndex;
            try
            {
                imageIndex = 10;
                if (SubfolderInfo != null && SubfolderInfo.HasSubFolders)
                {
                    FolderInfoCollection folderInfoCollection = SubfolderInfo.GetSubFolders();
                    if (folderInfoCollection != null)
                    {
                        foreach (FolderInfo folderInfo in folderInfoCollection)
                        {
                            try
                            {
                                TreeNode tempNode = null;
                                int countmessage = folderInfo.ContentCount;
                                if (treeView1.InvokeRequired)
                                {
                                    treeView1.Invoke((MethodInvoker)delegate
                                    {
                                        imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                                        tempNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                                        if (countmessage != 0)
                                        {
                                            tempNode.Text = tempNode.Text + "(" + countmessage.ToString() + ")";
                                        }
                                        alert.prStatus = tempNode.Text;
                                    });

                                }
                                else
                                {
                                    imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                                    tempNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                                    if (countmessage != 0)
                                    {
                                        tempNode.Text = tempNode.Text + "(" + countmessage.ToString() + ")";
                                    }
                                    alert.prStatus = tempNode.Text;
                                }
                                clsFolderList fList = new clsFolderList();
                                fList.folderInfo = folderInfo;
                                fList.TreeNode = tempNode;
                                this.FolderList.Add(fList);

                                GetSubFolderData(personalStorage, folderInfo, tempNode);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        private void StartOSTPSTScaningProcess(sourceFileList soFileList)
        {
            TreeNode Node = null;
            if (File.Exists(soFileList.FilePath))
            {
                this.FolderList = new List<clsFolderList>();
                int imageIndex = 0;
                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        Node = treeView1.Nodes.Add(soFileList.FilePath, soFileList.FilePath, imageIndex, imageIndex);
                    });
                }
                else
                {
                    Node = treeView1.Nodes.Add(soFileList.FilePath, soFileList.FilePath, imageIndex, imageIndex);
                }

                try
                {
                    LoadLInformation();

                    using (PersonalStorage personalStorage = this.personalStorage = PersonalStorage.FromFile(soFileList.FilePath))
                    {
                        foreach (FolderInfo folderInfo in personalStorage.RootFolder.GetSubFolders())
                        {
                            if (processingworker.CancellationPending)
                            {
                                break;
                            }
                            try
                            {
                                TreeNode tempNode = null;
                                int countmessage = folderInfo.ContentCount;
                                if (treeView1.InvokeRequired)
                                {
                                    treeView1.Invoke((MethodInvoker)delegate
                                    {
                                        imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                                        tempNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                                        if (countmessage != 0)
                                        {
                                            tempNode.Text = tempNode.Text + "(" + countmessage.ToString() + ")";
                                        }
                                        alert.prStatus = tempNode.Text;
                                    });

                                }
                                else
                                {
                                    imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
                                    tempNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
                                    if (countmessage != 0)
                                    {
                                        tempNode.Text = tempNode.Text + "(" + countmessage.ToString() + ")";
                                    }
                                    alert.prStatus = tempNode.Text;
                                }
                                clsFolderList fList = new clsFolderList();
                                fList.folderInfo = folderInfo;
                                fList.TreeNode = tempNode;
                                this.FolderList.Add(fList);

                                this.GetSubFolderData(personalStorage, folderInfo, tempNode);
                            }
                            catch { }
                        }
                        try
                        {
                            soFileList.FolderList = this.FolderList;
                            personalStorage.Dispose();
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    Node.Checked = true;
                    Node.ExpandAll();
                    statusStrip1.Text = "";
                });

            }
            else
            {
                Node.Checked = true;
                Node.ExpandAll();
                statusStrip1.Text = "";
            }
        }
        void LoadSelectFolderData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            processingworker = sender as BackgroundWorker;
            Thread.Sleep(500);
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    Cursor = Cursors.WaitCursor;
                    alert.ProgressStyle = ProgressBarStyle.Blocks;
                    treeView1.Enabled = false;
                });

            }
            else
            {
                Cursor = Cursors.WaitCursor;
                treeView1.Enabled = false;
                alert.ProgressStyle = ProgressBarStyle.Blocks;
            }
            ExtractMessageItems(currentFolderInfo);

            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)delegate
                {
                    treeView1.Enabled = true;
                    this.Cursor = Cursors.Default;
                    alert.ProgressStyle = ProgressBarStyle.Marquee;
                });

            }
            else
            {
                treeView1.Enabled = true;
                this.Cursor = Cursors.Default;
                alert.ProgressStyle = ProgressBarStyle.Marquee;
            }


        }
        #endregion
    }
}
