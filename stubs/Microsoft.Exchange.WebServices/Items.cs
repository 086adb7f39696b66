// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) and the Exchange server
// behind it. Mailboxes are kept as folder trees on this machine: <root>/<host of Url>/<mailbox SMTP>/,
// where <root> is the environment variable EWS_STANDIN_ROOT (default: <temp>/ews-standin).
// This file: items. Saving an item writes a file into its folder's directory: an e-mail with MIME
// content becomes an .eml, everything else a readable text file of the fields that were set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType { HTML, Text }
    public enum MapiPropertyType { Binary, Boolean, Currency, Double, Float, Integer, Long, Short, String, SystemTime, CLSID, Object, Null, Error, ApplicationTime }
    public enum FileAsMapping { None, SurnameCommaGivenName, GivenNameSpaceSurname, Company, SurnameCommaGivenNameCompany, CompanySurnameGivenName, SurnameGivenName, SurnameGivenNameCompany, DisplayName }
    public enum PhysicalAddressKey { Business, Home, Other }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax,
        HomePhone, HomePhone2, Isdn, MobilePhone, OtherFax, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public class MessageBody
    {
        public MessageBody() { }
        public MessageBody(string text) : this(BodyType.HTML, text) { }
        public MessageBody(BodyType bodyType, string text) { BodyType = bodyType; Text = text; }
        public BodyType BodyType { get; set; }
        public string Text { get; set; }
        public static implicit operator MessageBody(string textBody) => new MessageBody(BodyType.HTML, textBody);
        public static implicit operator string(MessageBody messageBody) => messageBody?.Text;
        public override string ToString() => Text ?? "";
    }

    public class MimeContent
    {
        public MimeContent() { }
        public MimeContent(string characterSet, byte[] content) { CharacterSet = characterSet; Content = content; }
        public string CharacterSet { get; set; }
        public byte[] Content { get; set; }
    }

    public sealed class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType) { Tag = tag; MapiType = mapiType; }
        public int? Tag { get; }
        public MapiPropertyType MapiType { get; }
        public override string ToString() => $"0x{Tag:X4} ({MapiType})";
    }

    public abstract class Attachment
    {
        public string Name { get; set; }
    }

    public sealed class FileAttachment : Attachment
    {
        internal FileAttachment(string name, byte[] content) { Name = name; Content = content; }
        public byte[] Content { get; }
    }

    public sealed class AttachmentCollection : List<Attachment>
    {
        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            var attachment = new FileAttachment(name, content ?? new byte[0]);
            Add(attachment);
            return attachment;
        }
    }

    public class EmailAddress
    {
        public EmailAddress() { }
        public EmailAddress(string smtpAddress) { Address = smtpAddress; }
        public EmailAddress(string name, string smtpAddress) { Name = name; Address = smtpAddress; }
        public string Name { get; set; }
        public string Address { get; set; }
        public override string ToString() => string.IsNullOrEmpty(Name) ? Address ?? "" : $"{Name} <{Address}>";
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    // Keyed entries of a contact (addresses, e-mails, phones), listed in the order they were set.
    public class KeyedEntries<TKey, TValue>
    {
        readonly List<KeyValuePair<TKey, TValue>> entries = new List<KeyValuePair<TKey, TValue>>();
        public TValue this[TKey key]
        {
            get { TryGetValue(key, out var v); return v; }
            set { entries.RemoveAll(e => e.Key.Equals(key)); entries.Add(new KeyValuePair<TKey, TValue>(key, value)); }
        }
        public bool Contains(TKey key) => entries.Any(e => e.Key.Equals(key));
        public bool TryGetValue(TKey key, out TValue value)
        {
            foreach (var e in entries) if (e.Key.Equals(key)) { value = e.Value; return true; }
            value = default(TValue);
            return false;
        }
        internal IEnumerable<KeyValuePair<TKey, TValue>> Entries => entries;
    }

    public sealed class PhysicalAddressDictionary : KeyedEntries<PhysicalAddressKey, PhysicalAddressEntry> { }
    public sealed class EmailAddressDictionary : KeyedEntries<EmailAddressKey, EmailAddress> { }
    public sealed class PhoneNumberDictionary : KeyedEntries<PhoneNumberKey, string> { }

    public abstract class Item
    {
        readonly List<KeyValuePair<ExtendedPropertyDefinition, object>> extended = new List<KeyValuePair<ExtendedPropertyDefinition, object>>();

        /// <summary>
        /// A null service is accepted here and fails only at Save, while the real item constructor
        /// rejects it at once.
        /// </summary>
        protected Item(ExchangeService service) { Service = service; }
        public ExchangeService Service { get; }
        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public string ItemClass { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            if (extendedPropertyDefinition == null) throw new ArgumentNullException(nameof(extendedPropertyDefinition));
            extended.RemoveAll(p => p.Key.Tag == extendedPropertyDefinition.Tag);
            extended.Add(new KeyValuePair<ExtendedPropertyDefinition, object>(extendedPropertyDefinition, value));
        }

        /// <summary>
        /// Nothing is sent to a server. Each call writes a new file named with a fresh GUID, so
        /// saving the same item twice leaves two files.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            if (Service == null) throw new InvalidOperationException("This item is not attached to an ExchangeService.");
            Write(Service.FolderPath(parentFolderId));
        }

        internal abstract string FilePrefix { get; }
        protected virtual void AddFields(List<string> lines) { }

        internal virtual void Write(string dir) => WriteText(dir, FilePrefix + "-" + Guid.NewGuid().ToString("N") + ".txt", true);

        // "Field: value" lines for everything that was set, then the body after a blank line.
        protected void WriteText(string dir, string fileName, bool withBody)
        {
            var lines = new List<string>();
            Add(lines, "ItemClass", ItemClass);
            Add(lines, "Subject", Subject);
            AddFields(lines);
            foreach (var a in Attachments)
                Add(lines, "Attachment", a is FileAttachment f ? $"{a.Name} ({f.Content.Length} bytes)" : a.Name);
            foreach (var p in extended)
                Add(lines, "ExtendedProperty " + p.Key, p.Value is byte[] b ? BitConverter.ToString(b) : Convert.ToString(p.Value));
            if (withBody && Body?.Text != null)
            {
                Add(lines, "BodyType", Body.BodyType.ToString());
                lines.Add("");
                lines.Add(Body.Text);
            }
            if (lines.Count == 0 && !withBody) return;
            using (var stream = new FileStream(Path.Combine(dir, fileName), FileMode.CreateNew))
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                foreach (string line in lines) writer.WriteLine(line);
        }

        protected static void Add(List<string> lines, string name, object value)
        {
            if (value == null) return;
            string text = value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : value.ToString();
            lines.Add(name + ": " + text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", " / "));
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service) { }
        public MimeContent MimeContent { get; set; }

        internal override string FilePrefix => ItemClass == "IPM.StickyNote" ? "note" : "message";

        // With MIME content the message is stored as-is in an .eml; any other set fields and extended
        // properties go into a side file "<name>.properties.txt".
        internal override void Write(string dir)
        {
            // The MIME bytes are written unparsed, so Subject, Body and the other properties get
            // no values from them, unlike the real service, which builds the item from the MIME
            // content.
            if (MimeContent?.Content == null) { base.Write(dir); return; }
            string name = FilePrefix + "-" + Guid.NewGuid().ToString("N");
            using (var stream = new FileStream(Path.Combine(dir, name + ".eml"), FileMode.CreateNew))
                stream.Write(MimeContent.Content, 0, MimeContent.Content.Length);
            WriteText(dir, name + ".properties.txt", false);
        }
    }

    public class Contact : Item
    {
        FileAsMapping? fileAsMapping;

        public Contact(ExchangeService service) : base(service) { }
        internal override string FilePrefix => "contact";

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public string Alias { get; set; }
        public FileAsMapping FileAsMapping { get => fileAsMapping ?? FileAsMapping.None; set => fileAsMapping = value; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();

        protected override void AddFields(List<string> lines)
        {
            Add(lines, "DisplayName", DisplayName);
            Add(lines, "GivenName", GivenName);
            Add(lines, "MiddleName", MiddleName);
            Add(lines, "Surname", Surname);
            Add(lines, "Initials", Initials);
            Add(lines, "NickName", NickName);
            Add(lines, "Alias", Alias);
            Add(lines, "FileAsMapping", fileAsMapping);
            Add(lines, "CompanyName", CompanyName);
            Add(lines, "Department", Department);
            Add(lines, "Manager", Manager);
            Add(lines, "OfficeLocation", OfficeLocation);
            Add(lines, "Profession", Profession);
            Add(lines, "JobTitle", JobTitle);
            Add(lines, "AssistantName", AssistantName);
            Add(lines, "BusinessHomePage", BusinessHomePage);
            Add(lines, "SpouseName", SpouseName);
            foreach (var e in PhysicalAddresses.Entries)
            {
                if (e.Value == null) continue;
                string key = "PhysicalAddresses[" + e.Key + "].";
                Add(lines, key + "Street", e.Value.Street);
                Add(lines, key + "City", e.Value.City);
                Add(lines, key + "State", e.Value.State);
                Add(lines, key + "PostalCode", e.Value.PostalCode);
                Add(lines, key + "CountryOrRegion", e.Value.CountryOrRegion);
            }
            foreach (var e in EmailAddresses.Entries)
                if (e.Value != null && (e.Value.Name != null || e.Value.Address != null))
                    Add(lines, "EmailAddresses[" + e.Key + "]", e.Value);
            foreach (var e in PhoneNumbers.Entries)
                Add(lines, "PhoneNumbers[" + e.Key + "]", e.Value);
        }
    }

    public class Appointment : Item
    {
        DateTime? start, end;

        public Appointment(ExchangeService service) : base(service) { }
        internal override string FilePrefix => "appointment";

        public DateTime Start { get => start ?? default(DateTime); set => start = value; }
        public DateTime End { get => end ?? default(DateTime); set => end = value; }
        public string Location { get; set; }

        protected override void AddFields(List<string> lines)
        {
            Add(lines, "Start", start);
            Add(lines, "End", end);
            Add(lines, "Location", Location);
        }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }
        internal override string FilePrefix => "task";

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }

        protected override void AddFields(List<string> lines)
        {
            Add(lines, "StartDate", StartDate);
            Add(lines, "DueDate", DueDate);
        }
    }
}
