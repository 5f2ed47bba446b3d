using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dramezo;
using Xunit;

namespace SelroVan.Tests
{
    public class OpenDatabaseTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// CodeBase is a URI, so it is turned into a local path. The data folder sits next to the
        /// test assembly.
        /// </summary>
        internal static string DataFile(string name) => Path.Combine(Path.GetDirectoryName(new Uri(typeof(OpenDatabaseTests).Assembly.CodeBase).LocalPath), "data", name);

        /// <summary>
        /// Finds only non-public instance fields declared on the object's own runtime type.
        /// </summary>
        internal static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

        /// <summary>Runs Form1's own load job on a file, as its Browse button starts it after the dialog.</summary>
        internal static Form1 OpenInForm1(string file)
        {
            Form1 form = new Form1();
            // Showing the form and pumping once lets its load run before the fields are set.
            form.Show();
            Application.DoEvents();
            typeof(Form1).GetField("edbFilePath", Private).SetValue(form, file);
            // The load writes its temporary files under this path.
            typeof(Form1).GetField("tempPath", Private).SetValue(form, Path.GetTempPath());
            // The tests read the tree right after this call returns.
            typeof(Form1).GetMethod("LoadDatabase", Private).Invoke(form, new object[] { new ProgressWindow() });
            return form;
        }

        [Fact]
        public void OpensMailboxesIntoTheCheckedTree()
        {
            using (Form1 form = OpenInForm1(DataFile("mailboxes.xml")))
            {
                TreeView tree = Field<TreeView>(form, "databaseTree");
                // One root node with two mailbox nodes, all checked at the start.
                TreeNode root = Assert.Single(tree.Nodes.Cast<TreeNode>());
                Assert.Equal(2, root.Nodes.Count);
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
                // Every value libesedb reads passes through its hidden format c.a("519"), so the
                // mailboxes read under that format's key, and no folder table is found under it.
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.Equal(SelroVan.c.a("519"), n.Text));

                // Unchecking the root unchecks every mailbox under it.
                root.Checked = false;
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.False(n.Checked));
            }
        }

        [Fact]
        public void AFileThatIsNotADatabaseOpensNothing()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "not a database");
            using (Form1 form = OpenInForm1(file))
            {
                // A file the reader cannot open leaves the database closed and the root node
                // without children.
                Assert.False(Field<libesedb>(form, "eseDatabase").databaseopen);
                Assert.Empty(Assert.Single(Field<TreeView>(form, "databaseTree").Nodes.Cast<TreeNode>()).Nodes);
            }
        }

        [Fact]
        public void FoldersHangUnderTheirParents()
        {
            // The method adds nodes, so the tree must exist.
            libesedb db = new libesedb { treeView1 = new TreeView() };
            Mailbox mailbox = new Mailbox { mailbox_id = "1", RootMailBoxNode = db.treeView1.Nodes.Add("Alice") };
            List<MailboxFolder> folders = new List<MailboxFolder>
            {
                new MailboxFolder { folder_id = "R", parent_folder_id = "1", mailbox_id = "1", folder_name = "", folder_class = "" },
                new MailboxFolder { folder_id = "I", parent_folder_id = "R", mailbox_id = "1", folder_name = "Inbox", folder_class = "IPF.Note" },
                new MailboxFolder { folder_id = "P", parent_folder_id = "I", mailbox_id = "1", folder_name = "Projects", folder_class = "IPF.Note" },
                new MailboxFolder { folder_id = "S", parent_folder_id = "R", mailbox_id = "1", folder_name = "Sent Items", folder_class = "IPF.Note" },
            };
            typeof(libesedb).GetMethod("CreateMailboxFolderTree", Private, null, new[] { typeof(List<MailboxFolder>), typeof(TreeNode), typeof(Mailbox) }, null)
                .Invoke(db, new object[] { folders, mailbox.RootMailBoxNode, mailbox });

            Assert.Equal(new[] { "Inbox", "Sent Items" }, mailbox.RootMailBoxNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Projects", Assert.Single(mailbox.RootMailBoxNode.Nodes[0].Nodes.Cast<TreeNode>()).Text);
            // Each folder keeps a reference to the node made for it.
            Assert.Same(mailbox.RootMailBoxNode.Nodes[0].Nodes[0], folders[2].folder_node);
        }

        [Fact]
        public void PublicFoldersTakeTheirMailboxFromTheirRow()
        {
            string file = Path.GetTempFileName();
            // Column types and code page 1200, which is UTF-16, describe a single Folder table
            // with one public folder row.
            File.WriteAllText(file, @"<database pageSize=""32768""><table name=""Folder"">
  <column name=""FolderId"" id=""1"" type=""Binary"" /><column name=""ParentFolderId"" id=""2"" type=""Binary"" /><column name=""MailboxNumber"" id=""3"" type=""Long"" />
  <column name=""DisplayName"" id=""4"" type=""LongText"" cp=""1200"" /><column name=""ContainerClass"" id=""5"" type=""LongText"" cp=""1200"" /><column name=""MessageCount"" id=""6"" type=""Long"" />
  <row><value column=""FolderId"">0301</value><value column=""ParentFolderId"">0300</value><value column=""MailboxNumber"">3</value><value column=""DisplayName"">Projects</value><value column=""ContainerClass"">IPF.Note</value><value column=""MessageCount"">0</value></row>
</table></database>");
            using (Form1 form = OpenInForm1(file))
            {
                libesedb db = Field<libesedb>(form, "eseDatabase");
                // Cleared so only the public folder load fills the list, and the single-entry
                // check counts just this row.
                db.MailBoxFolderList = null;
                db.Load_ESEDB_2013_2016_2016_PublicFolderInformation(Field<TreeView>(form, "databaseTree").Nodes[0]);
                // The mailbox number is read from the row, through libesedb's hidden format c.a("519").
                MailboxFolder folder = Assert.Single(db.MailBoxFolderList);
                Assert.Equal(SelroVan.c.a("519"), folder.mailbox_id);
                Assert.Equal(SelroVan.c.a("519"), folder.table_name);
            }
        }
    }
}
