using System.Windows.Forms;

namespace dramezo
{
    /// <summary>
    /// Every field, counts included, is a string except folder_node, a WinForms TreeNode that
    /// starts null.
    /// </summary>
    public class MailboxFolder
    {
        public string folder_id { get; set; }
        public string folder_name { get; set; }
        public string folder_class { get; set; }
        public string parent_folder_id { get; set; }
        public string mailbox_id { get; set; }
        public string mailbox_name { get; set; }
        public string table_name { get; set; }
        public string message_count { get; set; }
        public string folderPath { get; set; }
        public TreeNode folder_node { get; set; }
    }
}
