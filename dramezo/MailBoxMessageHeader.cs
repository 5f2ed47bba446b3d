using System.Collections.Generic;

namespace dramezo
{
    public class MailBoxMessageHeader
    {
        /// <summary>The key column of the message list: the message's id.</summary>
        public string MailBoxMessageHeader_Key => message_header_id;
        /// <summary>
        /// Dates, type and the attachment flag are held as strings, so any parsing or comparison is
        /// left to the reader.
        /// </summary>
        public string message_header_id { get; set; }
        public string message_folder_id { get; set; }
        public string message_type { get; set; }
        public string message_from { get; set; }
        public string message_to { get; set; }
        public string message_cc { get; set; }
        public string message_bcc { get; set; }
        public string message_subject { get; set; }
        public string message_date { get; set; }
        public string message_createddate { get; set; }
        public string message_hasattachment { get; set; }
        public string short_body { get; set; }
        public string message_emlPath { get; set; }
        public string preview_body_path { get; set; }
        public Mime mimeheader { get; set; }
        public ESEmessageInfo messageInfo { get; set; }
        /// <summary>
        /// Name/value pairs in a list, so repeated header names and their order are kept.
        /// </summary>
        public List<MimeHeader> Header2013Info { get; set; }
    }
}
