/*
 * Loads the messages of a folder picked in the tree into the message list, and decides at startup
 * whether the program runs as Demo or Full. A tree selection finds the matching clsFolderList
 * across all source files by its TreeNode. It then shows that folder's cached headers, or starts a
 * background worker with a progress AlertForm. ExtractMessageItems opens the store, fills the
 * form-level temp lists and the list view, and caches the lists on the folder record unless
 * cancelled. Form load sets up the lists and starts a background license check that marshals to
 * the UI thread. That check loads product info from the registry, the web or a built-in XML, then
 * validates an offline key's signature to choose the Demo or Full title and buy-now items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Net.NetworkInformation;
using BrightIdeasSoftware;
using ExMessageProperties;
using Microsoft.Win32;
using Aspose.Email.Mapi;
using System.Management;
using Aspose.Email.Storage.Pst;

namespace GarnoTor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Can run off the UI thread, so every control access goes through Invoke when
        /// InvokeRequired. It reads OSTFilePath and appends to tempMessageList and
        /// tempMessageHeaderList, so callers must point both at fresh lists first, as
        /// treeView1_AfterSelect does. Any error outside the per-message loop goes to a message box
        /// and leaves the folder uncached.
        /// </summary>
        private void ExtractMessageItems(clsFolderList cFolderInfo)
        {
            try
            {

                // Marquee style is used while the store opens and the message count is still
                // unknown.
                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke((MethodInvoker)delegate
                    {
                        alert.ProgressStyle = ProgressBarStyle.Marquee;

                    });
                }
                else
                {


                    alert.ProgressStyle = ProgressBarStyle.Marquee;
                }




                // The field and pstObj are the same object, so the using block below disposes the
                // store that personalStorage refers to once extraction ends.
                personalStorage = PersonalStorage.FromFile(OSTFilePath);

                using (var pstObj = personalStorage)
                {



                    // A null folder skips extraction, but the empty lists are still stored below,
                    // so that folder then counts as loaded with no messages.
                    FolderInfo fldInfo = personalStorage.GetFolderById(cFolderInfo.folderInfo.EntryId);

                    if (fldInfo != null)
                    {

                        IEnumerable<MessageInfo> msgInfoList = fldInfo.GetContents(true);

                        // counter only sizes the progress bar and percentage; the loop itself
                        // walks msgInfoList.
                        int counter = fldInfo.ContentCount;



                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke((MethodInvoker)delegate
                            {
                                alert.ProgressStyle = ProgressBarStyle.Blocks;
                           
                                // The maximum is one above the count so the last ProgressValue
                                // stays in range. With 10 messages the maximum is 11 and the final
                                // value is 10. An empty folder gets a maximum of 1.
                                alert.ProgressMaximumValue = counter + 1;
                 
                                alert.prStatus = "Extracting Folder: " + fldInfo.RetrieveFullPath();
                            });
                        }
                        else
                        {


                            alert.ProgressStyle = ProgressBarStyle.Blocks;

                            alert.ProgressMaximumValue = counter + 1;

                            alert.prStatus = "Extracting Folder: " + fldInfo.RetrieveFullPath();
                        }


                        // An empty folder skips the loop, and its empty lists are cached as
                        // loaded.
                        if (counter > 0)
                        {
                            // i counts messages whose whole try block succeeded; it numbers
                            // headers from 0 and drives progress, so a failing message leaves no
                            // gap in szNo.
                            int i = 0;
                            foreach (MessageInfo msgInfo in msgInfoList)
                            {

                                // abortProcess is polled once per message. A break leaves partial
                                // lists that the check after the loop refuses to cache.
                                if (abortProcess)
                                {
                                    break;
                                }

                                try
                                {
                                    // The full message is kept alongside its header so the rest of
                                    // the form can work from the cached message without reopening
                                    // the store.
                                    MapiMessage mapiMessage = personalStorage.ExtractMessage(msgInfo);
                                    tempMessageList.Add(mapiMessage);
                                    ExMailHeaderClass tempheader = new ExMailHeaderClass();

                                    // Attachment presence is stored as the text "True" or "False",
                                    // not as a bool.
                                    if (mapiMessage.Attachments.Count > 0)
                                    {
                                        tempheader.szATTSTAT = "True";
                                    }
                                    else
                                    {
                                        tempheader.szATTSTAT = "False";
                                    }



                                    tempheader.szNo = i;
                                    // DeliveryTime is turned into text with the current culture's
                                    // date format.
                                    tempheader.szDate = mapiMessage.DeliveryTime.ToString();

                                    tempheader.szFrom = mapiMessage.SenderName;
                                    tempheader.szTYPE = mapiMessage.MessageClass;

                                    // The address is appended only when non-empty, with no space:
                                    // sender "Ann" with an address becomes "Ann<address>".
                                    if ((mapiMessage.SenderEmailAddress != "") && mapiMessage.SenderEmailAddress != null)
                                    {
                                        tempheader.szFrom += "<" + mapiMessage.SenderEmailAddress + ">";


                                    }


                                    tempheader.szSubject = mapiMessage.Subject;






                                    // Each header is added to the view as soon as it exists, so
                                    // rows appear while the folder is still loading.
                                    if (fastObjectListView1.InvokeRequired)
                                    {
                                        fastObjectListView1.Invoke((MethodInvoker)delegate
                                        {
                                            fastObjectListView1.AddObject(tempheader);
                                        });
                                    }
                                    else
                                    {


                                        fastObjectListView1.AddObject(tempheader);
                                    }
                                    tempMessageHeaderList.Add(tempheader);




                                    i = i + 1;

                                   

                                    if (i != 0)
                                    {


                                        // Integer percentage, safe from division by zero because
                                        // counter > 0 in this branch. With i = 3 and counter = 8,
                                        // 300 / 8 gives 37, so "37%".
                                        ProgressPercent = ((i * 100) / counter).ToString() + "%";

                                    }



                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke((MethodInvoker)delegate
                                        {

                                            // Progress and status update only for messages with a
                                            // subject, so a subjectless message leaves the bar at
                                            // its previous value until the next one.
                                            if (mapiMessage.Subject != null)
                                            {

                                                alert.ProgressValue = i;
                                                alert.prStatus = "Extracting Message " + i.ToString() + "/" + counter.ToString() + ": ( " + mapiMessage.Subject + " )";
                                            }






                                        });
                                    }
                                    else
                                    {



                                        if (mapiMessage.Subject != null)
                                        {

                                            alert.ProgressValue = i;

                                            alert.prStatus = "Extracting Message " + i.ToString() + "/" + counter.ToString() + ": ( " + mapiMessage.Subject + " )";
                                        }
                                    }



                                }
                                catch { }
                            }
                        }
                    }

                    // A list cut short by Cancel is not kept, so the folder loads again next time.
                    if (!abortProcess)
                    {
                        // A non-null MessageHeaderList is what treeView1_AfterSelect treats as
                        // already loaded, so the next selection of this node skips the store
                        // entirely.
                        cFolderInfo.MessageList = tempMessageList;
                        cFolderInfo.MessageHeaderList = tempMessageHeaderList;
                    }

                } //end of using (var pstObj = personalStorage)
            }
            catch (Exception ex)
            {
                // Only the message text is shown. The lists are not cached on this path, so
                // selecting the folder again retries the load.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Maps the selected node to its folder record and then shows that folder's cached headers
        /// or starts a background load.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

            // A scan or folder that is still loading finishes first, so two workers never share the
            // lists below.
            while (bwscanning != null && bwscanning.IsBusy)
            {
                // The worker marshals UI updates through Invoke, which blocks until this thread
                // handles them. DoEvents keeps messages flowing so the worker can finish instead
                // of both threads waiting on each other.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // Cleared after the wait so a Cancel from the previous load does not stop the new one
            // at its first message.
            abortProcess = false;
            try
            {

                TreeNode LastNode;

                LastNode = treeView1.SelectedNode;

                String tempselect;
                tempselect = "";
                foldername = "";

                // The node's FullPath has the file path stripped from it to form SelectedFolder,
                // for each source file tried.
                tempselect = LastNode.FullPath;
                currentFolderInfo = null;
                try
                {

                    // OSTFilePath and FolderList are overwritten on every pass. After the break
                    // they belong to the file holding the selected node; if no folder matches,
                    // they keep the last file's values. ExtractMessageItems opens whatever
                    // OSTFilePath holds.
                    foreach (sourceFileList cFile in sourceFileListData)
                    {

                        OSTFilePath = cFile.FilePath;
                        FolderList = cFile.FolderList;



                        SelectedFolder = tempselect.Replace(OSTFilePath, "");

                        if (FolderList != null)
                        {
                            foreach (clsFolderList cFolder in FolderList)
                            {
                                // Matching is by TreeNode reference, not by text, so folders with
                                // the same name in different files stay distinct.
                                if (cFolder.TreeNode == LastNode)
                                {

                                    currentFolderInfo = cFolder;
                                    break;
                                }

                            }
                            if (currentFolderInfo != null)
                            {
                                break;
                            }


                        }



                    }
                }
                catch { }


                if (currentFolderInfo != null)
                {

                    // The view is cleared before either path refills it, so rows from the previous
                    // folder never mix in.
                    fastObjectListView1.ClearObjects();


                    folderClass = currentFolderInfo.folderInfo.ContainerClass;

                    // New list instances per selection mean a load never appends to lists already
                    // cached on another folder record.
                    tempMessageHeaderList = new List<ExMailHeaderClass>();
                    tempMessageList = new List<MapiMessage>();

                    // Null means the folder was never loaded, or its last load was cancelled or
                    // failed before caching.
                    if (currentFolderInfo.MessageHeaderList == null)
                    {

                        //start new thread to load message summary

                        bwscanning = new BackgroundWorker();
                        bwscanning.WorkerReportsProgress = true;
                        bwscanning.WorkerSupportsCancellation = true;
                        bwscanning.DoWork += new DoWorkEventHandler(LoadSelectFolderData);
                        bwscanning.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwscanning_RunWorkerCompleted);
                        bwscanning.ProgressChanged += new ProgressChangedEventHandler(bwscanning_ProgressChanged);




                        if (!bwscanning.IsBusy)
                        {
                            // A new AlertForm is made for each load and shown before the worker
                            // starts, so the extraction always has a live progress form. Its
                            // Cancel event is wired to buttonCancel_Click.
                            alert = new AlertForm();
                            alert.StartPosition = FormStartPosition.CenterScreen;
                            alert.Canceled += new EventHandler<EventArgs>(buttonCancel_Click);
                            alert.Show();

                            bwscanning.RunWorkerAsync();
                        }



                    }
                    
                
                    else
                    {


                        // The tree is disabled while cached headers are added, so another
                        // selection cannot start midway.
                        treeView1.Enabled = false;


                        fastObjectListView1.AddObjects(currentFolderInfo.MessageHeaderList);



                        treeView1.Enabled = true;
                    }


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



            // Set after every selection attempt, including ones where no folder matched or an
            // error was shown.
            viewmessage = true;
            
        }


    



        /// <summary>
        /// Order matters: columns and image lists are set up before anything fills the views. The
        /// license check then starts in the background, and the Open handler is called directly
        /// with null sender and args, so that handler must not rely on them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            SetupColumns();


            //Initialize the ImageLists


            _smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            // Both image lists use 16×16 32-bit icons and are shared with IconListManager, which
            // fills them for listView1.
            _largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            _smallImageList.ImageSize = new Size(16, 16);
            _largeImageList.ImageSize = new Size(16, 16);
            _iconListManager = new IconListManager(_smallImageList, _largeImageList);
            this.listView1.SmallImageList = this._smallImageList;
            this.listView1.LargeImageList = this._largeImageList;


            textBoxszFrom.Text = "";
            textBoxszSubject.Text = "";
            textBoxszDate.Text = "";
            textBoxszTo.Text = "";
            label6.Text = "";

            // Returns at once; the title and buy-now items change later, when the background check
            // completes.
            validate();

            toolStripOpen_Click(null, null);

        }






        private void validate()
        {
            // A local worker with no completion handler; its only effect is through the Invoke in
            // bwvalidateBwOnDoWork.
            BackgroundWorker wkvalidation = new BackgroundWorker();
            wkvalidation.DoWork += new DoWorkEventHandler(bwvalidateBwOnDoWork);
            wkvalidation.RunWorkerAsync();
        }

        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        /// <summary>
        /// On the worker thread InvokeRequired is true once the form's handle exists, so
        /// software_activation runs on the UI thread, including its registry, WMI and web calls,
        /// while the worker waits. The else branch covers a call without a handle.
        /// </summary>
        private void bwvalidateBwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {

          



            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // Demo shows the buy-now button, menu item and both separators, Full hides
                    // them. SoftwareAs records the result as the text "Demo" or "Full".
                    if (!software_activation())
                    {
                        SoftwareAs = "Demo";
                        this.Text = pd.pd_title + " :- Demo Version v" + AssemblyVersion;
                        toolStripButton4.Visible = true;
                        buyNowToolStripMenuItem.Visible = true;
                        toolStripSeparator5.Visible = true;
                        toolStripSeparator6.Visible = true;
                        toolStripBuyNow.Visible = true;
                    }
                    else
                    {
                        SoftwareAs = "Full";
                        this.Text = pd.pd_title + " :- Full Version v" + AssemblyVersion;
                        toolStripButton4.Visible = false;
                        buyNowToolStripMenuItem.Visible = false;
                        toolStripSeparator5.Visible = false;
                        toolStripSeparator6.Visible = false;
                        toolStripBuyNow.Visible = false;
                    }
                });

            }
            else
            {
                if (!software_activation())
                {
                    SoftwareAs = "Demo";
                    this.Text = pd.pd_title + " Demo Version v" + AssemblyVersion;
                    toolStripButton4.Visible = true;
                    toolStripSeparator5.Visible = true;
                    buyNowToolStripMenuItem.Visible = true;
                    toolStripSeparator6.Visible = true;
                    toolStripBuyNow.Visible = true;
                }
                else
                {
                    SoftwareAs = "Full";
                    this.Text = pd.pd_title + ":- Full Version v" + AssemblyVersion;
                    toolStripButton4.Visible = false;
                    buyNowToolStripMenuItem.Visible = false;
                    toolStripSeparator5.Visible = false;
                    toolStripSeparator6.Visible = false;
                    toolStripBuyNow.Visible = false;
                }

            }
        }

        /// <summary>
        /// Returns true only when the stored offline key decrypts to XML whose first License
        /// element is Active, names productCode and carries the expected signature. Along the way
        /// it loads product display data into pd and may write productInfo to the registry.
        /// </summary>
        public bool software_activation()
        {
            string szOffKey = "";
            string szpdinfo = "";

            ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
            foreach (ManagementObject managementObject in searcher1.Get())
            {
                string serial = managementObject["SerialNumber"].ToString();
            }



            // RegLocation is a subkey under HKEY_CURRENT_USER; a null result means the key does
            // not exist yet.
            string szkey = RegLocation;

            RegistryKey rk = Registry.CurrentUser.OpenSubKey(szkey);

            // With no registry key, product info is fetched from the web by productCode, and
            // OffLineKey keeps whatever value the field already held. Any download failure leaves
            // result null and szpdinfo empty.
            if (rk == null)
            {
                //key not exists 

                //load default information


                if (szpdinfo == "")
                {
                    string webURL = "https://reseller.fabrikam.example/loadproduct.php?code=" + productCode;


                    byte[] result = null;

                    try
                    {


                        using (var webClient = new WebClient())
                        {
                            result = webClient.DownloadData(webURL);
                        }
                    }
                    catch
                    {
                    }


                    if (result != null)
                    {
                        // The downloaded bytes are decoded as Windows-1252 and cached in the
                        // registry as-is for later runs.
                        szpdinfo = Encoding.GetEncoding("Windows-1252").GetString(result);

                        WriteProductInfo(szpdinfo);

                    }
                }



            }
            else
            {

                // Only the OffKey and productInfo values are used; any other value names are
                // ignored.
                foreach (var r in rk.GetValueNames())
                {
                    object value = rk.GetValue(r);

                    if (r == "OffKey")
                    {
                        OffLineKey = value.ToString();
                    }

                    if (r == "productInfo")
                    {
                        szpdinfo = value.ToString();
                    }
                }
            }




            // Built-in product XML is the last fallback when neither the registry nor the download
            // gave text. It is written to the registry, so later runs read it from there.
            if (string.IsNullOrEmpty(szpdinfo))
            {
                szpdinfo = "<?xml version='1.0' encoding='utf-8'?><product>  <id>4</id>  <product_name>Fabrikam PST Recovery By CopyRight- Fabrikam Tools Ltd</product_name>  <dates>2018-10-02 03:28:08</dates>  <product_code>GARNOTOR</product_code>  <pd_title>Fabrikam PST Recovery Tool</pd_title>  <pd_version>02.10.018</pd_version>  <pd_buyurl>http://www.fabrikam.example/buy-outlook-pst-recovery.html</pd_buyurl>  <pd_sales>sales@fabrikam.example</pd_sales>  <pd_support>support@fabrikam.example</pd_support>  <pd_helpurl>http://www.fabrikam.example/outlook-pst-recovery.html</pd_helpurl>  <pd_support_url>http://www.fabrikam.example/outlook-pst-recovery.html</pd_support_url>  <pd_about_url>http://www.fabrikam.example/outlook-pst-recovery.html</pd_about_url>  <pd_contact_url>http://www.fabrikam.example/outlook-pst-recovery.html</pd_contact_url>  <pd_demo_url>https://reseller.fabrikam.example/dl/pst-recovery.exe</pd_demo_url>  <customer_id>1</customer_id>  <copyright>Fabrikam Tools</copyright>  <company>Fabrikam Tools</company></product>";


                WriteProductInfo(szpdinfo);
            }



            //offline key reading from reg

            try
            {
                szOffKey = OffLineKey;
                // The key is decrypted and then decompressed. If either step throws, szOffKey
                // keeps the raw stored text instead of becoming empty, and the license parse below
                // runs on that text.
                szOffKey = DecompressString(Decrypt(szOffKey));
            }
            catch
            {
            }


          

            
            try
            {
                if (!string.IsNullOrEmpty(szpdinfo))
                {




                    // The document has one root, so the loop runs at most once. A missing element
                    // throws partway through, so earlier pd fields are set and later ones keep
                    // their old values. The catch then ignores the error.
                    XDocument productDoc = XDocument.Parse(szpdinfo);

                    if (productDoc != null)
                    {
                        IEnumerable<XElement> products = productDoc.Elements("product");


                        foreach (var product in products)
                        {
                            pd.pd_title = product.Element("pd_title").Value.ToString();
                            pd.pd_version = product.Element("pd_version").Value.ToString();
                            pd.pd_buyurl = product.Element("pd_buyurl").Value.ToString();
                            pd.pd_sales = product.Element("pd_sales").Value.ToString();
                            pd.pd_support = product.Element("pd_support").Value.ToString();
                            pd.pd_helpurl = product.Element("pd_helpurl").Value.ToString();
                            pd.pd_support_url = product.Element("pd_support_url").Value.ToString();
                            pd.pd_about_url = product.Element("pd_about_url").Value.ToString();
                            pd.pd_contact_url = product.Element("pd_contact_url").Value.ToString();
                            pd.pd_demo_url = product.Element("pd_demo_url").Value.ToString();

                        }
                    }


                }
            }
            catch (Exception ex)
            {

            }







          

            // No key text means Demo.
            if (!string.IsNullOrEmpty(szOffKey))
            {
                try
                {
                    XDocument keydata = XDocument.Parse(szOffKey);

                    String signature = "";

                    if (keydata != null)
                    {
                        // License elements are read from under the document root, whatever the
                        // root is named.
                        IEnumerable<XElement> customers = keydata.Root.Elements("License");


                        foreach (var cus in customers)
                        {
                            lc.Product = cus.Element("Product").Value.ToString();



                            lc.Plan = cus.Element("Plan").Value.ToString();

                            lc.email_id = cus.Element("email_id").Value.ToString();
                            lc.machine_id = cus.Element("machine_id").Value.ToString();
                            lc.serial_no = cus.Element("serial_no").Value.ToString();
                            lc.start_date = cus.Element("start_date").Value.ToString();
                            lc.expire_date = cus.Element("expire_date").Value.ToString();
                            lc.STATUS = cus.Element("STATUS").Value.ToString();
                            lc.signature = cus.Element("signature").Value.ToString();

                            // Built as "1" + Product + serial_no + start_date + expire_date + "1",
                            // lowercased, MD5 hex, then uppercased. Product "ABC", serial "S1",
                            // dates "x" and "y" give "1ABCS1xy1", then "1abcs1xy1", and its hash
                            // uppercased must equal the stored signature exactly.
                            signature = "1" + lc.Product + lc.serial_no + lc.start_date + lc.expire_date + "1";
                            signature = signature.ToLower();
                            signature = getMd5HashGen(signature);
                            signature = signature.ToUpper();

                            // A date that fails to parse throws, and the catch below turns the
                            // whole check into false.
                            DateTime date1 = DateTime.Parse(lc.start_date);
                            DateTime date2 = DateTime.Parse(lc.expire_date);
                            DateTime toBeTested = DateTime.Now;


                            // STATUS must be exactly "Active" (case-sensitive). Both outcomes
                            // return from inside the loop, so only the first License element is
                            // ever examined.
                            if (lc.STATUS == "Active" && lc.signature == signature   && lc.Product == productCode)
                            {
                                return true;
                            }

                            return false;





                        }
                    }
                }
                catch
                {
                }

                return false;
            }

            return false;



        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so this works on first run too; productInfo is
        /// overwritten each time.
        /// </summary>
        private void WriteProductInfo(string keydata)
        {
            string szkey = RegLocation;
            Registry.CurrentUser.CreateSubKey(szkey).SetValue("productInfo", keydata, RegistryValueKind.String);
        }

        /// <summary>
        /// Encoding.Default is the system's ANSI code page on .NET Framework, so non-ASCII input
        /// can hash differently on another code page. The result is 32 lowercase hex characters.
        /// </summary>
        private string getMd5HashGen(string input)
        {
            // Use input string to calculate MD5 hash
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Inclusive at both ends: a value equal to start or end counts as inside.
        /// </summary>
        bool InBetween(DateTime toTest, DateTime start, DateTime end)
        {
            return start <= toTest && toTest <= end;

        }

        /// <summary>
        /// Text is encoded as UTF-16 and encrypted with AES. Key and IV are the first 32 and next
        /// 16 bytes of one PBKDF2 stream, so Decrypt must derive them in the same order. The output
        /// is Base64.
        /// </summary>
        private static string Encrypt(string clearText)
        {
            string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);


                using (MemoryStream ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        // Closing the CryptoStream writes the final padded block; reading ms
                        // before this would lose the last block.
                        cs.Close();
                    }
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }

        /// <summary>
        /// Shows the activation form modally with the current product info. Closing it re-runs
        /// validate, so the title and buy-now items reflect any new activation.
        /// </summary>
        private void CheckRegistration()
        {
            ActivationForm actFrm = null;

            if (actFrm == null)
            {
                actFrm = new ActivationForm();
                actFrm.Owner = this;

                actFrm.pd = pd;
                actFrm.StartPosition = FormStartPosition.CenterScreen;
                actFrm.FormClosed += (___, arg) =>
                {
                    actFrm = null;
                    validate();
                };
                actFrm.ShowDialog();
            }
        }
        /// <summary>
        /// SelectedObject is null when the selection is cleared. Otherwise the cast relies on the
        /// list holding only ExMailHeaderClass rows, which is all this form adds.
        /// </summary>
        private void fastObjectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Object obj = fastObjectListView1.SelectedObject;

            if (obj == null)
            {


                return;
            }
            ExMailHeaderClass exObj = (ExMailHeaderClass)obj;


            OSTPSTMailView(exObj);



        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Any failure, including a null array, is
        /// written to the console and reported as false instead of thrown.
        /// </summary>
        bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                // Open file for writing; using closes it on the error path too
                using (System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write))
                {
                    // Writes a block of bytes to this stream using data from
                    // a byte array.
                    _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                    // close file stream
                    _FileStream.Close();
                }

                return true;
            }
            catch (Exception _Exception)
            {
                // Error
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }

            // error occured, return false
            return false;
        }


        /// <summary>
        /// Conversion runs on the thread that owns webBrowser1, even when called from a worker. On
        /// any error a message box is shown and an empty string is returned.
        /// </summary>
        private string HTMLFromRtf(string rtfString)
        {
            string szData = "";

            try
            {
                var markupConverter = new MarkupConverter.MarkupConverter1();

                if (webBrowser1.InvokeRequired)
                {
                    webBrowser1.Invoke((MethodInvoker)delegate
                    {
                        szData = markupConverter.ConvertRtfToHtml(rtfString);
                    });

                }
                else
                {
                    szData = markupConverter.ConvertRtfToHtml(rtfString);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }

            return szData;
        }
    }
}
