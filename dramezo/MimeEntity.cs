using System;

namespace dramezo
{
    /// <summary>The header fields of a MIME message that the program reads and sets.</summary>
    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
    }
}
