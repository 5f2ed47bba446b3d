using System.Collections.Generic;

namespace dramezo
{
    /// <summary>
    /// Every member is a settable property with no default, so each stays null until assigned.
    /// </summary>
    public class ESEmessageInfo
    {
        public string html_body { get; set; }
        public string rtf_body { get; set; }
        public string txt_body { get; set; }
        public List<clsAttachment> message_attachments { get; set; }
        public Mime MimeMessage { get; set; }
        public clsContact contact { get; set; }
        public clsAppointment calendar { get; set; }
        public clsTask task { get; set; }
    }
}
