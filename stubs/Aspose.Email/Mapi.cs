// Plain stand-in for Aspose.Email (which is not to be had): Aspose.Email.Mapi.
// MapiMessage is the item kept in the stand-in's XML store; a contact, appointment or task item
// carries its details in an optional Contact / Calendar / Task part. Writers are in Writers.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem { }

    public enum BodyContentType { PlainText, Html, Rtf }

    public enum MapiRecipientType { MAPI_TO, MAPI_CC, MAPI_BCC }

    public enum ContactSaveFormat { VCard }

    public class MapiRecipient
    {
        [XmlAttribute] public MapiRecipientType RecipientType { get; set; }
        [XmlAttribute] public string DisplayName { get; set; }
        [XmlAttribute] public string EmailAddress { get; set; }
    }

    public class MapiAttachment
    {
        [XmlAttribute] public string FileName { get; set; }
        [XmlText] public byte[] BinaryData { get; set; }
    }

    public class MapiMessage : IMapiMessageItem
    {
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(MapiMessage));

        public string MessageClass { get; set; } = "IPM.Note";
        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public BodyContentType BodyType { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string BodyRtf { get; set; }
        [XmlArrayItem("Recipient")] public List<MapiRecipient> Recipients { get; set; } = new List<MapiRecipient>();
        [XmlArrayItem("Attachment")] public List<MapiAttachment> Attachments { get; set; } = new List<MapiAttachment>();
        // The details of a contact, appointment or task item; null for other items.
        public MapiContact Contact { get; set; }
        public MapiCalendar Calendar { get; set; }
        public MapiTask Task { get; set; }

        public IMapiMessageItem ToMapiMessageItem()
        {
            MapiItem item = (MapiItem)Contact ?? (MapiItem)Calendar ?? Task;
            if (item == null) return this;
            item.Subject = Subject;
            item.Body = Body;
            item.Attachments = Attachments;
            return item;
        }

        public void Save(string path) { Writers.WriteMsg(this, path); }

        public void Save(string path, SaveOptions options) { Writers.Write(this, path, options.SaveType); }

        // An independent deep copy (through the same serializer the store uses).
        internal static MapiMessage Copy(MapiMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            var buffer = new MemoryStream(); // CR is written as &#xD; so that CRLF bodies keep their CR
            using (var writer = XmlWriter.Create(buffer, new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize }))
                Serializer.Serialize(writer, message);
            buffer.Position = 0;
            using (var reader = XmlReader.Create(buffer))
                return (MapiMessage)Serializer.Deserialize(reader);
        }
    }

    // What contacts, appointments and tasks share; subject, body and attachments live on the message.
    public abstract class MapiItem : IMapiMessageItem
    {
        [XmlIgnore] public string Subject { get; set; }
        [XmlIgnore] public string Body { get; set; }
        [XmlIgnore] public List<MapiAttachment> Attachments { get; set; } = new List<MapiAttachment>();
    }

    public class MapiCalendar : MapiItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public void Save(string path, AppointmentSaveFormat format) { Writers.WriteIcs(this, path); }
    }

    public class MapiTask : MapiItem
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
    }

    public class MapiContact : MapiItem
    {
        public ContactNameInfo NameInfo { get; set; } = new ContactNameInfo();
        public ContactProfessionalInfo ProfessionalInfo { get; set; } = new ContactProfessionalInfo();
        public ContactPersonalInfo PersonalInfo { get; set; } = new ContactPersonalInfo();
        public ContactPhysicalAddresses PhysicalAddresses { get; set; } = new ContactPhysicalAddresses();
        public ContactElectronicAddresses ElectronicAddresses { get; set; } = new ContactElectronicAddresses();
        public ContactTelephones Telephones { get; set; } = new ContactTelephones();
        public void Save(string path, ContactSaveFormat format) { Writers.WriteVCard(this, path); }
    }

    public class ContactNameInfo
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class ContactProfessionalInfo
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class ContactPersonalInfo
    {
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class ContactPhysicalAddresses
    {
        public ContactPhysicalAddress HomeAddress { get; set; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress WorkAddress { get; set; } = new ContactPhysicalAddress();
        public ContactPhysicalAddress OtherAddress { get; set; } = new ContactPhysicalAddress();
    }

    public class ContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostOfficeBox { get; set; }
    }

    public class ContactElectronicAddresses
    {
        public ContactElectronicAddress Email1 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email2 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress Email3 { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress HomeFax { get; set; } = new ContactElectronicAddress();
        public ContactElectronicAddress BusinessFax { get; set; } = new ContactElectronicAddress();
    }

    public class ContactElectronicAddress
    {
        [XmlAttribute] public string DisplayName { get; set; }
        [XmlAttribute] public string EmailAddress { get; set; }
        [XmlAttribute] public string FaxNumber { get; set; }
    }

    public class ContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Ics }
}
