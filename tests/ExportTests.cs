using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using dramezo;
using Xunit;

namespace SelroVan.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// A random name under the temp folder. Callers add "/" where a path with a trailing
        /// separator is expected.
        /// </summary>
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// One mailbox with one Inbox. folderChecked decides whether the export walks that folder.
        /// </summary>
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
            // Picks the format by the radio buttons' order in the Controls collection: the first
            // is the default format, the second NSF.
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
                    // A null key means every dialog is closed, not answered.
                    using (LicenceTests.AnswerDialogs(null, seen))
                    {
                        Export(dialog, destination, true);
                    }
                    // The NSF run raises exactly one modal dialog.
                    Assert.Single(seen);
                }
            }
        }

        [Fact]
        public void AMessageIsWrittenAsACsvRecord()
        {
            string folder = NewFolder();
            // CreateMapiMessage is given the test folder as its temp path.
            libesedb db = new libesedb { tempPath = folder };
            MailBoxMessageHeader header = new MailBoxMessageHeader
            {
                message_from = "Carol <carol@example.com>", message_to = "Alice <alice@example.com>", message_subject = "Quarterly figures",
                message_date = "2024-01-02 10:00:00", messageInfo = new ESEmessageInfo { txt_body = "See the attached sheet." },
            };
            Aspose.Email.Mapi.MapiMessage message = db.CreateMapiMessage(header);

            ExportCSVLib csv = new ExportCSVLib { folderPath = folder };
            // Open, header, record, close, in that order. Each returns true on success.
            Assert.True(csv.CSVOpen("Inbox"));
            Assert.True(csv.WriteCSVHeader());
            Assert.True(csv.WriteMailRecord(message, 1));
            Assert.True(csv.CSVClose());

            // Matched by prefix, since the export adds to the name it is given.
            string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder, "Inbox*")));
            // One header line and one record line.
            Assert.Equal(2, lines.Length);
            Assert.Contains("Quarterly figures", lines[1]);
            Assert.Contains("carol@example.com", lines[1]);
            Assert.Contains("alice@example.com", lines[1]);
            Assert.Contains("See the attached sheet.", lines[1]);
        }

        [Fact]
        public void ItemsKeepTheirFieldsWhenConverted()
        {
            libesedb db = new libesedb();
            // A header whose message data was never loaded gives a blank contact.
            Assert.NotNull(db.CreateMapiContact(new MailBoxMessageHeader()));
            MapiContact contact = db.CreateMapiContact(new MailBoxMessageHeader { messageInfo = new ESEmessageInfo { contact = new clsContact { fullname = "John Smith", suffix = "Jr." } } });
            Assert.Equal("Jr.", contact.NameInfo.Generation);
            Assert.Null(contact.NameInfo.FileUnder);

            MapiCalendar calendar = db.CreateMapiAppointment(new MailBoxMessageHeader { messageInfo = new ESEmessageInfo { calendar = new clsAppointment { appointment_showas = "Free" } } });
            Assert.Equal(MapiCalendarBusyStatus.Free, calendar.BusyStatus);

            // A reminder that reads as no date leaves the rest of the task in place.
            MapiTask task = db.CreateMapiTask(new MailBoxMessageHeader { message_subject = "Call Bob", messageInfo = new ESEmessageInfo { task = new clsTask { task_reminder = "soon", task_owner = "Alice" } } });
            Assert.Equal("Call Bob", task.Subject);
            Assert.Equal("Alice", task.Users.Owner);
        }

        [Fact]
        public void ATableExportQuotesEachValue()
        {
            // Ticks keep the file name apart from earlier runs. ExportCsv writes into the
            // application's base directory, so the file is deleted after reading.
            string name = "Sizes" + System.DateTime.Now.Ticks;
            libesedb.ExportCsv(new List<Aspose.Email.Mapi.MapiRecipient> { new Aspose.Email.Mapi.MapiRecipient { DisplayName = "5\" disk" } }, name);
            string file = Assert.Single(Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, name + "*"));
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // A quote inside a value is doubled: 5" disk is written as 5"" disk.
            Assert.Contains("5\"\" disk", lines[1]);
        }

        [Fact]
        public void ASecondNsfExportToTheSameNameGetsAFileInTheFolder()
        {
            string folder = NewFolder();
            ExportNSFLib nsf = new ExportNSFLib { destonationPath = folder };
            MethodInfo storePath = typeof(ExportNSFLib).GetMethod("GetStorePath", BindingFlags.NonPublic | BindingFlags.Instance);
            // The first path is created as a file, so the second call meets a name already taken.
            // The new name must stay in the same folder and carry no ':'.
            File.WriteAllText((string)storePath.Invoke(nsf, new object[] { "Alice", false }), "");
            string second = (string)storePath.Invoke(nsf, new object[] { "Alice", false });
            Assert.Equal(folder, Path.GetDirectoryName(second));
            Assert.DoesNotContain(':', Path.GetFileName(second));
        }
    }
}
