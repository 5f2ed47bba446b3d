using System.IO;
using System.Linq;

namespace dramezo
{
    /// <summary>
    /// A MIME message file: its main entity carries the addresses, date and subject; the rest of the
    /// message (body, attachments) is kept as it was read. MimeKit does the parsing and writing.
    /// </summary>
    public class Mime
    {
        private readonly MimeKit.MimeMessage message;

        public Mime() : this(new MimeKit.MimeMessage { Body = new MimeKit.TextPart("plain") { Text = "" } })
        {
        }

        private Mime(MimeKit.MimeMessage message)
        {
            this.message = message;
            MainEntity = new MimeEntity
            {
                From = AddressList.From(message.From),
                To = AddressList.From(message.To),
                Cc = AddressList.From(message.Cc),
                Bcc = AddressList.From(message.Bcc),
                Date = message.Date.LocalDateTime,
                Subject = message.Subject,
            };
        }

        public MimeEntity MainEntity { get; }

        public static Mime Parse(string path)
        {
            return new Mime(MimeKit.MimeMessage.Load(path));
        }

        /// <summary>Writes the message with the main entity's current headers to path.</summary>
        public void ToFile(string path)
        {
            Copy(MainEntity.From, message.From);
            Copy(MainEntity.To, message.To);
            Copy(MainEntity.Cc, message.Cc);
            Copy(MainEntity.Bcc, message.Bcc);
            message.Date = MainEntity.Date;
            message.Subject = MainEntity.Subject ?? "";
            using (FileStream stream = File.Create(path))
            {
                message.WriteTo(stream);
            }
        }

        private static void Copy(AddressList source, MimeKit.InternetAddressList target)
        {
            target.Clear();
            if (source != null)
            {
                target.AddRange(source.Mailboxes.Select(m => new MimeKit.MailboxAddress(m.DisplayName ?? "", m.EmailAddress ?? "")));
            }
        }
    }
}
