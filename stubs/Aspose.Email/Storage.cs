// Plain stand-in for Aspose.Email (which is not to be had): Aspose.Email.Storage.Pst.
// A "personal storage" here is one XML file of this stand-in's own format (XmlSerializer over
// StoreData / FolderData / ItemData below); it cannot read Outlook's binary PST or OST.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Ansi, Unicode }

    public enum StandardIpmFolder { Inbox, Outbox, SentItems, Drafts, Appointment, Contacts, JournalEntry }

    // The file's contents. Public only because XmlSerializer needs it so.
    [XmlRoot("PersonalStorage")]
    public class StoreData
    {
        [XmlAttribute("displayName")] public string DisplayName { get; set; }
        [XmlAttribute("nextId")] public int NextId { get; set; } = 1;
        [XmlElement("Folder")] public FolderData Root { get; set; }
    }

    public class FolderData
    {
        [XmlAttribute("id")] public string Id { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("class")] public string ContainerClass { get; set; } = "";
        [XmlElement("Item")] public List<ItemData> Items { get; set; } = new List<ItemData>();
        [XmlElement("Folder")] public List<FolderData> Folders { get; set; } = new List<FolderData>();
        [XmlIgnore] internal FolderData Parent;
    }

    public class ItemData
    {
        [XmlAttribute("id")] public string Id { get; set; }
        public MapiMessage Message { get; set; }
    }

    public sealed class PersonalStorage : IDisposable
    {
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(StoreData));
        readonly string path;
        readonly bool writable;
        bool disposed;
        internal readonly StoreData Data;

        PersonalStorage(string path, StoreData data, bool writable)
        {
            this.path = path;
            Data = data;
            this.writable = writable;
            LinkParents(data.Root, null);
        }

        public static PersonalStorage FromFile(string path) { return FromFile(path, false); }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            byte[] bytes = File.ReadAllBytes(path); // the file is closed again at once
            try
            {
                using (var reader = XmlReader.Create(new MemoryStream(bytes)))
                {
                    if (!Serializer.CanDeserialize(reader)) throw new InvalidDataException("wrong root element");
                    var data = (StoreData)Serializer.Deserialize(reader);
                    if (data.Root == null) throw new InvalidDataException("no root folder");
                    return new PersonalStorage(path, data, writable);
                }
            }
            catch (Exception e) when (e is XmlException || e is InvalidOperationException || e is InvalidDataException)
            {
                throw new InvalidDataException("'" + path + "' is not a personal storage this stand-in can read (" + e.Message + ")", e);
            }
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var data = new StoreData { DisplayName = "Personal Folders" };
            data.Root = new FolderData { Id = NewId(data), Name = "Top of Personal Folders" };
            var pst = new PersonalStorage(path, data, true);
            pst.Write();
            return pst;
        }

        public FolderInfo RootFolder { get { return new FolderInfo(this, Data.Root); } }

        public MessageStore Store { get { return new MessageStore(Data); } }

        public FolderInfo GetFolderById(byte[] entryId)
        {
            if (entryId == null) return null;
            string id = IdText(entryId);
            var found = AllFolders(Data.Root).FirstOrDefault(f => f.Id == id);
            return found == null ? null : new FolderInfo(this, found);
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return MapiMessage.Copy(messageInfo.Item.Message);
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            var existing = Data.Root.Folders.FirstOrDefault(f => f.Name == name);
            if (existing != null) return new FolderInfo(this, existing);
            string cls = kind == StandardIpmFolder.Appointment ? "IPF.Appointment"
                : kind == StandardIpmFolder.Contacts ? "IPF.Contact"
                : kind == StandardIpmFolder.JournalEntry ? "IPF.Journal" : "IPF.Note";
            return RootFolder.AddSubFolder(name, cls);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (writable) Write();
        }

        void Write()
        {
            var noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add("", "");
            using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), NewLineHandling = NewLineHandling.Entitize }))
                Serializer.Serialize(writer, Data, noNamespaces);
        }

        internal static string NewId(StoreData data) { return (data.NextId++).ToString("X8"); }

        internal static string IdText(byte[] id) { return BitConverter.ToString(id).Replace("-", ""); }

        internal static byte[] IdBytes(string id)
        {
            var bytes = new byte[id.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(id.Substring(2 * i, 2), 16);
            return bytes;
        }

        static IEnumerable<FolderData> AllFolders(FolderData folder)
        {
            yield return folder;
            foreach (var sub in folder.Folders)
                foreach (var f in AllFolders(sub)) yield return f;
        }

        static void LinkParents(FolderData folder, FolderData parent)
        {
            if (folder.Id == null || folder.Items.Any(i => i.Id == null || i.Message == null))
                throw new InvalidDataException("a folder or item without id or message");
            folder.Parent = parent;
            foreach (var sub in folder.Folders) LinkParents(sub, folder);
        }
    }

    public class MessageStore
    {
        readonly StoreData data;
        internal MessageStore(StoreData data) { this.data = data; }
        public void ChangeDisplayName(string displayName) { data.DisplayName = displayName; }
    }

    public class FolderInfo
    {
        readonly PersonalStorage owner;
        readonly FolderData data;

        internal FolderInfo(PersonalStorage owner, FolderData data) { this.owner = owner; this.data = data; }

        public string DisplayName { get { return data.Name; } }
        public string ContainerClass { get { return data.ContainerClass; } }
        public int ContentCount { get { return data.Items.Count; } }
        public bool HasSubFolders { get { return data.Folders.Count > 0; } }
        public byte[] EntryId { get { return PersonalStorage.IdBytes(data.Id); } }

        public FolderInfoCollection GetSubFolders() { return new FolderInfoCollection(EnumerateFolders().ToList()); }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return data.Folders.ToList().Select(f => new FolderInfo(owner, f));
        }

        public MessageInfoCollection GetContents()
        {
            return new MessageInfoCollection(data.Items.Select(i => new MessageInfo(i)).ToList());
        }

        public MessageInfoCollection GetContents(bool unused) { return GetContents(); }

        public string RetrieveFullPath()
        {
            var names = new List<string>();
            for (var f = data; f != null; f = f.Parent) names.Insert(0, f.Name);
            return string.Join("\\", names);
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, string.IsNullOrEmpty(data.ContainerClass) ? "IPF.Note" : data.ContainerClass);
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("A folder needs a name.", "name");
            if (data.Folders.Any(f => f.Name == name))
                throw new InvalidOperationException("Folder '" + name + "' already exists in '" + RetrieveFullPath() + "'.");
            var folder = new FolderData { Id = PersonalStorage.NewId(owner.Data), Name = name, ContainerClass = containerClass ?? "", Parent = data };
            data.Folders.Add(folder);
            return new FolderInfo(owner, folder);
        }

        public string AddMessage(MapiMessage message)
        {
            var item = new ItemData { Id = PersonalStorage.NewId(owner.Data), Message = MapiMessage.Copy(message) };
            data.Items.Add(item);
            return item.Id;
        }
    }

    public class FolderInfoCollection : ReadOnlyCollection<FolderInfo>
    {
        internal FolderInfoCollection(IList<FolderInfo> list) : base(list) { }
    }

    public class MessageInfo
    {
        internal readonly ItemData Item;
        internal MessageInfo(ItemData item) { Item = item; }
        public byte[] EntryId { get { return PersonalStorage.IdBytes(Item.Id); } }
        public string EntryIdString { get { return Item.Id; } }
        public string Subject { get { return Item.Message.Subject; } }
        public string MessageClass { get { return Item.Message.MessageClass; } }
    }

    public class MessageInfoCollection : ReadOnlyCollection<MessageInfo>
    {
        internal MessageInfoCollection(IList<MessageInfo> list) : base(list) { }
    }
}
