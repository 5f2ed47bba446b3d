using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dramezo;
using Xunit;

namespace SelroVan.Tests
{
    public class ExportTests
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static OLMExportOptions Dialog(libesedb db, bool folderChecked)
        {
            TreeView tree = new TreeView();
            TreeNode node = tree.Nodes.Add("Inbox");
            node.Checked = folderChecked;
            MailboxFolder inbox = new MailboxFolder { mailbox_id = "1", table_name = "1", folder_id = "0101", folder_name = "Inbox", folder_node = node };
            return new OLMExportOptions
            {
                _libesedb = db,
                MailBoxList = new List<Mailbox> { new Mailbox { mailbox_id = "1", mailbox_name = "Alice", FolderList = new List<MailboxFolder> { inbox } } },
                SoftwareAs = global::a.ObfuscatedStrings.ayf(),
            };
        }

        static void Export(OLMExportOptions dialog, string destination, bool nsf)
        {
            dialog.Show();
            dialog.Controls.OfType<TextBox>().Single(t => t.Name == "txtDestination").Text = destination;
            dialog.Controls.OfType<RadioButton>().ElementAt(nsf ? 1 : 0).Checked = true;
            dialog.Controls.OfType<Button>().Single(b => b.Name == "btnExport").PerformClick();
        }

        [Fact]
        public void ExportAsWalksTheCheckedFoldersAndEndsNsfAtTheNotesSession()
        {
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                libesedb db = OpenDatabaseTests.Field<libesedb>(form, "eseDatabase");
                string destination = NewFolder();
                using (OLMExportOptions dialog = Dialog(db, true))
                {
                    Export(dialog, destination, false);
                    // The folder's messages are read through libesedb's hidden format c.a("519"),
                    // so no message is found for it and the empty CSV files are removed.
                    Assert.Equal("0 items exported.", dialog.Controls.OfType<Label>().Single(l => l.Name == "lblStatus").Text);
                    Assert.Empty(Directory.GetFiles(destination));

                    var seen = new List<string>();
                    using (LicenceTests.AnswerDialogs(null, seen))
                    {
                        Export(dialog, destination, true);
                    }
                    Assert.Single(seen);
                }
            }
        }

        [Fact]
        public void AMessageIsWrittenAsACsvRecord()
        {
            string folder = NewFolder();
            libesedb db = new libesedb { tempPath = folder };
            MailBoxMessageHeader header = new MailBoxMessageHeader
            {
                message_from = "Carol <carol@example.com>", message_to = "Alice <alice@example.com>", message_subject = "Quarterly figures",
                message_date = "2024-01-02 10:00:00", messageInfo = new ESEmessageInfo { txt_body = "See the attached sheet." },
            };
            Aspose.Email.Mapi.MapiMessage message = db.CreateMapiMessage(header);

            ExportCSVLib csv = new ExportCSVLib { folderPath = folder };
            Assert.True(csv.CSVOpen("Inbox"));
            Assert.True(csv.WriteCSVHeader());
            Assert.True(csv.WriteMailRecord(message, 1));
            Assert.True(csv.CSVClose());

            string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder, "Inbox*")));
            Assert.Equal(2, lines.Length);
            Assert.Contains("Quarterly figures", lines[1]);
            Assert.Contains("carol@example.com", lines[1]);
            Assert.Contains("alice@example.com", lines[1]);
            Assert.Contains("See the attached sheet.", lines[1]);
        }
    }
}
