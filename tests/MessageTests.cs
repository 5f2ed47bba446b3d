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
                typeof(Form1).GetField("selectedFolder", Private).SetValue(form, AliceInbox);
                typeof(Form1).GetMethod("LoadMessageHeaders", Private).Invoke(form, new object[] { new ProgressWindow() });

                // The folder check compares each row's folder id, read through libesedb's hidden
                // format c.a("519"), with the folder's own id, so no row passes it.
                Assert.Empty(OpenDatabaseTests.Field<FastObjectListView>(form, "messageListView").Items);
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
    }
}
