// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) and the Exchange server
// behind it. Mailboxes are kept as folder trees on this machine: <root>/<host of Url>/<mailbox SMTP>/,
// where <root> is the environment variable EWS_STANDIN_ROOT (default: <temp>/ews-standin).
// This file: the service, credentials, folders and name resolution.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }
    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }
    public enum BasePropertySet { IdOnly, FirstClassProperties }
    public enum ResolveNameSearchLocation { DirectoryOnly, DirectoryThenContacts, ContactsOnly, ContactsThenDirectory }
    public enum WellKnownFolderName
    {
        Calendar, Contacts, DeletedItems, Drafts, Inbox, Journal, Notes, Outbox, SentItems, Tasks,
        MsgFolderRoot, Root, JunkEmail
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message) { }
    }

    public abstract class ExchangeCredentials
    {
        internal abstract bool IsComplete { get; }
    }

    public sealed class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(string username, string password) { User = username; Password = password; }
        internal string User { get; }
        internal string Password { get; }
        internal override bool IsComplete => !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password);
    }

    public sealed class OAuthCredentials : ExchangeCredentials
    {
        public OAuthCredentials(string token) { Token = token; }
        internal string Token { get; }
        internal override bool IsComplete => !string.IsNullOrEmpty(Token);
    }

    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id) { IdType = idType; Id = id; }
        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
    }

    public class PropertySet
    {
        public PropertySet(BasePropertySet basePropertySet) { BasePropertySet = basePropertySet; }
        public BasePropertySet BasePropertySet { get; set; }
    }

    public class NameResolution
    {
        internal NameResolution(EmailAddress mailbox, Contact contact) { Mailbox = mailbox; Contact = contact; }
        public EmailAddress Mailbox { get; }
        public Contact Contact { get; }
    }

    public sealed class NameResolutionCollection : IEnumerable<NameResolution>
    {
        readonly List<NameResolution> items;
        internal NameResolutionCollection(List<NameResolution> items) { this.items = items; }
        public int Count => items.Count;
        public NameResolution this[int index] => items[index];
        public IEnumerator<NameResolution> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A folder id is either a well-known name (resolved against the mailbox) or a path of directory
    // names relative to the mailbox directory, separated by '/'.
    public sealed class FolderId
    {
        public FolderId(WellKnownFolderName folderName) { FolderName = folderName; }
        public FolderId(string uniqueId) { UniqueId = uniqueId ?? throw new ArgumentNullException(nameof(uniqueId)); }
        public WellKnownFolderName? FolderName { get; }
        public string UniqueId { get; }
        public static implicit operator FolderId(WellKnownFolderName folderName) => new FolderId(folderName);
        public override string ToString() => FolderName?.ToString() ?? UniqueId;
    }

    public class FolderView
    {
        public FolderView(int pageSize) { PageSize = pageSize; }
        public int PageSize { get; set; }
        public int Offset { get; set; }
    }

    public sealed class FindFoldersResults : IEnumerable<Folder>
    {
        internal FindFoldersResults(List<Folder> folders, int total, bool more) { Folders = folders; TotalCount = total; MoreAvailable = more; }
        public List<Folder> Folders { get; }
        public int TotalCount { get; }
        public bool MoreAvailable { get; }
        public IEnumerator<Folder> GetEnumerator() => Folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Folder
    {
        public Folder(ExchangeService service) { Service = service ?? throw new ArgumentNullException(nameof(service)); }
        public ExchangeService Service { get; }
        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            if (service == null) throw new ArgumentNullException(nameof(service));
            string dir = service.FolderPath(id);
            string name = id.FolderName == null ? Path.GetFileName(dir)
                : WellKnown.DisplayName(id.FolderName.Value) ?? "Top of Information Store";
            return new Folder(service) { Id = id, DisplayName = name, FolderClass = ExchangeService.ReadFolderClass(dir) };
        }

        // Creates the folder as a subdirectory of the parent and records its class.
        public void Save(FolderId parentFolderId)
        {
            if (Id != null) throw new InvalidOperationException("This folder has already been saved.");
            string parentDir = Service.FolderPath(parentFolderId);
            string name = ExchangeService.CheckName(DisplayName);
            string dir = Path.Combine(parentDir, name);
            if (Directory.Exists(dir)) throw new InvalidOperationException("A folder with the specified name already exists.");
            Directory.CreateDirectory(dir);
            if (!string.IsNullOrEmpty(FolderClass)) File.WriteAllText(Path.Combine(dir, ExchangeService.ClassFile), FolderClass);
            Id = new FolderId(ExchangeService.ChildId(Service.RelativePath(parentFolderId), name));
        }

        internal static Folder Found(ExchangeService service, string dir, string relativeId) =>
            new Folder(service) { Id = new FolderId(relativeId), DisplayName = Path.GetFileName(dir), FolderClass = ExchangeService.ReadFolderClass(dir) };
    }

    static class WellKnown
    {
        static readonly Dictionary<WellKnownFolderName, string[]> map = new Dictionary<WellKnownFolderName, string[]>
        {
            { WellKnownFolderName.Inbox, new[] { "Inbox", "IPF.Note" } },
            { WellKnownFolderName.Contacts, new[] { "Contacts", "IPF.Contact" } },
            { WellKnownFolderName.Calendar, new[] { "Calendar", "IPF.Appointment" } },
            { WellKnownFolderName.Tasks, new[] { "Tasks", "IPF.Task" } },
            { WellKnownFolderName.Notes, new[] { "Notes", "IPF.StickyNote" } },
            { WellKnownFolderName.Journal, new[] { "Journal", "IPF.Journal" } },
            { WellKnownFolderName.SentItems, new[] { "Sent Items", "IPF.Note" } },
            { WellKnownFolderName.DeletedItems, new[] { "Deleted Items", "IPF.Note" } },
            { WellKnownFolderName.Drafts, new[] { "Drafts", "IPF.Note" } },
            { WellKnownFolderName.Outbox, new[] { "Outbox", "IPF.Note" } },
            { WellKnownFolderName.JunkEmail, new[] { "Junk Email", "IPF.Note" } },
        };
        // null for MsgFolderRoot and Root, which are the mailbox directory itself.
        internal static string DisplayName(WellKnownFolderName name) => map.TryGetValue(name, out var v) ? v[0] : null;
        internal static string FolderClass(WellKnownFolderName name) => map.TryGetValue(name, out var v) ? v[1] : null;
    }

    public class ExchangeService
    {
        const string Unauthorized = "The request failed. The remote server returned an error: (401) Unauthorized.";
        internal const string ClassFile = ".folderclass";

        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1) { }
        public ExchangeService(ExchangeVersion requestedServerVersion) { RequestedServerVersion = requestedServerVersion; }

        public ExchangeVersion RequestedServerVersion { get; }
        public ExchangeCredentials Credentials { get; set; }
        public Uri Url { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public IDictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            string dir = FolderPath(parentFolderId);
            string rel = RelativePath(parentFolderId);
            var all = Directory.GetDirectories(dir).OrderBy(d => Path.GetFileName(d), StringComparer.OrdinalIgnoreCase).ToList();
            var page = all.Skip(Math.Max(0, view.Offset)).Take(Math.Max(0, view.PageSize))
                .Select(d => Folder.Found(this, d, ChildId(rel, Path.GetFileName(d)))).ToList();
            return new FindFoldersResults(page, all.Count, Math.Max(0, view.Offset) + page.Count < all.Count);
        }

        // Lists the mailboxes kept under this host whose address starts with the given text
        // (an "SMTP:" prefix is ignored, so "SMTP:" alone lists them all).
        public NameResolutionCollection ResolveName(string nameToResolve, ResolveNameSearchLocation searchScope,
            bool returnContactDetails, PropertySet contactDataPropertySet)
        {
            CheckAccess();
            if (MailboxAddress() != null) MailboxDirectory();
            string prefix = (nameToResolve ?? "").Trim();
            if (prefix.StartsWith("SMTP:", StringComparison.OrdinalIgnoreCase)) prefix = prefix.Substring(5);
            var found = new List<NameResolution>();
            if (Directory.Exists(HostDirectory))
                foreach (string dir in Directory.GetDirectories(HostDirectory).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    string address = Path.GetFileName(dir);
                    if (!address.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) continue;
                    int at = address.IndexOf('@');
                    string alias = at > 0 ? address.Substring(0, at) : address;
                    Contact contact = returnContactDetails ? new Contact(this) { Alias = alias, DisplayName = alias } : null;
                    found.Add(new NameResolution(new EmailAddress(alias, address), contact));
                }
            return new NameResolutionCollection(found);
        }

        // ---- the "server" side ----

        internal static string Root
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("EWS_STANDIN_ROOT");
                return string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "ews-standin") : env;
            }
        }

        internal string HostDirectory =>
            Path.Combine(Root, CheckName(string.IsNullOrEmpty(Url.Host) ? "localhost" : Url.Host.ToLowerInvariant()));

        internal void CheckAccess()
        {
            if (Url == null) throw new InvalidOperationException("The Url property on the ExchangeService object must be set.");
            if (Credentials == null || !Credentials.IsComplete) throw new ServiceRequestException(Unauthorized);
        }

        string MailboxAddress()
        {
            string address = ImpersonatedUserId?.Id;
            if (string.IsNullOrWhiteSpace(address) && HttpHeaders.TryGetValue("X-AnchorMailbox", out var anchor)) address = anchor;
            if (string.IsNullOrWhiteSpace(address)) address = (Credentials as WebCredentials)?.User;
            return string.IsNullOrWhiteSpace(address) ? null : address.Trim().ToLowerInvariant();
        }

        internal string MailboxDirectory()
        {
            CheckAccess();
            string address = MailboxAddress()
                ?? throw new ServiceRequestException("The request failed. No mailbox was given (impersonated user, X-AnchorMailbox header or user name).");
            string dir = Path.Combine(HostDirectory, CheckName(address));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Directory of a folder; well-known folders are created on first use.
        internal string FolderPath(FolderId id)
        {
            if (id == null) throw new ArgumentNullException(nameof(id));
            string mailbox = MailboxDirectory();
            string rel = RelativePath(id);
            if (rel.Length == 0) return mailbox;
            string dir = Path.Combine(new[] { mailbox }.Concat(rel.Split('/').Select(CheckName)).ToArray());
            if (Directory.Exists(dir)) return dir;
            if (id.FolderName == null) throw new InvalidOperationException("The specified folder could not be found in the store.");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, ClassFile), WellKnown.FolderClass(id.FolderName.Value));
            return dir;
        }

        internal string RelativePath(FolderId id) =>
            id.FolderName != null ? WellKnown.DisplayName(id.FolderName.Value) ?? "" : id.UniqueId.Trim('/');

        internal static string ChildId(string parent, string name) => parent.Length == 0 ? name : parent + "/" + name;

        internal static string ReadFolderClass(string dir)
        {
            string file = Path.Combine(dir, ClassFile);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        // A folder or mailbox name must be a single, plain directory name.
        internal static string CheckName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new InvalidOperationException("The folder name must not be empty.");
            var invalid = Path.GetInvalidFileNameChars();
            string safe = new string(name.Select(c => invalid.Contains(c) || c == '/' ? '_' : c).ToArray());
            if (safe == "." || safe == ".." || safe == ClassFile) throw new InvalidOperationException("The folder name '" + name + "' is not allowed.");
            return safe;
        }
    }
}
