using System.Collections.Generic;
using System.Linq;

namespace dramezo
{
    /// <summary>The mailboxes of one address header (From, To, Cc or Bcc).</summary>
    public class AddressList
    {
        private readonly List<MailboxAddress> mailboxes = new List<MailboxAddress>();

        public IEnumerable<MailboxAddress> Mailboxes => mailboxes;

        public void Add(MailboxAddress mailbox)
        {
            mailboxes.Add(mailbox);
        }

        /// <summary>The header text: "Name &lt;address&gt;" entries, or bare addresses, joined by commas.</summary>
        public string ToAddressListString()
        {
            return string.Join(", ", mailboxes.Select(m => m.ToString()));
        }

        internal static AddressList From(MimeKit.InternetAddressList addresses)
        {
            AddressList list = new AddressList();
            foreach (MimeKit.MailboxAddress mailbox in addresses.Mailboxes)
            {
                list.Add(new MailboxAddress(mailbox.Name, mailbox.Address));
            }
            return list;
        }
    }
}
