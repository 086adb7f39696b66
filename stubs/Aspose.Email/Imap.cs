// Plain stand-in for Aspose.Email (which is not to be had): Aspose.Email.Clients and .Clients.Imap.
// ImapClient hands everything on to MailKit's IMAP client: it connects and signs in when made,
// lists and creates folders, and appends MIME messages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { None, Auto, SSLExplicit, SSLImplicit }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(string name) { Name = name; }
        public string Name { get; }
    }

    public class ImapFolderInfoCollection : ReadOnlyCollection<ImapFolderInfo>
    {
        internal ImapFolderInfoCollection(IList<ImapFolderInfo> list) : base(list) { }
    }

    public class ImapClient : IDisposable
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public ImapClient(string host, int port, string username, string password, SecurityOptions securityOptions)
        {
            var socket = securityOptions == SecurityOptions.None ? SecureSocketOptions.None
                : securityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect
                : securityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
                : SecureSocketOptions.Auto;
            try
            {
                client.Connect(host, port, socket);
                client.Authenticate(username, password);
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        public ImapFolderInfoCollection ListFolders()
        {
            var folders = client.GetFolders(client.PersonalNamespaces[0]);
            return new ImapFolderInfoCollection(folders.Where(f => !string.IsNullOrEmpty(f.FullName))
                .Select(f => new ImapFolderInfo(f.FullName)).ToList());
        }

        // "Inbox/Projects" (or the server's own separator) means Projects inside Inbox; parents come first.
        public void CreateFolder(string folderName) { Walk(folderName, true); }

        public string AppendMessage(string folder, MailMessage message)
        {
            UniqueId? uid = Walk(folder, false).Append(message.Mime);
            return uid.HasValue ? uid.Value.Id.ToString() : "";
        }

        // Finds the folder level by level from the personal namespace, creating missing levels if asked.
        IMailFolder Walk(string name, bool create)
        {
            var folder = client.GetFolder(client.PersonalNamespaces[0]);
            foreach (var part in Parts(name, folder.DirectorySeparator))
            {
                // INBOX is the one name servers treat case-insensitively.
                var comparison = folder.IsNamespace && part.Equals("INBOX", StringComparison.OrdinalIgnoreCase)
                    ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                var next = folder.GetSubfolders(false).FirstOrDefault(f => string.Equals(f.Name, part, comparison));
                if (next == null && !create) throw new FolderNotFoundException(name);
                folder = next ?? folder.Create(part, true);
            }
            return folder;
        }

        static string[] Parts(string name, char separator)
        {
            return (name ?? "").Split(new[] { '/', separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void Dispose()
        {
            if (client.IsConnected)
            {
                try { client.Disconnect(true); } catch { }
            }
            client.Dispose();
        }
    }
}
