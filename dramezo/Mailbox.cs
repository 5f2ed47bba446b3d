using System.Collections.Generic;
using System.Windows.Forms;

namespace dramezo
{
    public class Mailbox
    {
        public string mailbox_id { get; set; }
        public string mailbox_name { get; set; }
        public string message_count { get; set; }
        public string Exchange_Mailbox { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// FolderList and RootMailBoxNode start null; the WinForms TreeNode ties this class to the
        /// form.
        /// </summary>
        public List<MailboxFolder> FolderList { get; set; }
        public TreeNode RootMailBoxNode { get; set; }
    }
}
