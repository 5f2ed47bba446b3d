// Stand-in for Aspose.Email (a paid library, not used here): the MAPI item classes the program builds
// and reads, with their called members only. MIME work is handed to MimeKit: an item is saved and
// loaded as a MIME message (its "Msg" form here too), so every item type round-trips through one format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using System.Net;
using System.Text.RegularExpressions;

namespace Aspose.Email
{
    public class License
    {
        /// <summary>Reads the licence stream; the stand-in has no evaluation limits to lift.</summary>
        public void SetLicense(Stream stream) => new StreamReader(stream).ReadToEnd();
    }

    public class SaveOptions
    {
        public static readonly SaveOptions DefaultEml = new SaveOptions();
    }

    /// <summary>A MIME mail message, kept as a MimeKit message.</summary>
    public class MailMessage : IDisposable
    {
        internal MailMessage(MimeMessage mime) { Mime = mime; }
        internal MimeMessage Mime { get; }
        public DateTime Date => Mime.Date.LocalDateTime;
        public static MailMessage Load(string path) => new MailMessage(MimeMessage.Load(path));
        public void Save(string path) => Mime.WriteTo(path);
        public void Dispose() => Mime.Dispose();
    }
}

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html, Rtf }
    public enum MapiRecipientType { MAPI_ORIG, MAPI_TO, MAPI_CC, MAPI_BCC }
    public enum MapiCalendarBusyStatus { Free, Tentative, Busy, OutOfOffice }
    public enum ContactSaveFormat { Msg }
    public enum TaskSaveFormat { Msg }

    public class MailConversionOptions { public bool ConvertAsTnef { get; set; } }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string address, string displayName, MapiRecipientType type) => Add(new MapiRecipient { EmailAddress = address, DisplayName = displayName, RecipientType = type });
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data) => Add(new MapiAttachment { FileName = name, BinaryData = data });
    }

    /// <summary>What every MAPI item has: subject, body in three forms, recipients, attachments.</summary>
    public abstract class MapiMessageItemBase
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string BodyRtf { get; set; }
        public BodyContentType BodyType { get; set; }
        public string[] Categories { get; set; }
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
        internal abstract string ItemClass { get; }

        public void SetBodyContent(string content, BodyContentType type)
        {
            BodyType = type;
            switch (type)
            {
                case BodyContentType.Html: BodyHtml = content; Body = PlainText(content); break;
                case BodyContentType.Rtf: BodyRtf = content; Body = content; break;
                default: Body = content; break;
            }
        }

        /// <summary>The text of an HTML body: tags dropped, entities decoded.</summary>
        internal static string PlainText(string html) => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html ?? "", @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", "")).Trim();

        /// <summary>The item as a MIME message: sender, recipients, subject, body, attachments, and its class in X-Message-Class.</summary>
        internal virtual MimeMessage ToMime()
        {
            var mime = new MimeMessage();
            mime.Subject = Subject ?? "";
            mime.Headers.Add("X-Message-Class", ItemClass);
            foreach (var r in Recipients)
            {
                var box = new MailboxAddress(r.DisplayName ?? "", r.EmailAddress ?? "");
                (r.RecipientType == MapiRecipientType.MAPI_CC ? mime.Cc : r.RecipientType == MapiRecipientType.MAPI_BCC ? mime.Bcc : mime.To).Add(box);
            }
            // BodyRtf, Categories and the typed items' own fields (dates, location, contact data)
            // are never written, so they are lost on save, whereas an Aspose MSG file keeps them.
            var builder = new BodyBuilder { TextBody = Body, HtmlBody = BodyHtml };
            foreach (var a in Attachments) builder.Attachments.Add(a.FileName ?? "attachment", a.BinaryData ?? new byte[0]);
            mime.Body = builder.ToMessageBody();
            return mime;
        }

        /// <summary>
        /// The format argument is ignored and MIME is always written; Aspose writes an Outlook MSG
        /// file for the Msg formats.
        /// </summary>
        public void Save(Stream stream, object format) => ToMime().WriteTo(stream);
    }

    public class MapiMessage : MapiMessageItemBase
    {
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderSmtpAddress { get; set; }
        public string SentRepresentingName { get; set; }
        public string SubjectPrefix { get; set; }
        public string MessageClass { get; set; } = "IPM.Note";
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        internal override string ItemClass => MessageClass;

        public static MapiMessage FromMailMessage(MailMessage mail) => FromMime(mail.Mime);

        /// <summary>
        /// Parses the stream as MIME; Aspose's FromStream expects an Outlook MSG file.
        /// </summary>
        public static MapiMessage FromStream(Stream stream)
        {
            if (stream.CanSeek) stream.Position = 0;
            return FromMime(MimeMessage.Load(stream));
        }

        internal static MapiMessage FromMime(MimeMessage mime)
        {
            var from = mime.From.Mailboxes.FirstOrDefault();
            var msg = new MapiMessage
            {
                Subject = mime.Subject,
                SenderName = from?.Name,
                SenderEmailAddress = from?.Address,
                SenderSmtpAddress = from?.Address,
                SentRepresentingName = from?.Name,
                MessageClass = mime.Headers["X-Message-Class"] ?? "IPM.Note",
                DeliveryTime = mime.Date.LocalDateTime,
                ClientSubmitTime = mime.Date.LocalDateTime,
                Body = mime.TextBody,
                BodyHtml = mime.HtmlBody,
                BodyType = mime.HtmlBody != null ? BodyContentType.Html : BodyContentType.PlainText,
            };
            if (msg.Body == null && msg.BodyHtml != null) msg.Body = PlainText(msg.BodyHtml);
            foreach (var box in mime.To.Mailboxes) msg.Recipients.Add(box.Address, box.Name, MapiRecipientType.MAPI_TO);
            foreach (var box in mime.Cc.Mailboxes) msg.Recipients.Add(box.Address, box.Name, MapiRecipientType.MAPI_CC);
            foreach (var box in mime.Bcc.Mailboxes) msg.Recipients.Add(box.Address, box.Name, MapiRecipientType.MAPI_BCC);
            foreach (var part in mime.Attachments.OfType<MimePart>())
            {
                using (var data = new MemoryStream())
                {
                    part.Content.DecodeTo(data);
                    msg.Attachments.Add(part.FileName, data.ToArray());
                }
            }
            return msg;
        }

        internal override MimeMessage ToMime()
        {
            var mime = base.ToMime();
            if (!string.IsNullOrEmpty(SenderEmailAddress) || !string.IsNullOrEmpty(SenderName))
                mime.From.Add(new MailboxAddress(SenderName ?? "", SenderSmtpAddress ?? SenderEmailAddress ?? ""));
            if (DeliveryTime != default(DateTime)) mime.Date = DeliveryTime;
            return mime;
        }

        /// <summary>
        /// options is ignored, so ConvertAsTnef has no effect here.
        /// </summary>
        public MailMessage ToMailMessage(MailConversionOptions options) => new MailMessage(ToMime());

        public void Save(string path, SaveOptions options) => ToMime().WriteTo(path);

        /// <summary>The typed item this message holds, by its message class; a plain message is itself.</summary>
        public MapiMessageItemBase ToMapiMessageItem()
        {
            var cls = (MessageClass ?? "").ToLowerInvariant();
            MapiMessageItemBase item = cls.StartsWith("ipm.task") ? new MapiTask() : cls.StartsWith("ipm.contact") ? new MapiContact() : cls.StartsWith("ipm.appointment") ? (MapiMessageItemBase)new MapiCalendar() : this;
            if (item == this) return this;
            // Only the common fields carry over and the typed item's own fields stay at their
            // defaults, unlike Aspose, which fills them from the message's properties.
            item.Subject = Subject; item.Body = Body; item.BodyHtml = BodyHtml; item.BodyType = BodyType;
            item.Recipients.AddRange(Recipients); item.Attachments.AddRange(Attachments);
            return item;
        }
    }

    public class MapiNote : MapiMessageItemBase
    {
        internal override string ItemClass => "IPM.StickyNote";
    }

    public class MapiCalendarRecurrence
    {
        public DateTime ClipStart { get; set; }
        public DateTime ClipEnd { get; set; }
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; } = new MapiRecipientCollection();
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public object StartDateTimeZone { get; set; }
        public object EndDateTimeZone { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        public MapiCalendarRecurrence Recurrence { get; set; }
        public string Billing { get; set; }
        public string Mileage { get; set; }
        public string KeyWords { get; set; }
        public string[] Companies { get; set; }
        internal override string ItemClass => "IPM.Appointment";
    }

    public class MapiTaskUsers { public string Owner { get; set; } }

    public class MapiTask : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderTime { get; set; }
        public MapiTaskUsers Users { get; set; } = new MapiTaskUsers();
        public string Billing { get; set; }
        public string Mileage { get; set; }
        internal override string ItemClass => "IPM.Task";
    }

    public class MapiContactNamePropertySet { public string DisplayName { get; set; } public string FileUnder { get; set; } public string Generation { get; set; } public string GivenName { get; set; } public string Initials { get; set; } public string MiddleName { get; set; } public string Nickname { get; set; } public string Surname { get; set; } }
    public class MapiContactPersonalInfoPropertySet { public string Account { get; set; } public string BusinessHomePage { get; set; } public string[] Children { get; set; } public string ComputerNetworkName { get; set; } public string CustomerId { get; set; } public string FreeBusyLocation { get; set; } public string FtpSite { get; set; } public string GovernmentIdNumber { get; set; } public string Hobbies { get; set; } public string Html { get; set; } public string InstantMessagingAddress { get; set; } public string Language { get; set; } public string Location { get; set; } public string Notes { get; set; } public string OrganizationalIdNumber { get; set; } public string PersonalHomePage { get; set; } public string ReferredByName { get; set; } public string SpouseName { get; set; } }
    public class MapiContactProfessionalPropertySet { public string Assistant { get; set; } public string CompanyName { get; set; } public string DepartmentName { get; set; } public string ManagerName { get; set; } public string OfficeLocation { get; set; } public string Profession { get; set; } public string Title { get; set; } }
    public class MapiContactTelephonePropertySet { public string AssistantTelephoneNumber { get; set; } public string BusinessTelephoneNumber { get; set; } public string Business2TelephoneNumber { get; set; } public string CallbackTelephoneNumber { get; set; } public string CarTelephoneNumber { get; set; } public string CompanyMainTelephoneNumber { get; set; } public string DefaultTelephoneNumber { get; set; } public string HomeTelephoneNumber { get; set; } public string Home2TelephoneNumber { get; set; } public string IsdnNumber { get; set; } public string MobileTelephoneNumber { get; set; } public string OtherTelephoneNumber { get; set; } public string PagerTelephoneNumber { get; set; } public string PrimaryTelephoneNumber { get; set; } public string RadioTelephoneNumber { get; set; } public string TelexNumber { get; set; } public string TtyTddPhoneNumber { get; set; } }
    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string OriginalDisplayName { get; set; }

        /// <summary>An address given as plain text: the e-mail address, or the number of a fax entry.</summary>
        public static implicit operator MapiContactElectronicAddress(string address) => new MapiContactElectronicAddress { EmailAddress = address, FaxNumber = address };
    }
    public class MapiContactElectronicAddressPropertySet { public MapiContactElectronicAddress DefaultEmailAddress { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress(); public MapiContactElectronicAddress PrimaryFax { get; set; } = new MapiContactElectronicAddress(); }
    public class MapiContactPhysicalAddress { public string Address { get; set; } public string City { get; set; } public string Country { get; set; } public string CountryCode { get; set; } public string PostOfficeBox { get; set; } public string PostalCode { get; set; } public string StateOrProvince { get; set; } public string Street { get; set; } }
    public class MapiContactPhysicalAddressPropertySet { public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress(); public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress(); public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress(); }
    public class MapiContactEventPropertySet { public DateTime Birthday { get; set; } public DateTime WeddingAnniversary { get; set; } }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactEventPropertySet Events { get; set; } = new MapiContactEventPropertySet();
        internal override string ItemClass => "IPM.Contact";
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Msg }
}

namespace Aspose.Email.Storage.Pst
{
    /// <summary>A PST file: declared by the export forms, never opened by them.</summary>
    public class PersonalStorage { }

    /// <summary>A PST folder: declared by the IMAP migrator, never opened by it.</summary>
    public class FolderInfo { }
}

namespace Aspose.Email.Outlook.Pst
{
    /// <summary>The older PST namespace: libesedb imports it and calls nothing in it.</summary>
    internal static class PstNamespace { }
}
