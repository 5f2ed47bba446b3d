using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using dramezo;
using ExchangeService = Microsoft.Exchange.WebServices.Data.ExchangeService;
using Xunit;

namespace SelroVan.Tests
{
    public class ExchangeTests
    {
        /// <summary>
        /// Fills the login window by control name and clicks sign in, then hands back the window
        /// still shown so the test can read its state. The caller owns disposing it.
        /// </summary>
        static EWS_Office365Login SignIn(string user, string password)
        {
            EWS_Office365Login login = new EWS_Office365Login();
            login.Show();
            login.Controls.OfType<TextBox>().Single(t => t.Name == "txtUser").Text = user;
            login.Controls.OfType<TextBox>().Single(t => t.Name == "txtPassword").Text = password;
            login.Controls.OfType<Button>().Single(b => b.Name == "btnSignIn").PerformClick();
            return login;
        }

        [Fact]
        public void ASignInWithAnEmptyPasswordIsRefused()
        {
            // An empty password must stop before any connection. No service is kept, the
            // connecting flag stays false, and the window shows a message instead.
            using (EWS_Office365Login login = SignIn("alice@example.com", ""))
            {
                Assert.False(login.connecting_thread);
                Assert.Null(login.exservices);
                Assert.NotEmpty(login.Controls.OfType<Label>().Single(l => l.Name == "lblMessage").Text);
            }
        }

        [Fact]
        public void StartCreatesTheCheckedFoldersInTheTargetMailbox()
        {
            // Ticks make the user name new on each run. Its folder under StoreRoot is then new
            // too, so folders left by earlier runs cannot make the single-folder check below see
            // two matches.
            string user = "admin" + System.DateTime.Now.Ticks + "@example.com";
            EWS_Office365Login login = SignIn(user, "secret");
            Assert.True(login.connecting_thread);
            // After sign-in the mailbox list holds only the signed-in user.
            Assert.Equal(new[] { user }, login.MailBoxList);
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                TreeView tree = new TreeView();
                TreeNode node = tree.Nodes.Add("Alice").Nodes.Add("Inbox");
                // Only checked tree nodes are taken by the run. folder_node ties the MailboxFolder
                // to this node.
                node.Checked = true;
                List<Mailbox> mailboxes = new List<Mailbox> { new Mailbox { mailbox_id = "1", mailbox_name = "Alice", FolderList = new List<MailboxFolder> { new MailboxFolder { mailbox_id = "1", table_name = "1", folder_id = "0101", folder_name = "Inbox", folder_class = "IPF.Note", folder_node = node } } } };
                // Joined as Form1.btnExportExchange_Click joins them after the sign-in.
                EWSMapiCls ews = new EWSMapiCls { exservices = login.exservices, connecting_thread = true, currentmailbox = login.username, MailBoxList = login.MailBoxList, _access_paramiter = login._access_paramiter };
                Office365ExportOption export = new Office365ExportOption
                {
                    _ewsmapicls = ews, ExchangeMailBoxList = login.MailBoxList, MailBoxList = mailboxes, EWS_MailBoxList = login.MailBoxList,
                    SoftwareAs = global::a.ObfuscatedStrings.ayf(), tempPath = ExportTests.NewFolder() + "/", EDBFilePath = OpenDatabaseTests.DataFile("mailboxes.xml"),
                    _libesedb = OpenDatabaseTests.Field<libesedb>(form, "eseDatabase"), _access_paramiter = login._access_paramiter,
                    usertype = login.usertype, defaultusername = login.username, connecting_thread = true,
                };
                export.Show();
                var seen = new List<string>();
                Button start;
                using (LicenceTests.AnswerDialogs(null, seen))
                {
                    // The Start button can sit inside a container, so it is searched for through
                    // every nested control.
                    start = export.Controls.OfType<Control>().SelectMany(All).OfType<Button>().Single(b => b.Text == form_refs.StartButtonText());
                    start.PerformClick();
                    // Start stays off while the run goes on, so a second click starts no second run.
                    Assert.False(start.Enabled);
                    // The trial notice comes first, the completion message last.
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    // Messages are pumped so the dialog answerer's timer can fire. Waits for two
                    // dialogs, or at most 60 seconds.
                    while (seen.Count < 2 && clock.ElapsedMilliseconds < 60000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }
                // Start is turned back on only once the run has ended.
                Assert.True(start.Enabled);
                // The folder arrives under the target mailbox; its messages are read through
                // libesedb's hidden format c.a("519"), so none is found for it.
                string mailbox = Path.Combine(ExchangeService.StoreRoot, user);
                // Separators are normalised so the suffix matches whichever separator the path
                // uses.
                string folder = Assert.Single(Directory.GetDirectories(mailbox, "*", SearchOption.AllDirectories), d => d.Replace('\\', '/').EndsWith("Alice/Inbox"));
                Assert.Empty(Directory.GetFiles(folder));
            }
        }

        [Fact]
        public void AFailedSignInEndsTheWaitForTheConnection()
        {
            // An empty password makes the connection fail.
            using (Office365ExportOption export = new Office365ExportOption { MailBoxList = new List<Mailbox>(), _access_paramiter = new ixrenix_comman_api.AccessParameters { currentmailbox = "alice@example.com", password = "" } })
            {
                export.Show();
                var seen = new List<string>();
                using (LicenceTests.AnswerDialogs(null, seen))
                {
                    // The run's worker connects off the window's thread.
                    MethodInfo connect = typeof(Office365ExportOption).GetMethod("ConnectExchangeService", BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
                    // The window's thread keeps pumping while the worker runs, so the answerer can
                    // close the failure message. There is no time limit, so a call that never ends
                    // hangs the test.
                    var call = System.Threading.Tasks.Task.Run(() => connect.Invoke(export, null));
                    while (!call.IsCompleted)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }
                Assert.NotEmpty(seen);
                // A failed connection must clear the connecting flag, or later runs would keep
                // waiting on it.
                Assert.False(OpenDatabaseTests.Field<bool>(export, "_is_connecting"));
            }
        }

        [Fact]
        public void AContactKeepsItsHomeCountry()
        {
            // A new user name each run keeps the Contacts folder to this test's one file.
            string user = "carol" + System.DateTime.Now.Ticks + "@example.com";
            MapiContact contact = new MapiContact();
            contact.NameInfo.DisplayName = "Dave Patel";
            contact.PhysicalAddresses.HomeAddress.Country = "India";
            contact.PhysicalAddresses.HomeAddress.CountryCode = "IN";
            var folder = new Microsoft.Exchange.WebServices.Data.FolderId(Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Contacts, user);
            new EWSMapiCls { exservices = new ExchangeService() }.ImportContactItems(folder, contact);
            string saved = Assert.Single(Directory.GetFiles(Path.Combine(ExchangeService.StoreRoot, user, "Contacts")));
            Assert.Contains("PhysicalAddresses.Home: India", File.ReadAllLines(saved));
        }

        /// <summary>
        /// Depth first: the control itself, then all of its descendants.
        /// </summary>
        static IEnumerable<Control> All(Control control) => new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
    }
}
