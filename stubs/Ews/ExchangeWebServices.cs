// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data). No Exchange server can be had
// here, so the mailbox store is a folder on this machine: the appSetting "EwsStoreRoot" (else
// %TEMP%/ews-store) holds one folder per mailbox, named by its address; each EWS folder is a
// directory, each saved item a file (an EmailMessage as its MIME, other items as the properties set).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { MsgFolderRoot, Inbox, Contacts, Calendar, Tasks }
    public enum BodyType { HTML, Text }
    public enum MapiPropertyType { Integer, SystemTime }
    public enum BasePropertySet { IdOnly, FirstClassProperties }
    public enum ResolveNameSearchLocation { DirectoryOnly }
    public enum PhoneNumberKey { AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone, HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhysicalAddressKey { Home, Business, Other }

    public class WebCredentials { public WebCredentials(string user, string password) { User = user; Password = password; } public string User; public string Password; }
    public class OAuthCredentials { public OAuthCredentials(string token) { Token = token; } public string Token; }

    public class ExchangeService
    {
        /// <summary>
        /// Url, Timeout and UseDefaultCredentials are only stored, because no request is ever sent.
        /// </summary>
        public bool UseDefaultCredentials { get; set; }
        public object Credentials { get; set; }
        public Uri Url { get; set; }
        public int Timeout { get; set; }
        public Dictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>();

        /// <summary>The root of the local store: each mailbox is a folder under it.</summary>
        public static string StoreRoot => string.IsNullOrEmpty(ConfigurationManager.AppSettings["EwsStoreRoot"]) ? Path.Combine(Path.GetTempPath(), "ews-store") : ConfigurationManager.AppSettings["EwsStoreRoot"];

        /// <summary>The mailbox a FolderId without one falls back to: the signed-in user.</summary>
        internal string DefaultMailbox
        {
            get
            {
                string user;
                if (HttpHeaders.TryGetValue("X-AnchorMailbox", out user)) return user;
                var web = Credentials as WebCredentials;
                return web != null ? web.User : HttpHeaders.Values.FirstOrDefault() ?? "default";
            }
        }

        /// <summary>
        /// Creates the folder's directory when it is missing. EWS instead fails the call with a
        /// folder-not-found error.
        /// </summary>
        public FindFoldersResults FindFolders(FolderId parent, FolderView view)
        {
            var dir = parent.GetPath(this);
            Directory.CreateDirectory(dir);
            return new FindFoldersResults(Directory.GetDirectories(dir).Take(view.PageSize).Select(d => Folder.FromPath(this, d)).ToList());
        }

        public FindFoldersResults FindFolders(WellKnownFolderName name, FolderView view) => FindFolders(new FolderId(name), view);

        /// <summary>
        /// This matches only mailbox folder names, by substring. The search location, the
        /// contact-details flag and the property set are ignored.
        /// </summary>
        public IEnumerable<NameResolution> ResolveName(string name, ResolveNameSearchLocation location, bool returnContactDetails, PropertySet properties)
        {
            if (!Directory.Exists(StoreRoot)) yield break;
            foreach (var dir in Directory.GetDirectories(StoreRoot))
            {
                var address = Path.GetFileName(dir);
                if (string.IsNullOrEmpty(name) || address.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                    yield return new NameResolution { Mailbox = new EmailAddress { Address = address, Name = address }, Contact = new Contact(this) { DisplayName = address } };
            }
        }
    }

    public class Mailbox
    {
        public Mailbox(string address) { Address = address; }
        public string Address { get; }
        public static implicit operator Mailbox(string address) => new Mailbox(address);
    }

    public class FolderId
    {
        private readonly string path;
        private readonly WellKnownFolderName? wellKnown;
        private readonly Mailbox mailbox;
        public FolderId(WellKnownFolderName name) { wellKnown = name; }
        public FolderId(WellKnownFolderName name, Mailbox mailbox) { wellKnown = name; this.mailbox = mailbox; }
        internal FolderId(string path) { this.path = path; }

        internal string GetPath(ExchangeService service)
        {
            if (path != null) return path;
            var root = Path.Combine(ExchangeService.StoreRoot, mailbox != null ? mailbox.Address : service.DefaultMailbox);
            return wellKnown == WellKnownFolderName.MsgFolderRoot ? root : Path.Combine(root, wellKnown.ToString());
        }
        public override string ToString() => path ?? wellKnown.ToString();
    }

    public class FolderView { public FolderView(int pageSize) { PageSize = pageSize; } public int PageSize { get; } }
    /// <summary>
    /// The base property set is ignored.
    /// </summary>
    public class PropertySet { public PropertySet(BasePropertySet basePropertySet) { } }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        public FindFoldersResults(List<Folder> folders) { Folders = folders; }
        public List<Folder> Folders { get; }
        public IEnumerator<Folder> GetEnumerator() => Folders.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Folder
    {
        private readonly ExchangeService service;
        public Folder(ExchangeService service) { this.service = service; }
        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        internal static Folder FromPath(ExchangeService service, string dir) => new Folder(service) { Id = new FolderId(dir), DisplayName = Path.GetFileName(dir) };

        /// <summary>
        /// A folder that does not exist is created here, where the EWS Bind call would fail.
        /// </summary>
        public static Folder Bind(ExchangeService service, FolderId id)
        {
            var dir = id.GetPath(service);
            Directory.CreateDirectory(dir);
            return FromPath(service, dir);
        }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name) => Bind(service, new FolderId(name));

        public void Save(FolderId parent)
        {
            var dir = Path.Combine(parent.GetPath(service), DisplayName);
            Directory.CreateDirectory(dir);
            Id = new FolderId(dir);
        }
    }

    public class MessageBody
    {
        public MessageBody() { }
        public MessageBody(BodyType bodyType, string text) { BodyType = bodyType; Text = text; }
        public BodyType BodyType { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Here a plain string converts to a Text body. In the EWS Managed API the same conversion
        /// gives an HTML body.
        /// </summary>
        public static implicit operator MessageBody(string text) => new MessageBody(BodyType.Text, text);
        public override string ToString() => Text;
    }

    public class MimeContent { public MimeContent(string characterSet, byte[] content) { CharacterSet = characterSet; Content = content; } public string CharacterSet { get; } public byte[] Content { get; } }
    public class ExtendedPropertyDefinition { public ExtendedPropertyDefinition(int tag, MapiPropertyType type) { Tag = tag; Type = type; } public int Tag { get; } public MapiPropertyType Type { get; } }
    public class EmailAddress { public string Address { get; set; } public string Name { get; set; } }
    public class PhysicalAddressEntry { public string Street { get; set; } public string City { get; set; } public string State { get; set; } public string PostalCode { get; set; } public string CountryOrRegion { get; set; } }
    public class NameResolution { public EmailAddress Mailbox { get; set; } public Contact Contact { get; set; } }

    public class AttachmentCollection : List<KeyValuePair<string, byte[]>>
    {
        public void AddFileAttachment(string name, byte[] content) => Add(new KeyValuePair<string, byte[]>(name, content));
    }

    /// <summary>An item: Save writes it as one file into the folder's directory.</summary>
    public abstract class Item
    {
        protected Item(ExchangeService service) { Service = service; }
        protected ExchangeService Service { get; }
        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public string ItemClass { get; set; }
        public MimeContent MimeContent { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();
        protected virtual string Extension => ".txt";

        public void Save(FolderId parent)
        {
            var dir = parent.GetPath(Service);
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, Guid.NewGuid().ToString("N") + Extension);
            if (MimeContent != null)
                File.WriteAllBytes(file, MimeContent.Content);
            else
                File.WriteAllText(file, Describe(), Encoding.UTF8);
        }

        /// <summary>The properties that were set, one "Name: value" line each.</summary>
        protected virtual string Describe()
        {
            var text = new StringBuilder();
            foreach (var p in GetType().GetProperties())
            {
                if (p.Name == nameof(Attachments) || p.Name == nameof(MimeContent) || p.GetIndexParameters().Length > 0) continue;
                var value = p.GetValue(this);
                if (value is System.Collections.IDictionary dict)
                    foreach (System.Collections.DictionaryEntry e in dict) text.AppendLine(p.Name + "." + e.Key + ": " + Format(e.Value));
                else if (value != null) text.AppendLine(p.Name + ": " + Format(value));
            }
            foreach (var a in Attachments) text.AppendLine("Attachment: " + a.Key);
            return text.ToString();
        }

        private static string Format(object value)
        {
            if (value is EmailAddress e) return e.Address;
            if (value is PhysicalAddressEntry p) return string.Join(", ", new[] { p.Street, p.City, p.State, p.PostalCode, p.CountryOrRegion }.Where(s => !string.IsNullOrEmpty(s)));
            return value.ToString();
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service) { }
        public Dictionary<int, object> ExtendedProperties { get; } = new Dictionary<int, object>();
        protected override string Extension => MimeContent != null ? ".eml" : ".txt";
        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value) => ExtendedProperties[definition.Tag] = value;
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service) { }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }
        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service) { }
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string Manager { get; set; }
        public string AssistantName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string SpouseName { get; set; }
        public string BusinessHomePage { get; set; }
        public string Alias { get; set; }
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
    }
}
