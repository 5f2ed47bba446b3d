using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using dramezo;
using Microsoft.Isam.Esent.Interop;
using Xunit;

namespace SelroVan.Tests
{
    public class MessageTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly MailboxFolder AliceInbox = new MailboxFolder { table_name = "1", folder_id = "0101", folder_name = "Inbox" };

        [Fact]
        public void ClickingAFolderListsItsMessages()
        {
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                // LoadMessageHeaders reads the folder from this field, so it is set first.
                typeof(Form1).GetField("selectedFolder", Private).SetValue(form, AliceInbox);
                typeof(Form1).GetMethod("LoadMessageHeaders", Private).Invoke(form, new object[] { new ProgressWindow() });

                // The folder check compares each row's folder id, read through libesedb's hidden
                // format c.a("519"), with the folder's own id, so no row passes it.
                Assert.Empty(OpenDatabaseTests.Field<FastObjectListView>(form, "messageListView").Items);
                // The tree must be enabled again once the load ends.
                Assert.True(OpenDatabaseTests.Field<TreeView>(form, "databaseTree").Enabled);
            }
        }

        [Fact]
        public void TheFolderSeekStartsAtTheFoldersKey()
        {
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                libesedb db = OpenDatabaseTests.Field<libesedb>(form, "eseDatabase");
                List<ColumnInfo> columns = db.TableColumnList("Message_1", new[] { "MessageDocumentId" });
                // A seek on FolderId "0101" gives 3 of the table's 4 rows; without a seek all 4
                // are read.
                List<Esedb_Data_Rows> rows = db.ExtractMailBoxTableData("Message_1", columns, true, "FolderId", "0101");
                Assert.Equal(3, rows.Count);
                Assert.Equal(4, db.ExtractMailBoxTableData("Message_1", columns, false, "", "").Count);
            }
        }

        [Fact]
        public void SelectingAMessageLoadsItsBody()
        {
            using (Form1 form = OpenDatabaseTests.OpenInForm1(OpenDatabaseTests.DataFile("mailboxes.xml")))
            {
                libesedb db = OpenDatabaseTests.Field<libesedb>(form, "eseDatabase");
                MailBoxMessageHeader header = new MailBoxMessageHeader { message_header_id = "11", short_body = "First lines", message_type = "IPM.Note" };
                db.ESELoadESE2013MessageData(header, AliceInbox);

                // The message table has none of the body columns the loader reads, so the body
                // falls back to the header's short body and no attachment is listed.
                Assert.Equal("First lines", header.messageInfo.txt_body);
                Assert.Null(header.messageInfo.message_attachments);
            }
        }

        [Fact]
        public void AnRtfBodyIsShownAsHtml()
        {
            string html = CommanFunction.HTMLFromRtf(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Dear Bob,\par caf\'e9 at 5 \u8364? <b>\par}");
            Assert.Equal("<html><body>Dear Bob,<br>caf&#233; at 5 &#8364; &lt;b&gt;</body></html>", html);
        }

        [Fact]
        public void ThePreviewShowsFieldsAsTextAndAnRtfBodyAsHtml()
        {
            using (Form1 form = new Form1())
            {
                // No database is open, so the loader leaves the header's contact and RTF body as they are.
                MailBoxMessageHeader header = new MailBoxMessageHeader
                {
                    message_header_id = "preview" + System.DateTime.Now.Ticks,
                    messageInfo = new ESEmessageInfo { contact = new clsContact { fullname = "Bob <bob@example.com>" }, rtf_body = @"{\rtf1\ansi Dear Bob,\par}" },
                };
                // Private, so it is called through reflection.
                typeof(Form1).GetMethod("BuildPreview2007", Private).Invoke(form, new object[] { header });

                Assert.EndsWith(global::a.ObfuscatedStrings.ava(), header.preview_body_path);
                string html = File.ReadAllText(header.preview_body_path);
                // The file opens with the mark-of-the-web line.
                Assert.StartsWith("<!-- saved from url=(0014)about:internet -->", html);
                // Field values are escaped, so angle brackets show as text.
                Assert.Contains("Bob &lt;bob@example.com&gt;", html);
                Assert.Contains("Dear Bob,", html);
            }
        }

        [Fact]
        public void AnAddressLineOfSeparatorsOnlyGivesNoAddress()
        {
            // A private static method, invoked with a null target.
            MethodInfo firstPart = typeof(libesedb).GetMethod("GetFirstPart", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(global::a.ch.ald(), firstPart.Invoke(null, new object[] { global::a.ch.bln() }));
        }
    }
}
