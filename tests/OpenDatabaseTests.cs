using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelroVan;
using Xunit;

namespace SelroVan.Tests
{
    public class OpenDatabaseTests
    {
        internal static string DataFile(string name) => Path.Combine(Path.GetDirectoryName(new Uri(typeof(OpenDatabaseTests).Assembly.CodeBase).LocalPath), "data", name);

        /// <summary>Opens the file through Form1's own load job (as its Browse button starts it) and returns the form.</summary>
        internal static Form1 OpenInForm1(string file)
        {
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            typeof(Form1).GetField("edbFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
            typeof(Form1).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Path.GetTempPath());
            typeof(Form1).GetMethod("LoadDatabase", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new ProgressWindow() });
            return form;
        }

        [Fact]
        public void OpensMailboxesIntoTheTree()
        {
            using (Form1 form = OpenInForm1(DataFile("mailboxes.xml")))
            {
                TreeView tree = (TreeView)typeof(Form1).GetField("databaseTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                foreach (TreeNode n in tree.Nodes) Dump(n, "");
                libesedb db = (libesedb)typeof(Form1).GetField("eseDatabase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Console.WriteLine(db.databaseopen + " " + db.last_error_message + " " + db.exchange_database_version + " " + db.EseTableList?.Count + " " + db.MailBoxList?.Count);
            }
        }

        static void Dump(TreeNode n, string indent)
        {
            Console.WriteLine(indent + n.Text + " checked=" + n.Checked);
            foreach (TreeNode c in n.Nodes) Dump(c, indent + "  ");
        }
    }
}
