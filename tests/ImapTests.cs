using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using dramezo;
using MailKit;
using Xunit;

namespace SelroVan.Tests
{
    /// <summary>Needs the local IMAP server that .ci/run starts: 127.0.0.1:10143, tester@example.com / secret.</summary>
    public class ImapTests
    {
        /// <summary>
        /// Must match the local test server's address, port and account.
        /// </summary>
        const string Host = "127.0.0.1";
        const int Port = 10143;
        const string Account = "tester@example.com";

        static IMAPLogin SignIn(string password)
        {
            IMAPLogin login = new IMAPLogin { box_title = "IMAP" };
            login.Show();
            Control.ControlCollection c = login.Controls;
            c.OfType<TextBox>().Single(t => t.Name == "txtHost").Text = Host;
            c.OfType<NumericUpDown>().Single().Value = Port;
            // A plain connection, as the test server offers no TLS.
            c.OfType<ComboBox>().Single().SelectedItem = SecurityOptions.None;
            c.OfType<TextBox>().Single(t => t.Name == "txtEmail").Text = Account;
            c.OfType<TextBox>().Single(t => t.Name == "txtPassword").Text = password;
            c.OfType<Button>().Single(b => b.Name == "btnConnect").PerformClick();
            return login;
        }

        [Fact]
        public void AWrongPasswordStaysInTheLoginDialog()
        {
            using (IMAPLogin login = SignIn("wrong"))
            {
                // A refused login keeps no client and leaves the connecting flag false.
                Assert.Null(login.imap_client);
                Assert.False(login.connecting_thread);
                Assert.NotEmpty(login.Controls.OfType<Label>().Single(l => l.Name == "lblMessage").Text);
            }
        }

        [Fact]
        public void MigrationCreatesTheCheckedFoldersOfEveryMailbox()
        {
            IMAPLogin login = SignIn("secret");
            Assert.True(login.connecting_thread);
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                TreeView tree = new TreeView();
                // A prefix new on each run keeps folders left on the server by earlier runs from
                // matching the checks below.
                string prefix = "Run" + System.DateTime.Now.Ticks;
                List<Mailbox> mailboxes = new List<Mailbox>();
                foreach (string name in new[] { "Alice", "Bob" })
                {
                    TreeNode node = tree.Nodes.Add(prefix + name).Nodes.Add("Inbox");
                    node.Checked = true;
                    // Alice gets id "1" and folder "0101"; Bob gets "2" and "0201".
                    string id = name == "Alice" ? "1" : "2";
                    mailboxes.Add(new Mailbox { mailbox_id = id, mailbox_name = name, FolderList = new List<MailboxFolder> { new MailboxFolder { mailbox_id = id, table_name = id, folder_id = "0" + id + "01", folder_name = "Inbox", folder_node = node } } });
                }
                // MailBoxFolderList holds only Bob's folders, yet Alice's folder is expected on
                // the server as well.
                GMailMigrator migrator = new GMailMigrator
                {
                    SoftwareAs = global::a.ObfuscatedStrings.ayf(), pd = new vsoftware_comman_api.Product(), MailBoxList = mailboxes,
                    MailBoxFolderList = mailboxes[1].FolderList, EDBFilePath = OpenDatabaseTests.DataFile("mailboxes.xml"), _libesedb = OpenDatabaseTests.Field<libesedb>(form, "eseDatabase"),
                    tempPath = ExportTests.NewFolder() + "/", imapclientservices = login.imap_client, defaultusername = Account,
                };
                migrator.Show();
                var seen = new List<string>();
                using (LicenceTests.AnswerDialogs(null, seen))
                {
                    Button migrate = migrator.Controls.OfType<Control>().SelectMany(All).OfType<Button>().Single(b => b.Name == global::a.ch.bho());
                    migrate.PerformClick();
                    // The run ends with its completion message, which the answerer closes.
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    // Waits for the first dialog, or at most 60 seconds.
                    while (seen.Count == 0 && clock.ElapsedMilliseconds < 60000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }

                // A separate MailKit connection checks the server's side, apart from the client
                // under test.
                using (var client = new MailKit.Net.Imap.ImapClient())
                {
                    client.Connect(Host, Port, MailKit.Security.SecureSocketOptions.None);
                    client.Authenticate(Account, "secret");
                    // Matched with Contains, as a full name may carry a parent path.
                    var folders = client.GetFolders(client.PersonalNamespaces[0]).Select(f => f.FullName).ToList();
                    // Both mailboxes' folders arrive; their messages are read through libesedb's
                    // hidden format c.a("519"), so none is found for them.
                    foreach (string name in new[] { "Alice", "Bob" })
                    {
                        IMailFolder folder = client.GetFolder(Assert.Single(folders, f => f.Contains(prefix + name)));
                        folder.Open(FolderAccess.ReadOnly);
                        Assert.Equal(0, folder.Count);
                    }
                }
            }
        }

        [Fact]
        public void AFolderTheServerRefusesLeavesLaterFoldersAsNamed()
        {
            GMailMigrator migrator = new GMailMigrator { imapclientservices = new ImapClient(Host, Port, Account, "secret", SecurityOptions.None) };
            MethodInfo create = typeof(GMailMigrator).GetMethod("CreateDestinationFolderPath_BeforeExchnage", BindingFlags.NonPublic | BindingFlags.Instance);
            // This server takes no '.' in a folder name.
            Assert.Null(create.Invoke(migrator, new object[] { "Q1.2024", "" }));
            string name = "Kept" + System.DateTime.Now.Ticks;
            // A name after a refused one still comes back as given, after the ch.ald() prefix.
            Assert.Equal(global::a.ch.ald() + name, ((ImapFolderInfo)create.Invoke(migrator, new object[] { name, "" })).Name);
        }

        [Fact]
        public void AnAppendTheServerRefusesIsReported()
        {
            ImapClient client = new ImapClient(Host, Port, Account, "secret", SecurityOptions.None);
            string name = "Gone" + System.DateTime.Now.Ticks;
            // The folder is selected on this client, then deleted over a second connection, so the
            // append targets a folder the server no longer has.
            client.CreateFolder(name);
            client.SelectFolder(name);
            using (var other = new MailKit.Net.Imap.ImapClient())
            {
                other.Connect(Host, Port, MailKit.Security.SecureSocketOptions.None);
                other.Authenticate(Account, "secret");
                other.GetFolder(name).Delete();
            }
            GMailMigrator migrator = new GMailMigrator { imapclientservices = client, tempPath = ExportTests.NewFolder() + "/" };
            var message = new Aspose.Email.Mapi.MapiMessage { Subject = "Minutes", SenderName = "Carol", SenderEmailAddress = "carol@example.com" };
            MethodInfo append = typeof(GMailMigrator).GetMethod("AppendMessage", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Aspose.Email.Mapi.MapiMessage) }, null);
            // Reflection wraps the exception thrown by the append in TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => append.Invoke(migrator, new object[] { message }));
        }

        static IEnumerable<Control> All(Control control) => new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
    }
}
