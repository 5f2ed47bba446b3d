// Stand-in for Aspose.Email's IMAP client (a paid library, not used here), handing the protocol on
// to MailKit's ImapClient: connect and sign in on creation, then folder and append calls.
using System;
using System.Collections.Generic;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { Auto, None, SSLExplicit, SSLImplicit }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder) { Folder = folder; }
        internal IMailFolder Folder { get; }
        public string Name => Folder.FullName;
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo> { }

    public class ImapClient
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>Connects to host:port with the given security and signs in; throws when either fails.</summary>
        public ImapClient(string host, int port, string username, string password, SecurityOptions security)
        {
            var options = security == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect
                : security == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
                : security == SecurityOptions.None ? SecureSocketOptions.None : SecureSocketOptions.Auto;
            client.Connect(host, port, options);
            client.Authenticate(username, password);
        }

        public ImapFolderInfo CurrentFolder { get; private set; }

        public string Delimiter => client.PersonalNamespaces.Count > 0 ? client.PersonalNamespaces[0].DirectorySeparator.ToString() : "/";

        private IMailFolder Find(string path)
        {
            try { return client.GetFolder(path); }
            catch (FolderNotFoundException) { return null; }
        }

        public bool ExistFolder(string path) => Find(path) != null;

        public void CreateFolder(string path)
        {
            var separator = Delimiter[0];
            var cut = path.LastIndexOf(separator);
            var parent = cut < 0 ? client.GetFolder(client.PersonalNamespaces[0]) : client.GetFolder(path.Substring(0, cut));
            parent.Create(cut < 0 ? path : path.Substring(cut + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string path) => new ImapFolderInfo(client.GetFolder(path));

        public void SelectFolder(string path)
        {
            var folder = client.GetFolder(path);
            folder.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo(folder);
        }

        public void SubscribeFolder(string path) => client.GetFolder(path).Subscribe();

        /// <summary>Appends the MIME message in the file emlPath to the folder.</summary>
        public void AppendMessage(string folder, string emlPath) => client.GetFolder(folder).Append(MimeMessage.Load(emlPath));
    }
}
