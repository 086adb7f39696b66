/*
 * Shows one item from an opened OST/PST store in the preview panel, and creates and fills a target
 * PST store. The preview method picks a MapiMessage by index from the current folder's list or
 * from tempMessageList. It fills the header text boxes and lists the attachments with icons. It
 * writes the body to a fixed temp file and points webBrowser1 at it; contact, appointment and task
 * items get a two-frame page with their fields beside the body. The store methods share the `pst`
 * field: CreatePST must set it before AddFolderOSTPST or initFolder walk folder paths under its
 * root, and ReleaseStore disposes it.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using ExMessageProperties;
using MetroFramework;
using MetroFramework.Controls;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace GarnoTor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// tempobj supplies the list index (szNo) and the From, Subject and Date texts; only
        /// recipients, attachments, body and item fields come from the MapiMessage itself. A null
        /// tempobj leaves the panel unchanged. Any exception in the outer try, such as an index
        /// outside the list or a failed cast, ends the refresh where it happened and is shown only
        /// as a message box, so parts of the panel may already hold the new item while others still
        /// hold the old one.
        /// </summary>
        void OSTPSTMailView(ExMailHeaderClass tempobj)
        {
            if (tempobj != null)
            {
                try
                {
                    // szNo is used as a position in whichever list is chosen below, so it must
                    // follow that list's order; a header built from one list and looked up in the
                    // other would show the wrong message.
                    int tempIndex = tempobj.szNo;
                    MapiMessage tempMMItem = null;
                    // The current folder's MessageList takes priority; tempMessageList is read
                    // only when the folder has no list at all, not when the index is missing from
                    // it.
                    if (currentFolderInfo.MessageList == null)
                    {
                        tempMMItem = tempMessageList[tempIndex];
                    }
                    else
                    {
                        tempMMItem = currentFolderInfo.MessageList[tempIndex];
                    }
                    if (tempMMItem != null)
                    {
                        // Each recipient is appended as DisplayName<address> followed by a comma,
                        // so the result keeps a trailing comma: two To recipients A (a@x) and B
                        // (b@y) give "A<a@x>,B<b@y>,". With no recipients of a kind the string
                        // stays empty.
                        String tempTo = "";
                        String tempCC = "";
                        String tempBcc = "";
                        // A failure while reading recipients is swallowed, so the recipients
                        // gathered before it are still shown and the rest of the preview goes on.
                        try
                        {
                            foreach (MapiRecipient mr in tempMMItem.Recipients)
                            {
                                if (mr.RecipientType == MapiRecipientType.MAPI_TO)
                                {
                                    tempTo = tempTo + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                                if (mr.RecipientType == MapiRecipientType.MAPI_CC)
                                {
                                    tempCC = tempCC + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                                if (mr.RecipientType == MapiRecipientType.MAPI_BCC)
                                {
                                    tempBcc = tempBcc + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                            }
                        }
                        catch { }



                        textBoxszFrom.Text = tempobj.szFrom;
                        textBoxszSubject.Text = tempobj.szSubject;
                        textBoxszDate.Text = tempobj.szDate;
                        textBoxszTo.Text = tempTo;
                        // The CC list is shown in label6 rather than in a text box.
                        label6.Text = tempCC;


                        // Cleared first so entries from the previously shown message do not stay
                        // in the attachment list.
                        listView1.Items.Clear();

                        if (tempMMItem.Attachments.Count > 0)
                        {
                            foreach (MapiAttachment at in tempMMItem.Attachments)
                            {
                                try
                                {
                                    // Path.GetFileName keeps only the name part of the
                                    // attachment's file name, so the file is written straight into
                                    // the temp folder. The icon manager is then given that written
                                    // path, so the icon is looked up from a real file. A failure
                                    // on one attachment is swallowed and the loop moves on, so
                                    // that attachment is simply left out of the list.
                                    String temppath = Path.Combine(Path.GetTempPath(), Path.GetFileName(at.FileName));
                                    ByteArrayToFile(temppath, at.BinaryData);
                                    listView1.Items.Add(at.FileName, _iconListManager.AddFileIcon(temppath));
                                }
                                catch { }
                            }
                        }
                        // The body goes into a fixed-name file in the temp folder, so each preview
                        // replaces the previous one (File.WriteAllText overwrites). GetTempPath
                        // ends with a separator, so the name can be appended directly. HTML bodies
                        // go to temp.html and plain text to temp.txt. Any other body type is
                        // treated as RTF, converted by HTMLFromRtf and written as temp.html.
                        string messageHtmlstr = Path.GetTempPath();
                        if (tempMMItem.BodyType == BodyContentType.Html)
                        {
                            messageHtmlstr = messageHtmlstr + "temp.html";
                            File.WriteAllText(messageHtmlstr, tempMMItem.BodyHtml);
                        }
                        else if (tempMMItem.BodyType == BodyContentType.PlainText)
                        {
                            messageHtmlstr = messageHtmlstr + "temp.txt";
                            File.WriteAllText(messageHtmlstr, tempMMItem.Body);
                        }
                        else
                        {
                            messageHtmlstr = messageHtmlstr + "temp.html";
                            File.WriteAllText(messageHtmlstr, HTMLFromRtf(tempMMItem.BodyRtf));
                        }

                        // The message class is matched case-insensitively by substring and tested
                        // in the order contact, appointment, task. For example "IPM.Contact" takes
                        // this branch, and a class containing more than one of these words goes to
                        // the first one matched. Other classes fall through to showing the body
                        // file alone.
                        if (tempMMItem.MessageClass.ToLower().Contains("contact"))
                        {
                            var str = "";
                            // ToMapiMessageItem converts the message to its typed item. If the
                            // result is not a MapiContact the cast throws and the outer catch
                            // reports it.
                            MapiContact contact = (MapiContact)tempMMItem.ToMapiMessageItem();

                            // Each field below is added only when non-empty, as a bold label, the
                            // value and a <br>, so empty fields leave no line. Values are inserted
                            // as they are, without HTML encoding.
                            var DisplayName = contact.NameInfo.DisplayName;
                            if (!string.IsNullOrEmpty(DisplayName))
                            {
                                str = str + "<b>DisplayName : </b>" + DisplayName + "<br>";
                            }
                            var CompanyName = contact.ProfessionalInfo.CompanyName;
                            if (!string.IsNullOrEmpty(CompanyName))
                            {
                                str = str + "<b>CompanyName : </b>" + CompanyName + "<br>";
                            }
                            var DepartmentName = contact.ProfessionalInfo.DepartmentName;
                            if (!string.IsNullOrEmpty(DepartmentName))
                            {
                                str = str + "<b>DepartmentName : </b>" + DepartmentName + "<br>";
                            }
                            var ManagerName = contact.ProfessionalInfo.ManagerName;
                            if (!string.IsNullOrEmpty(ManagerName))
                            {
                                str = str + "<b>ManagerName : </b>" + ManagerName + "<br>";
                            }
                            var OfficeLocation = contact.ProfessionalInfo.OfficeLocation;
                            if (!string.IsNullOrEmpty(OfficeLocation))
                            {
                                str = str + "<b>OfficeLocation : </b>" + OfficeLocation + "<br>";
                            }
                            var Profession = contact.ProfessionalInfo.Profession;
                            if (!string.IsNullOrEmpty(Profession))
                            {
                                str = str + "<b>Profession : </b>" + Profession + "<br>";
                            }
                            var Title = contact.ProfessionalInfo.Title;
                            if (!string.IsNullOrEmpty(Title))
                            {
                                str = str + "<b>Title : </b>" + Title + "<br>";
                            }
                            var Assistant = contact.ProfessionalInfo.Assistant;
                            if (!string.IsNullOrEmpty(Assistant))
                            {
                                str = str + "<b>Assistant : </b>" + Assistant + "<br>";
                            }
                            var PersonalHomePage = contact.PersonalInfo.PersonalHomePage;
                            if (!string.IsNullOrEmpty(PersonalHomePage))
                            {
                                str = str + "<b>PersonalHomePage : </b>" + PersonalHomePage + "<br>";
                            }
                            var BusinessHomePage = contact.PersonalInfo.BusinessHomePage;
                            if (!string.IsNullOrEmpty(BusinessHomePage))
                            {
                                str = str + "<b>BusinessHomePage : </b>" + BusinessHomePage + "<br>";
                            }
                            var SpouseName = contact.PersonalInfo.SpouseName;
                            if (!string.IsNullOrEmpty(SpouseName))
                            {
                                str = str + "<b>SpouseName : </b>" + SpouseName + "<br>";
                            }
                            // The home, work and other address blocks each read the same eight
                            // parts (address, city, country, country code, postal code, PO box,
                            // state or province, street), with labels prefixed by the block name.
                            var HomeAddressAddress = contact.PhysicalAddresses.HomeAddress.Address;
                            if (!string.IsNullOrEmpty(HomeAddressAddress))
                            {
                                str = str + "<b>HomeAddress_Address : </b>" + HomeAddressAddress + "<br>";
                            }
                            var HomeAddressCity = contact.PhysicalAddresses.HomeAddress.City;
                            if (!string.IsNullOrEmpty(HomeAddressCity))
                            {
                                str = str + "<b>HomeAddress_City : </b>" + HomeAddressCity + "<br>";
                            }
                            var HomeAddressCountry = contact.PhysicalAddresses.HomeAddress.Country;
                            if (!string.IsNullOrEmpty(HomeAddressCountry))
                            {
                                str = str + "<b>HomeAddress_Country : </b>" + HomeAddressCountry + "<br>";
                            }
                            var HomeAddressCountryCode = contact.PhysicalAddresses.HomeAddress.CountryCode;
                            if (!string.IsNullOrEmpty(HomeAddressCountryCode))
                            {
                                str = str + "<b>HomeAddress_CountryCode : </b>" + HomeAddressCountryCode + "<br>";
                            }
                            var HomeAddressPostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;
                            if (!string.IsNullOrEmpty(HomeAddressPostalCode))
                            {
                                str = str + "<b>HomeAddress_PostalCode : </b>" + HomeAddressPostalCode + "<br>";
                            }
                            var HomeAddressPostOfficeBox = contact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(HomeAddressPostOfficeBox))
                            {
                                str = str + "<b>HomeAddress_PostOfficeBox : </b>" + HomeAddressPostOfficeBox + "<br>";
                            }
                            var HomeAddressStateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(HomeAddressStateOrProvince))
                            {
                                str = str + "<b>HomeAddress_StateOrProvince : </b>" + HomeAddressStateOrProvince + "<br>";
                            }
                            var HomeAddressStreet = contact.PhysicalAddresses.HomeAddress.Street;
                            if (!string.IsNullOrEmpty(HomeAddressStreet))
                            {
                                str = str + "<b>HomeAddress_Street : </b>" + HomeAddressStreet + "<br>";
                            }

                            var WorkAddressAddress = contact.PhysicalAddresses.WorkAddress.Address;
                            if (!string.IsNullOrEmpty(WorkAddressAddress))
                            {
                                str = str + "<b>WorkAddress_Address : </b>" + WorkAddressAddress + "<br>";
                            }
                            var WorkAddressCity = contact.PhysicalAddresses.WorkAddress.City;
                            if (!string.IsNullOrEmpty(WorkAddressCity))
                            {
                                str = str + "<b>WorkAddress_City : </b>" + WorkAddressCity + "<br>";
                            }
                            var WorkAddressCountry = contact.PhysicalAddresses.WorkAddress.Country;
                            if (!string.IsNullOrEmpty(WorkAddressCountry))
                            {
                                str = str + "<b>WorkAddress_Country : </b>" + WorkAddressCountry + "<br>";
                            }
                            var WorkAddressCountryCode = contact.PhysicalAddresses.WorkAddress.CountryCode;
                            if (!string.IsNullOrEmpty(WorkAddressCountryCode))
                            {
                                str = str + "<b>WorkAddress_CountryCode : </b>" + WorkAddressCountryCode + "<br>";
                            }
                            var WorkAddressPostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode;
                            if (!string.IsNullOrEmpty(WorkAddressPostalCode))
                            {
                                str = str + "<b>WorkAddress_PostalCode : </b>" + WorkAddressPostalCode + "<br>";
                            }
                            var WorkAddressPostOfficeBox = contact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(WorkAddressPostOfficeBox))
                            {
                                str = str + "<b>WorkAddress_PostOfficeBox : </b>" + WorkAddressPostOfficeBox + "<br>";
                            }
                            var WorkAddressStateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(WorkAddressStateOrProvince))
                            {
                                str = str + "<b>WorkAddress_StateOrProvince : </b>" + WorkAddressStateOrProvince + "<br>";
                            }
                            var WorkAddressStreet = contact.PhysicalAddresses.WorkAddress.Street;
                            if (!string.IsNullOrEmpty(WorkAddressStreet))
                            {
                                str = str + "<b>WorkAddress_Street : </b>" + WorkAddressStreet + "<br>";
                            }
                            

                            var OtherAddressAddress = contact.PhysicalAddresses.OtherAddress.Address;
                            if (!string.IsNullOrEmpty(OtherAddressAddress))
                            {
                                str = str + "<b>OtherAddress_Address : </b>" + OtherAddressAddress + "<br>";
                            }
                            var OtherAddressCity = contact.PhysicalAddresses.OtherAddress.City;
                            if (!string.IsNullOrEmpty(OtherAddressCity))
                            {
                                str = str + "<b>OtherAddress_City : </b>" + OtherAddressCity + "<br>";
                            }
                            var OtherAddressCountry = contact.PhysicalAddresses.OtherAddress.Country;
                            if (!string.IsNullOrEmpty(OtherAddressCountry))
                            {
                                str = str + "<b>OtherAddress_Country : </b>" + OtherAddressCountry + "<br>";
                            }
                            var OtherAddressCountryCode = contact.PhysicalAddresses.OtherAddress.CountryCode;
                            if (!string.IsNullOrEmpty(OtherAddressCountryCode))
                            {
                                str = str + "<b>OtherAddress_CountryCode : </b>" + OtherAddressCountryCode + "<br>";
                            }
                            var OtherAddressPostalCode = contact.PhysicalAddresses.OtherAddress.PostalCode;
                            if (!string.IsNullOrEmpty(OtherAddressPostalCode))
                            {
                                str = str + "<b>OtherAddress_PostalCode : </b>" + OtherAddressPostalCode + "<br>";
                            }
                            var OtherAddressPostOfficeBox = contact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(OtherAddressPostOfficeBox))
                            {
                                str = str + "<b>OtherAddress_PostOfficeBox : </b>" + OtherAddressPostOfficeBox + "<br>";
                            }
                            var OtherAddressStateOrProvince = contact.PhysicalAddresses.OtherAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(OtherAddressStateOrProvince))
                            {
                                str = str + "<b>OtherAddress_StateOrProvince : </b>" + OtherAddressStateOrProvince + "<br>";
                            }
                            var OtherAddressStreet = contact.PhysicalAddresses.OtherAddress.Street;
                            if (!string.IsNullOrEmpty(OtherAddressStreet))
                            {
                                str = str + "<b>OtherAddress_Street : </b>" + OtherAddressStreet + "<br>";
                            }
                            // Up to three e-mail entries are listed, each with its display name
                            // and address as separate lines.
                            var Email1DisplayName = contact.ElectronicAddresses.Email1.DisplayName;
                            if (!string.IsNullOrEmpty(Email1DisplayName))
                            {
                                str = str + "<b>Email1_DisplayName : </b>" + Email1DisplayName + "<br>";
                            }
                            var Email1EmailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                            if (!string.IsNullOrEmpty(Email1EmailAddress))
                            {
                                str = str + "<b>Email1_EmailAddress : </b>" + Email1EmailAddress + "<br>";
                            }
                            var Email2DisplayName = contact.ElectronicAddresses.Email2.DisplayName;
                            if (!string.IsNullOrEmpty(Email2DisplayName))
                            {
                                str = str + "<b>Email2_DisplayName : </b>" + Email2DisplayName + "<br>";
                            }
                            var Email2EmailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                            if (!string.IsNullOrEmpty(Email2EmailAddress))
                            {
                                str = str + "<b>Email2_EmailAddress : </b>" + Email2EmailAddress + "<br>";
                            }
                            var Email3DisplayName = contact.ElectronicAddresses.Email3.DisplayName;
                            if (!string.IsNullOrEmpty(Email3DisplayName))
                            {
                                str = str + "<b>Email3_DisplayName : </b>" + Email3DisplayName + "<br>";
                            }
                            var Email3EmailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                            if (!string.IsNullOrEmpty(Email3EmailAddress))
                            {
                                str = str + "<b>Email3_EmailAddress : </b>" + Email3EmailAddress + "<br>";
                            }
                            var AssistantTelephoneNumber = contact.Telephones.AssistantTelephoneNumber;
                            if (!string.IsNullOrEmpty(AssistantTelephoneNumber))
                            {
                                str = str + "<b>AssistantTelephoneNumber : </b>" + AssistantTelephoneNumber + "<br>";
                            }
                            var Business2TelephoneNumber = contact.Telephones.Business2TelephoneNumber;
                            if (!string.IsNullOrEmpty(Business2TelephoneNumber))
                            {
                                str = str + "<b>Business2TelephoneNumber : </b>" + Business2TelephoneNumber + "<br>";
                            }
                            var BusinessTelephoneNumber = contact.Telephones.BusinessTelephoneNumber;
                            if (!string.IsNullOrEmpty(BusinessTelephoneNumber))
                            {
                                str = str + "<b>BusinessTelephoneNumber : </b>" + BusinessTelephoneNumber + "<br>";
                            }
                            var CallbackTelephoneNumber = contact.Telephones.CallbackTelephoneNumber;
                            if (!string.IsNullOrEmpty(CallbackTelephoneNumber))
                            {
                                str = str + "<b>CallbackTelephoneNumber : </b>" + CallbackTelephoneNumber + "<br>";
                            }
                            // The two fax numbers come from ElectronicAddresses, not from
                            // Telephones like the numbers around them.
                            var HomeFaxFaxNumber = contact.ElectronicAddresses.HomeFax.FaxNumber;
                            if (!string.IsNullOrEmpty(HomeFaxFaxNumber))
                            {
                                str = str + "<b>HomeFax_FaxNumber : </b>" + HomeFaxFaxNumber + "<br>";
                            }
                            var BusinessFaxFaxNumber = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                            if (!string.IsNullOrEmpty(BusinessFaxFaxNumber))
                            {
                                str = str + "<b>BusinessFax_FaxNumber : </b>" + BusinessFaxFaxNumber + "<br>";
                            }

                            var CarTelephoneNumber = contact.Telephones.CarTelephoneNumber;
                            if (!string.IsNullOrEmpty(CarTelephoneNumber))
                            {
                                str = str + "<b>CarTelephoneNumber : </b>" + CarTelephoneNumber + "<br>";
                            }
                            var CompanyMainTelephoneNumber = contact.Telephones.CompanyMainTelephoneNumber;
                            if (!string.IsNullOrEmpty(CompanyMainTelephoneNumber))
                            {
                                str = str + "<b>CompanyMainTelephoneNumber : </b>" + CompanyMainTelephoneNumber + "<br>";
                            }
                            var Home2TelephoneNumber = contact.Telephones.Home2TelephoneNumber;
                            if (!string.IsNullOrEmpty(Home2TelephoneNumber))
                            {
                                str = str + "<b>Home2TelephoneNumber : </b>" + Home2TelephoneNumber + "<br>";
                            }
                            var HomeTelephoneNumber = contact.Telephones.HomeTelephoneNumber;
                            if (!string.IsNullOrEmpty(HomeTelephoneNumber))
                            {
                                str = str + "<b>HomeTelephoneNumber : </b>" + HomeTelephoneNumber + "<br>";
                            }
                            var IsdnNumber = contact.Telephones.IsdnNumber;
                            if (!string.IsNullOrEmpty(IsdnNumber))
                            {
                                str = str + "<b>IsdnNumber : </b>" + IsdnNumber + "<br>";
                            }
                            var MobileTelephoneNumber = contact.Telephones.MobileTelephoneNumber;
                            if (!string.IsNullOrEmpty(MobileTelephoneNumber))
                            {
                                str = str + "<b>MobileTelephoneNumber : </b>" + MobileTelephoneNumber + "<br>";
                            }

                            var OtherTelephoneNumber = contact.Telephones.OtherTelephoneNumber;
                            if (!string.IsNullOrEmpty(OtherTelephoneNumber))
                            {
                                str = str + "<b>OtherTelephoneNumber : </b>" + OtherTelephoneNumber + "<br>";
                            }
                            var PagerTelephoneNumber = contact.Telephones.PagerTelephoneNumber;
                            if (!string.IsNullOrEmpty(PagerTelephoneNumber))
                            {
                                str = str + "<b>PagerTelephoneNumber : </b>" + PagerTelephoneNumber + "<br>";
                            }
                            var PrimaryTelephoneNumber = contact.Telephones.PrimaryTelephoneNumber;
                            if (!string.IsNullOrEmpty(PrimaryTelephoneNumber))
                            {
                                str = str + "<b>PrimaryTelephoneNumber : </b>" + PrimaryTelephoneNumber + "<br>";
                            }
                            var RadioTelephoneNumber = contact.Telephones.RadioTelephoneNumber;
                            if (!string.IsNullOrEmpty(RadioTelephoneNumber))
                            {
                                str = str + "<b>RadioTelephoneNumber : </b>" + RadioTelephoneNumber + "<br>";
                            }
                            var TelexNumber = contact.Telephones.TelexNumber;
                            if (!string.IsNullOrEmpty(TelexNumber))
                            {
                                str = str + "<b>TelexNumber : </b>" + TelexNumber + "<br>";
                            }
                            var TtyTddPhoneNumber = contact.Telephones.TtyTddPhoneNumber;
                            if (!string.IsNullOrEmpty(TtyTddPhoneNumber))
                            {
                                str = str + "<b>TtyTddPhoneNumber : </b>" + TtyTddPhoneNumber + "<br>";
                            }
                            var Initials = contact.NameInfo.Initials;
                            if (!string.IsNullOrEmpty(Initials))
                            {
                                str = str + "<b>Initials : </b>" + Initials + "<br>";
                            }
                            var Nickname = contact.NameInfo.Nickname;
                            if (!string.IsNullOrEmpty(Nickname))
                            {
                                str = str + "<b>Nickname : </b>" + Nickname + "<br>";
                            }

                            // tempPath is joined by plain concatenation, so it must end with a
                            // separator for left.html to land inside that folder. This path
                            // differs from Path.GetTempPath used for the body file, and the
                            // frameset below links the two by full path.
                            var tempPath1 = tempPath + "left.html";
                            if (File.Exists(tempPath1))
                            {
                                File.Delete(tempPath1);
                            }
                            // Written as UTF-8. The file holds only the field fragment with no
                            // html or body tags, and it is shown as the frame's content.
                            using (StreamWriter outputFile = new StreamWriter(tempPath1, false, Encoding.UTF8))
                            {
                                outputFile.Write(str);
                                outputFile.Close();
                            }


                            string filepath2 = "";
                            // The frameset gives the field list the left half and the body file
                            // the rest of the width. Both frame sources are raw local file paths,
                            // and the frameset file must be able to reach them.
                            String FrameStr = "<frameset cols=\"50%,*\">";
                            FrameStr += "<frame src=\"" + tempPath1 + "\">";
                            FrameStr += "<frame src=\"" + messageHtmlstr + "\">";
                            FrameStr += "</frameset>";
                            // A failure writing main.html is swallowed. filepath2 is already set
                            // by then, so the File.Exists check below is what keeps the browser
                            // from being sent to a missing file; in that case the browser keeps
                            // showing the previous item.
                            try
                            {
                                filepath2 = tempPath + "main.html";
                                if (File.Exists(filepath2))
                                {
                                    File.Delete(filepath2);
                                }
                                using (StreamWriter outputFile = new StreamWriter(filepath2, false, Encoding.UTF8))
                                {
                                    outputFile.Write(FrameStr);
                                    outputFile.Close();
                                }
                            }
                            catch
                            {
                            }
                            if (filepath2 != "")
                            {
                                if (File.Exists(filepath2))
                                {
                                    webBrowser1.Url = new Uri(filepath2);
                                }
                            }
                        }
                        else if (tempMMItem.MessageClass.ToLower().Contains("appointment"))
                        {
                            var str = "";
                            // Same layout as the contact branch, but the left frame lists start,
                            // end, location and subject. The cast to MapiCalendar throws for any
                            // other item type and is reported by the outer catch.
                            MapiCalendar appointment = (MapiCalendar)tempMMItem.ToMapiMessageItem();

                            var StartDate = appointment.StartDate.ToString();
                            if (!string.IsNullOrEmpty(StartDate))
                            {
                                str = str + "<b>StartDate : </b>" + StartDate + "<br>";
                            }
                            var EndDate = appointment.EndDate.ToString();
                            if (!string.IsNullOrEmpty(EndDate))
                            {
                                str = str + "<b>EndDate : </b>" + EndDate + "<br>";
                            }

                            if (appointment.Location != null)
                            {
                                var Location = appointment.Location;
                                if (!string.IsNullOrEmpty(Location))
                                {
                                    str = str + "<b>Location : </b>" + Location + "<br>";
                                }
                            }

                            if (appointment.Subject != null)
                            {
                                var tempsub = appointment.Subject;
                                if (!string.IsNullOrEmpty(tempsub))
                                {
                                    str = str + "<b>Subject : </b>" + tempsub + "<br>";
                                }
                            }
                            // left.html and main.html share their fixed names with the contact and
                            // task branches, so whichever item was shown last owns both files.
                            var tempPath1 = tempPath + "left.html";
                            if (File.Exists(tempPath1))
                            {
                                File.Delete(tempPath1);
                            }
                            using (StreamWriter outputFile = new StreamWriter(tempPath1, false, Encoding.UTF8))
                            {
                                outputFile.Write(str);
                                outputFile.Close();
                            }


                            string filepath2 = "";
                            String FrameStr = "<frameset cols=\"50%,*\">";
                            FrameStr += "<frame src=\"" + tempPath1 + "\">";
                            FrameStr += "<frame src=\"" + messageHtmlstr + "\">";
                            FrameStr += "</frameset>";
                            try
                            {
                                filepath2 = tempPath + "main.html";
                                if (File.Exists(filepath2))
                                {
                                    File.Delete(filepath2);
                                }
                                using (StreamWriter outputFile = new StreamWriter(filepath2, false, Encoding.UTF8))
                                {
                                    outputFile.Write(FrameStr);
                                    outputFile.Close();
                                }
                            }
                            catch
                            {
                            }
                            if (filepath2 != "")
                            {
                                if (File.Exists(filepath2))
                                {
                                    webBrowser1.Url = new Uri(filepath2);
                                }
                            }

                        }
                        else if (tempMMItem.MessageClass.ToLower().Contains("task"))
                        {
                            var str = "";
                            // Task items list start date, due date and subject in the left frame,
                            // then reuse the same left.html, main.html and frameset steps as the
                            // other typed branches.
                            MapiTask task = (MapiTask)tempMMItem.ToMapiMessageItem();

                            var StartDate = task.StartDate.ToString();
                            if (!string.IsNullOrEmpty(StartDate))
                            {
                                str = str + "<b>StartDate : </b>" + StartDate + "<br>";
                            }
                            var DueDate = task.DueDate.ToString();
                            if (!string.IsNullOrEmpty(DueDate))
                            {
                                str = str + "<b>DueDate : </b>" + DueDate + "<br>";
                            }
                            if (task.Subject != null)
                            {
                                var tempsub = task.Subject;
                                if (!string.IsNullOrEmpty(tempsub))
                                {
                                    str = str + "<b>Subject : </b>" + tempsub + "<br>";
                                }
                            }

                            var tempPath1 = tempPath + "left.html";
                            if (File.Exists(tempPath1))
                            {
                                File.Delete(tempPath1);
                            }
                            using (StreamWriter outputFile = new StreamWriter(tempPath1, false, Encoding.UTF8))
                            {
                                outputFile.Write(str);
                                outputFile.Close();
                            }


                            string filepath2 = "";
                            String FrameStr = "<frameset cols=\"50%,*\">";
                            FrameStr += "<frame src=\"" + tempPath1 + "\">";
                            FrameStr += "<frame src=\"" + messageHtmlstr + "\">";
                            FrameStr += "</frameset>";
                            try
                            {
                                filepath2 = tempPath + "main.html";
                                if (File.Exists(filepath2))
                                {
                                    File.Delete(filepath2);
                                }
                                using (StreamWriter outputFile = new StreamWriter(filepath2, false, Encoding.UTF8))
                                {
                                    outputFile.Write(FrameStr);
                                    outputFile.Close();
                                }
                            }
                            catch
                            {
                            }
                            if (filepath2 != "")
                            {
                                if (File.Exists(filepath2))
                                {
                                    webBrowser1.Url = new Uri(filepath2);
                                }
                            }
                        }
                        else
                        {
                            // Plain messages are shown from the body file alone, with no frameset.
                            // The browser is pointed at the file only if it was actually written.
                            if (messageHtmlstr != "")
                            {
                                if (File.Exists(messageHtmlstr))
                                {
                                    webBrowser1.Url = new Uri(messageHtmlstr);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown. The preview is not reset, so controls
                    // already updated keep the partial content.
                    MessageBox.Show(ex.Message);
                }
            }
        }



        /// <summary>
        /// Toolbar exit: ends the whole application, not only this form.
        /// </summary>
        private void toolStripExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Menu exit does the same as the toolbar exit button.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Reuses the toolbar's open handler with null sender and arguments, so that handler must
        /// not depend on either.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripOpen_Click(null, null);
        }
        /// <summary>
        /// Sets the shared pst field. A path that does not exist gets a new Unicode-format PST. An
        /// existing file is opened with FromFile; if that fails, the catch below creates a separate
        /// file whose name adds the current tick count before the extension. For example
        /// "out\a.pst" becomes "out\a" plus the ticks plus ".pst". The parameter named Path hides
        /// System.IO.Path, which is why the class is written out in full there.
        /// </summary>
        void CreatePST(string Path, string PSTStoreName)
        {
            if (!File.Exists(Path))
            {
                pst = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                try
                {
                    pst = PersonalStorage.FromFile(Path, true);
                }
                catch
                {
                    // The unreadable file is kept; the new store gets a name of its own.
                    pst = PersonalStorage.Create(System.IO.Path.ChangeExtension(Path, null) + DateTime.Now.Ticks.ToString() + ".pst", FileFormatVersion.Unicode);
                }
            }
            // The display name and the standard folders are set up only when a store name is
            // given. All seven CreatePredefinedFolder calls share one try, so the first one that
            // throws skips the rest and the error is swallowed.
            if (PSTStoreName != "")
            {
                pst.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    pst.CreatePredefinedFolder("Calendar", Aspose.Email.Storage.Pst.StandardIpmFolder.Appointment);
                    pst.CreatePredefinedFolder("Contacts", Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
                    pst.CreatePredefinedFolder("Journal", Aspose.Email.Storage.Pst.StandardIpmFolder.JournalEntry);
                    pst.CreatePredefinedFolder("Inbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Inbox);
                    pst.CreatePredefinedFolder("Outbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Outbox);
                    pst.CreatePredefinedFolder("Sent Items", Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems);
                    pst.CreatePredefinedFolder("Drafts", Aspose.Email.Storage.Pst.StandardIpmFolder.Drafts);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Disposes the shared store and swallows any exception, including the one from a null pst.
        /// The field is not cleared, so CreatePST must run again before the folder methods use pst.
        /// </summary>
        void ReleaseStore()
        {
            try
            {
                pst.Dispose();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Builds destinationPath\DestinationStoreName.pst. If that file exists, the current local
        /// time string is inserted before the extension with ':', '\', '/' and '?' removed; for
        /// example a time part "2:07:09 PM" becomes "20709 PM", and spaces are kept. The result
        /// depends on the machine's culture format. The timestamped name is returned without
        /// checking whether it exists.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string tempPst = destinationPath + "\\" + DestinationStoreName + ".pst";
            if (File.Exists(tempPst))
            {
                string tempTime = DateTime.Now.ToString();
                tempTime = tempTime.Replace(":", "");
                tempTime = tempTime.Replace("\\", "");
                tempTime = tempTime.Replace("/", "");
                tempTime = tempTime.Replace("?", "");
                tempPst = destinationPath + "\\" + DestinationStoreName + tempTime + ".pst";
            }
            return tempPst;
        }
        /// <summary>
        /// Turns FolderType into a folder class by keyword, then walks folderPath one
        /// backslash-separated name at a time from the store root, creating any missing level. The
        /// tests run in order calendar/appointment, journal/activity, task, note, contact. A type
        /// that matches none, such as "IPF.Note", or an empty type is passed on unchanged. pst must
        /// be set: the root is read before the loop's null check, so a null store throws to the
        /// caller.
        /// </summary>
        string AddFolderOSTPST(string folderPath, string FolderType)
        {

            // Split keeps empty entries, so a leading, trailing or doubled backslash yields an
            // empty name that is looked up and, if not found, added like any other level; a
            // failure there is swallowed by the catch below.
            string[] paths = folderPath.Split('\\');
            // Already-converted classes map to themselves, since "IPF.Appointment" lowercased
            // contains "appointment". A value such as "IPF.Note" matches none of the keywords and
            // is kept as given.
            if (FolderType == "Appointment" || FolderType.ToLower().Contains("calendar") || FolderType.ToLower().Contains("appointment"))
            {
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "Activity" || FolderType == "journal" || FolderType.ToLower().Contains("journal") || FolderType.ToLower().Contains("activity"))
            {
                FolderType = "IPF.Activity";
            }
            else if (FolderType == "Task" || FolderType == "task" || FolderType.ToLower().Contains("task"))
            {
                FolderType = "IPF.Task";
            }
            else if (FolderType == "Notes" || FolderType == "note" || FolderType.ToLower().Contains("stickynote"))
            {
                FolderType = "IPF.StickyNote";
            }
            else if (FolderType == "Contact" || FolderType == "contact" || FolderType.ToLower().Contains("contact"))
            {
                FolderType = "IPF.Contact";
            }
            FolderInfo curNodeTemp = pst.RootFolder;
            foreach (string sz in paths)
            {
                if (pst != null)
                {
                    try
                    {
                        IEnumerable<FolderInfo> fr = curNodeTemp.EnumerateFolders();
                        bool isExist = false;
                        // The name match is exact and case-sensitive. The loop does not stop at a
                        // match, so if several subfolders share the name the last one enumerated
                        // becomes the current folder.
                        foreach (FolderInfo sf in fr)
                        {

                            if (sf.DisplayName == sz)
                            {
                                isExist = true;
                                curNodeTemp = sf;

                            }
                        }
                        if (!isExist)
                        {
                            // Each missing part gets its own type, so one part's choice is not
                            // kept for the parts after it.
                            string szType = FolderType;
                            // "Top-of-Information" always gets IPF.Note. When no type was passed,
                            // the usual folder names pick their own class and any other name gets
                            // IPF.Note. Otherwise the normalised FolderType is used for every
                            // level that has to be created.
                            if (sz == "Top-of-Information")
                            {
                                szType = "IPF.Note";
                            }
                            else if (FolderType == "")
                            {
                                if (sz == "Inbox")
                                {
                                    szType = "IPF.Note";
                                }
                                else if (sz == "Contacts")
                                {
                                    szType = "IPF.Contact";
                                }
                                else if (sz == "Calendar")
                                {
                                    szType = "IPF.Appointment";
                                }
                                else if (sz == "Journal")
                                {
                                    szType = "IPF.Activity";
                                }
                                else if (sz == "Notes")
                                {
                                    szType = "IPF.StickyNote";
                                }
                                else if (sz == "Tasks")
                                {
                                    szType = "IPF.Task";
                                }
                                else
                                {
                                    szType = "IPF.Note";
                                }
                            }
                            // The new folder becomes the current one, so the next name in the path
                            // is created inside it.
                            curNodeTemp = curNodeTemp.AddSubFolder(sz, szType);

                        }

                    }
                    catch
                    {
                    }

                }
            }
            // Returns the full path of the deepest folder reached, which is the requested one
            // unless a level failed as described above.
            return curNodeTemp.RetrieveFullPath();
        }

        /// <summary>
        /// Same walk as AddFolderOSTPST, but missing levels are added without a folder class, and
        /// the folder reached is stored in the currentFolder field for later use. If the whole walk
        /// fails, for example because pst is null, currentFolder keeps its earlier value and that
        /// folder's path is returned. If currentFolder is also null, the final call throws to the
        /// caller.
        /// </summary>
        string initFolder(string FolderPath)
        {
            try
            {
                string[] paths = FolderPath.Split('\\');
                FolderInfo curNodeTemp = pst.RootFolder;
                foreach (string sz in paths)
                {
                    if (pst != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> fr = curNodeTemp.EnumerateFolders();
                            bool isExist = false;
                            foreach (FolderInfo sf in fr)
                            {

                                // As in AddFolderOSTPST, matching is exact, and the last of
                                // several same-named subfolders wins.
                                if (sf.DisplayName == sz)
                                {
                                    isExist = true;
                                    curNodeTemp = sf;

                                }
                            }
                            if (!isExist)
                            {
                                // Added with only a name, so the folder class is left to the
                                // library's default rather than chosen from the folder's name.
                                curNodeTemp = curNodeTemp.AddSubFolder(sz);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Set only after every level has been walked, so callers that read currentFolder
                // get the deepest folder reached, including any level that was skipped after a
                // failure.
                currentFolder = curNodeTemp;
            }
            catch { }

            return currentFolder.RetrieveFullPath();
        }

    }
}
