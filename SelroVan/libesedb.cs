/*
 * Opens an Exchange ESE database read-only through the ManagedEsent API and turns stored mail
 * items into EML files and Aspose MAPI calendar and task objects. Open runs Esedb_Init, which sets
 * the page size, creates the instance and session, attaches and opens the file, and then fills the
 * table list. GetTableName depends on that shared state (Esedb_session, dbid, EseTableList), so it
 * only works between a successful Open and CloseESEDB. CreateEmlMsg, CreateMapiAppointment and
 * CreateMapiTask work only from a MailBoxMessageHeader and files on disk. They write the decoded
 * address text back into that header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Isam.Esent.Interop;
using MRG.Controls.UI;
using System.Text.RegularExpressions;
using dramezo;
using Aspose.Email;
using Exception = System.Exception;

using Aspose.Email.Outlook.Pst;
using Path = System.IO.Path;
using Microsoft.Isam.Esent.Interop.Windows8;
using Aspose.Email.Mapi;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Esedb_Init logs this value right after calling esentutlInfo and passes it to the engine
        /// as the page size. It also uses the value to pick the Exchange version label.
        /// </summary>
        public int pageSize { get; set; }
        public string dbstate { get; set; }
        public bool recovery { get; set; }
        public System.IO.StreamWriter logStreamWriter { get; set; }
        public string database { get; set; }
        public string exchange_database_version { get; set; }
        public string database_type { get; set; }
        public string logFilePath { get; set; }
        /// <summary>
        /// Set to true only after both the attach and the open succeed. Set back to false when
        /// Esedb_Init fails. CloseESEDB releases the session and instance only while this is true.
        /// </summary>
        public bool databaseopen { get; set; }
        public string attachment_table_name20032007 { get; set; }
        public ListView logview { get; set; }
        public string last_error_message { get; set; }
        /// <summary>
        /// GetTableName searches this list. Esedb_Init fills it by calling getTableList once the
        /// database is open.
        /// </summary>
        public List<Esedb_table_info> EseTableList { get; set; }
        /// <summary>
        /// This session and Esedb_instance are created together in Esedb_Init. They are disposed
        /// together, session first, in CloseESEDB or in the failure path of Esedb_Init.
        /// </summary>
        public Session Esedb_session { get; set; }
        public Instance Esedb_instance { get; set; }
        /// <summary>
        /// This handle comes from JetOpenDatabase, and GetTableName uses it to open tables by name
        /// when the cached list has no match.
        /// </summary>
        public JET_DBID dbid { get; set; }
        public List<Mailbox> MailBoxList;
        public List<MailboxFolder> MailBoxFolderList;
        public TreeView treeView1 { get; set; }
        public ListView listView1 { get; set; }
        public Label loadingStatus { get; set; }
        public Label prStatus { get; set; }
        /// <summary>
        /// CreateEmlMsg builds its output path from this folder before it enters its try block, so
        /// this must be set before that method runs.
        /// </summary>
        public string tempPath { get; set; }
        public IProgressCallback callback { get; set; }


        /// <summary>
        /// Returns false without touching any state unless action is Constants.ESEDBVIEWER. It also
        /// returns false when no database path is set or when any engine call fails, and then
        /// last_error_message holds the reason.
        /// </summary>
        private bool Esedb_Init(string action)
        {
            if (action != Constants.ESEDBVIEWER)
            {
                return false;
            }
            try
            {
                if (!string.IsNullOrEmpty(database))
                {
                    LogWrite("Attempting to open ESEDB: " + database);
                    // The page size used below is logged right after this call, so the order
                    // matters: pageSize must be final before the engine parameter is set.
                    esentutlInfo();
                    LogWrite("Database_PageSize:=" + pageSize.ToString());
                    database_type = "Unknown";
                    // The database page size is a process-wide engine setting, so it is assigned
                    // before the instance below is created and initialised.
                    SystemParameters.DatabasePageSize = pageSize;
                    // The version label follows the page size: 4096 gives Exchange 2000/2003 and
                    // 32768 gives Exchange 2019. Any other size leaves exchange_database_version
                    // as it was, and database_type stays "Unknown".
                    if (pageSize == 4096)
                    {
                        exchange_database_version = "Exchange 2000/2003";
                    }
                    else if (pageSize == 8192)
                    {
                        exchange_database_version = "Exchange 2007";
                    }
                    else if (pageSize == 16384)
                    {
                        exchange_database_version = "Exchange 2010/2013/2016";
                    }
                    else if (pageSize == 32768)
                    {
                        exchange_database_version = "Exchange 2019";
                    }
                    Esedb_instance = new Instance("ESEDBViewer");
                    // Recovery is off, so the engine opens the file as it is on disk and replays
                    // no transaction logs. Both attach and open are read-only.
                    Esedb_instance.Parameters.Recovery = false;
                    Esedb_instance.Init();
                    Esedb_session = new Session(Esedb_instance);
                    Api.JetAttachDatabase(Esedb_session, database, AttachDatabaseGrbit.ReadOnly);
                    LogWrite("Database attached successfully: " + database);
                    JET_DBID dbid1;
                    // A database is attached first and then opened on the same session. The DBID
                    // returned here is kept in the dbid property for later table lookups.
                    Api.JetOpenDatabase(Esedb_session, database, null, out dbid1, OpenDatabaseGrbit.ReadOnly);
                    LogWrite("Database opened successfully: " + database);

                    dbid = dbid1;

                    databaseopen = true;
                    // If building the table list throws, the catch below still runs, disposes the
                    // session and instance, and clears databaseopen, even though it was just set
                    // to true.
                    getTableList();
                    return true;
                }
                else
                {
                    last_error_message = "Database name is Empty...";
                    LogWrite("Error: " + last_error_message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // What was created before the failure is released here, because CloseESEDB
                // releases nothing while databaseopen is false.
                Esedb_session?.Dispose();
                Esedb_instance?.Close();
                databaseopen = false;
                last_error_message = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// This is the public entry point. It passes action through unchanged, and the return value
        /// tells whether the database is open and the table list is loaded.
        /// </summary>
        public bool Open(string action)
        {
            return Esedb_Init(action);
        }
        /// <summary>
        /// Does nothing unless a successful Open set databaseopen. Errors while releasing are
        /// swallowed, so the caller gets no signal when cleanup fails.
        /// </summary>
        public void CloseESEDB()
        {
            try
            {
                if (databaseopen == true)
                {

                    // The session is disposed before the instance is closed, because an ESE
                    // instance ends after the sessions that use it.
                    Esedb_session.Dispose();
                    Esedb_instance.Close();
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns the matching table entry, or null when nothing matches and the table cannot be
        /// opened by name. When mailbox_folder_id is empty, the match is an exact name match that
        /// ignores case. Otherwise the table name must contain tablename and its id must match the
        /// folder id.
        /// </summary>
        private Esedb_table_info GetTableName(string tablename, string mailbox_folder_id)
        {
            Esedb_table_info container_info_tableinfo = null;
            try
            {
                // If EseTableList is null, the foreach throws into the outer catch. That also
                // skips the open-by-name fallback below, so the method returns null.
                foreach (var ESEDBTableInfo in EseTableList)
                {
                    try
                    {
                        // Entries with a null table_id can never match a folder id lookup. Any
                        // exception on one entry is swallowed and the loop moves on to the next
                        // entry.
                        if (!string.IsNullOrEmpty(mailbox_folder_id))
                        {
                            if (ESEDBTableInfo.table_id != null)
                            {
                                // This is a substring test that respects case. For example, a
                                // tablename of "Message" also accepts a table whose name only
                                // contains it, such as one with a numeric suffix.
                                if ((ESEDBTableInfo.Table_Name.Contains(tablename) == true))
                                {
                                    try
                                    {
                                        string fid = Constants.DEFAULTSTRING;
                                        string table_id = ESEDBTableInfo.table_id.ToLower();
                                        // A 16-character id is read as eight hex byte pairs. The
                                        // first four pairs are reversed and lose their leading
                                        // '0' characters; the last four are kept in order and lose
                                        // leading and trailing ones. For example,
                                        // "0100000000001a2b" gives "1" and "1a2b", so fid is
                                        // "11a2b", and "1000000000001a2b" gives "10" and "1a2b".
                                        // Ids of any other length skip this step and fid stays as
                                        // Constants.DEFAULTSTRING.
                                        if (mailbox_folder_id.Length == 16)
                                        {
                                            string pair0 = mailbox_folder_id.Substring(0, 2);
                                            string pair1 = mailbox_folder_id.Substring(2, 2);
                                            string pair2 = mailbox_folder_id.Substring(4, 2);
                                            string pair3 = mailbox_folder_id.Substring(6, 2);
                                            string pair4 = mailbox_folder_id.Substring(8, 2);
                                            string pair5 = mailbox_folder_id.Substring(10, 2);
                                            string pair6 = mailbox_folder_id.Substring(12, 2);
                                            string pair7 = mailbox_folder_id.Substring(14, 2);
                                            string first_bits = pair3 + pair2 + pair1 + pair0;
                                            // The reversed half is a number, so only its leading
                                            // zeros drop out.
                                            first_bits = first_bits.TrimStart(new char[] { '0' });
                                            string last_bits = pair4 + pair5 + pair6 + pair7;
                                            last_bits = last_bits.Trim(new char[] { '0' });
                                            fid = first_bits + last_bits;
                                        }
                                        // Any Constants.ESCAPESLASH text is removed from both the
                                        // derived id and the table id before they are compared.
                                        fid = fid.Replace(Constants.ESCAPESLASH, Constants.DEFAULTSTRING);
                                        table_id = table_id.Replace(Constants.ESCAPESLASH, Constants.DEFAULTSTRING);
                                        // table_id was lowercased above but fid was not, so this
                                        // match succeeds only when the hex digits in
                                        // mailbox_folder_id are already lowercase.
                                        if (fid == table_id)
                                        {
                                            container_info_tableinfo = ESEDBTableInfo;
                                            break;
                                        }
                                        // This is a second chance: the raw folder id and table id
                                        // are compared with case ignored on both sides, without
                                        // the byte rearrangement.
                                        if (ESEDBTableInfo.table_id.ToLower() == mailbox_folder_id.ToLower())
                                        {
                                            container_info_tableinfo = ESEDBTableInfo;
                                            break;
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // With no folder id, the comparison lowercases both names, so
                            // "Folders" and "folders" select the same entry.
                            if (ESEDBTableInfo.Table_Name.ToLower() == tablename.ToLower())
                            {
                                container_info_tableinfo = ESEDBTableInfo;
                                break;
                            }
                        }
                    }
                    catch { }
                }
                // When the cached list has no match, the table is opened by its exact name on the
                // current session and database.
                if (container_info_tableinfo == null)
                {
                    try
                    {
                        // This needs an open session and a valid dbid. A missing table throws, the
                        // exception is swallowed, and the method returns null.
                        using (var table = new Microsoft.Isam.Esent.Interop.Table(Esedb_session, dbid, tablename, OpenTableGrbit.ReadOnly))
                        {
                            container_info_tableinfo = new Esedb_table_info();
                            container_info_tableinfo.Table_Name = table.Name;
                            // table_id here is the text of the cursor handle opened for this
                            // lookup, and that cursor closes when the using block ends. The entry
                            // is not added to EseTableList, so the next lookup of the same name
                            // opens the table again.
                            container_info_tableinfo.table_id = table.JetTableid.ToString();
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return container_info_tableinfo;
        }
        /// <summary>
        /// Always returns the same path, tempPath combined with "invaild.eml". Each call overwrites
        /// that one file, so the caller must use or copy it before the next call. The path is
        /// returned even when writing failed inside the try.
        /// </summary>
        private string CreateEmlMsg(MailBoxMessageHeader messageheader)
        {
            var attachmentfilepath = Path.Combine(tempPath, "invaild.eml");
            try
            {
                // The folder is created when it is missing, so ToFile below has a place to write.
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                var mimeMessage = new Mime();
                var mainEntity = mimeMessage.MainEntity;
                // If the header points to an existing EML file, that file is parsed and saved
                // again as the output. The header fields are then ignored, and the parsed message
                // is stored back on the header.
                if (File.Exists(messageheader.message_emlPath) == true)
                {
                    mimeMessage = Mime.Parse(messageheader.message_emlPath);
                    messageheader.mimeheader = mimeMessage;
                }
                else
                {
                    // The To list is created even when message_to is empty. The From, Cc and Bcc
                    // lists are created only when their field has text.
                    mainEntity.To = new AddressList();
                    if (!string.IsNullOrEmpty(messageheader.message_to))
                    {
                        try
                        {
                            // Escaped angle brackets are decoded first, so that "Name &lt;a@b&gt;"
                            // can be split on '<'.
                            messageheader.message_to = messageheader.message_to.Replace("&lt;", "<");
                            messageheader.message_to = messageheader.message_to.Replace("&gt;", ">");
                            foreach (var currentMaile in Regex.Split(messageheader.message_to, ","))
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentMaile))
                                    {
                                        string[] SplitTO = Regex.Split(currentMaile, "<");
                                        int totallength = SplitTO.Length;
                                        string currname = Constants.DEFAULTSTRING;
                                        string currEmail = Constants.DEFAULTSTRING;
                                        // An entry with no '<' is passed whole as a single address
                                        // string.
                                        if (totallength == 1)
                                        {
                                            mainEntity.To.Add(new MailboxAddress(currentMaile));
                                            continue;
                                        }
                                        if (totallength > 1)
                                        {
                                            currname = SplitTO[0];
                                            currEmail = SplitTO[1];
                                            currEmail = currEmail.Replace(">", Constants.DEFAULTSTRING);
                                        }
                                        // When the name part equals the address part, the
                                        // one-argument form is used, so the address is not given a
                                        // display name identical to itself.
                                        if (currname == currEmail)
                                        {
                                            mainEntity.To.Add(new MailboxAddress(currname));
                                        }
                                        else
                                        {
                                            mainEntity.To.Add(new MailboxAddress(currname, currEmail));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    if (!string.IsNullOrEmpty(messageheader.message_from))
                    {
                        try
                        {
                            // This follows the same decode, split and name rules as the To field
                            // above, but adds the results to From.
                            mainEntity.From = new AddressList();
                            messageheader.message_from = messageheader.message_from.Replace("&lt;", "<");
                            messageheader.message_from = messageheader.message_from.Replace("&gt;", ">");
                            foreach (var currentMaile in Regex.Split(messageheader.message_from, ","))
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentMaile))
                                    {
                                        string[] SplitFrom = Regex.Split(currentMaile, "<");
                                        int totallength = SplitFrom.Length;
                                        if (totallength == 1)
                                        {
                                            mainEntity.From.Add(new MailboxAddress(currentMaile));
                                            continue;
                                        }
                                        string currname = Constants.DEFAULTSTRING;
                                        string currEmail = Constants.DEFAULTSTRING;
                                        if (totallength > 1)
                                        {
                                            currname = SplitFrom[0];
                                            currEmail = SplitFrom[1];
                                            currEmail = currEmail.Replace(">", Constants.DEFAULTSTRING);
                                        }
                                        if (currname == currEmail)
                                        {
                                            mainEntity.From.Add(new MailboxAddress(currname));
                                        }
                                        else
                                        {
                                            mainEntity.From.Add(new MailboxAddress(currname, currEmail));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    if (!string.IsNullOrEmpty(messageheader.message_cc))
                    {
                        try
                        {
                            // This follows the same address rules as the To field, and the results
                            // go to Cc.
                            mainEntity.Cc = new AddressList();
                            messageheader.message_cc = messageheader.message_cc.Replace("&lt;", "<");
                            messageheader.message_cc = messageheader.message_cc.Replace("&gt;", ">");
                            foreach (var currentMaile in Regex.Split(messageheader.message_cc, ","))
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentMaile))
                                    {
                                        string[] SplitCC = Regex.Split(currentMaile, "<");
                                        int totallength = SplitCC.Length;
                                        if (totallength == 1)
                                        {
                                            mainEntity.Cc.Add(new MailboxAddress(currentMaile));
                                            continue;
                                        }
                                        string currname = Constants.DEFAULTSTRING;
                                        string currEmail = Constants.DEFAULTSTRING;
                                        if (totallength > 1)
                                        {
                                            currname = SplitCC[0];
                                            currEmail = SplitCC[1];
                                            currEmail = currEmail.Replace(">", Constants.DEFAULTSTRING);
                                        }
                                        if (currname == currEmail)
                                        {
                                            mainEntity.Cc.Add(new MailboxAddress(currname));
                                        }
                                        else
                                        {
                                            mainEntity.Cc.Add(new MailboxAddress(currname, currEmail));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    if (!string.IsNullOrEmpty(messageheader.message_bcc))
                    {
                        try
                        {
                            // This follows the same address rules as the To field, and the results
                            // go to Bcc.
                            mainEntity.Bcc = new AddressList();
                            messageheader.message_bcc = messageheader.message_bcc.Replace("&lt;", "<");
                            messageheader.message_bcc = messageheader.message_bcc.Replace("&gt;", ">");
                            foreach (var currentMaile in Regex.Split(messageheader.message_bcc, ","))
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(currentMaile))
                                    {
                                        string[] SplitBCC = Regex.Split(currentMaile, "<");
                                        int totallength = SplitBCC.Length;
                                        if (totallength == 1)
                                        {
                                            mainEntity.Bcc.Add(new MailboxAddress(currentMaile));
                                            continue;
                                        }
                                        string currname = Constants.DEFAULTSTRING;
                                        string currEmail = Constants.DEFAULTSTRING;
                                        if (totallength > 1)
                                        {
                                            currname = SplitBCC[0];
                                            currEmail = SplitBCC[1];
                                            currEmail = currEmail.Replace(">", Constants.DEFAULTSTRING);
                                        }
                                        if (currname == currEmail)
                                        {
                                            mainEntity.Bcc.Add(new MailboxAddress(currname));
                                        }
                                        else
                                        {
                                            mainEntity.Bcc.Add(new MailboxAddress(currname, currEmail));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    if (!string.IsNullOrEmpty(messageheader.message_date))
                    {
                        try
                        {
                            // DateTime.Parse uses the current culture. Text it cannot read leaves
                            // the date unset and does not stop the remaining fields.
                            mainEntity.Date = DateTime.Parse(messageheader.message_date);
                        }
                        catch { }
                    }
                    if (!string.IsNullOrEmpty(messageheader.message_subject))
                    {
                        mainEntity.Subject = messageheader.message_subject;
                    }
                }
                // If saving throws, the error is swallowed. The path is still returned, and the
                // file may be missing or left from an earlier call.
                mimeMessage.ToFile(attachmentfilepath);
            }
            catch { }
            return attachmentfilepath;
        }
        /// <summary>
        /// Creates an Aspose MapiCalendar from the Mapi message header with all properties and attachments.
        /// </summary>
        /// <param name="objheader">The MailBoxMessageHeader containing the appointment data.</param>
        /// <returns>A populated MapiCalendar object.</returns>
        public MapiCalendar CreateMapiAppointment(MailBoxMessageHeader objheader)
        {
            var mapiAppointment = new MapiCalendar();

            // A null header, or a header without calendar data, gives back an empty MapiCalendar
            // and no error.
            if (objheader != null)
            {
                try
                {
                    if (objheader.messageInfo != null && objheader.messageInfo.calendar != null)
                    {
                        // -- Set recipients --
                        try
                        {
                            if (!string.IsNullOrEmpty(objheader.message_to))
                            {
                                objheader.message_to = objheader.message_to.Replace("&lt;", "<");
                                objheader.message_to = objheader.message_to.Replace("&gt;", ">");
                                // The header's message_to is decoded in place, so a later call
                                // with the same header gets text that is already decoded.
                                foreach (var recipient in objheader.message_to.Split(','))
                                {
                                    if (!string.IsNullOrEmpty(recipient))
                                    {
                                        string displayName = Constants.DEFAULTSTRING;
                                        string email = Constants.DEFAULTSTRING;

                                        // Recipients are split the same way as in
                                        // CreateEmlMsg. An entry with no '<' is used as
                                        // both the address and the display name, and an empty name
                                        // falls back to the address.
                                        if (recipient.Contains("<"))
                                        {
                                            var parts = recipient.Split('<');
                                            if (parts.Count() > 1)
                                            {
                                                displayName = parts[0];
                                                email = parts[1];
                                                email = email.Replace(">", Constants.DEFAULTSTRING);
                                                if (string.IsNullOrEmpty(displayName))
                                                {
                                                    displayName = email;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            displayName = recipient;
                                            email = recipient;
                                        }
                                        mapiAppointment.Recipients.Add(email, displayName, MapiRecipientType.MAPI_TO);
                                    }
                                }
                            }
                        }
                        catch { }
                        // -- Set appointment timing --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.calendar.appointment_start))
                        {
                            try
                            {
                                // Start and end are each parsed in their own try, so an unreadable
                                // start still lets the end be set. Nothing checks that the end
                                // comes after the start.
                                mapiAppointment.StartDate = DateTime.Parse(objheader.messageInfo.calendar.appointment_start);
                            }
                            catch { }
                        }

                        if (!string.IsNullOrEmpty(objheader.messageInfo.calendar.appointment_end))
                        {
                            try
                            {
                                mapiAppointment.EndDate = DateTime.Parse(objheader.messageInfo.calendar.appointment_end);
                            }
                            catch { }
                        }

                        // -- Set meeting location --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.calendar.appointment_location))
                        {
                            try
                            {
                                mapiAppointment.Location = objheader.messageInfo.calendar.appointment_location;
                            }
                            catch { }
                        }

                        // -- Set busy status --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.calendar.appointment_showas))
                        {
                            try
                            {
                                // Only the exact, case-sensitive texts "Busy", "Out of office" and
                                // "Free" map to their statuses. Any other non-empty text, such as
                                // "busy", becomes Tentative.
                                if (objheader.messageInfo.calendar.appointment_showas == "Busy")
                                {
                                    mapiAppointment.BusyStatus = MapiCalendarBusyStatus.Busy;
                                }
                                else if (objheader.messageInfo.calendar.appointment_showas == "Out of office")
                                {
                                    mapiAppointment.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                }
                                else if (objheader.messageInfo.calendar.appointment_showas == "Free")
                                {
                                    mapiAppointment.BusyStatus = MapiCalendarBusyStatus.Free;
                                }
                                else
                                {
                                    mapiAppointment.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                }

                            }
                            catch { }
                        }

                        // -- Set subject --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.calendar.appointment_subject))
                        {
                            try
                            {
                                // The appointment subject comes from the calendar data, whereas
                                // CreateMapiTask takes its subject from the header.
                                mapiAppointment.Subject = objheader.messageInfo.calendar.appointment_subject;
                            }
                            catch { }
                        }

                        // -- Set body content --

                        try
                        {
                            // Only one body is set, in this order of preference: HTML, then RTF,
                            // then plain text. For example, a message with both HTML and text
                            // bodies keeps only the HTML.
                            if (!string.IsNullOrEmpty(objheader.messageInfo.html_body))
                            {
                                mapiAppointment.SetBodyContent(objheader.messageInfo.html_body, BodyContentType.Html);
                            }
                            else if (!string.IsNullOrEmpty(objheader.messageInfo.rtf_body))
                            {
                                mapiAppointment.SetBodyContent(objheader.messageInfo.rtf_body, BodyContentType.Rtf);
                            }
                            else if (!string.IsNullOrEmpty(objheader.messageInfo.txt_body))
                            {
                                mapiAppointment.SetBodyContent(objheader.messageInfo.txt_body, BodyContentType.PlainText);
                            }
                        }
                        catch { }

                        // -- Add attachments --
                        try
                        {
                            // Attachments are read from their saved files on disk, and paths that
                            // do not exist are skipped. One attachment that fails to read or add
                            // ends the loop, and the rest are left out.
                            if (objheader.messageInfo != null && objheader.messageInfo.message_attachments != null)
                            {
                                foreach (var attachment in objheader.messageInfo.message_attachments)
                                {
                                    if (File.Exists(attachment.attachment_filepath))
                                    {
                                        byte[] data = File.ReadAllBytes(attachment.attachment_filepath);
                                        mapiAppointment.Attachments.Add(attachment.attachment_filename, data);
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }

            return mapiAppointment;
        }
        /// <summary>
        /// Creates an Aspose MapiTask from the Mapi message header with all properties and attachments.
        /// </summary>
        /// <param name="objheader">The MailBoxMessageHeader containing the task data.</param>
        /// <returns>A populated MapiTask object.</returns>
        public MapiTask CreateMapiTask(MailBoxMessageHeader objheader)
        {
            // A null header, or a header without task data, returns an empty MapiTask.
            var mapiTask = new MapiTask();
            if (objheader != null)
            {
                if (objheader.messageInfo != null && objheader.messageInfo.task != null)
                {
                    // Subject and owner are set outside any inner try. If either throws, this
                    // outer catch skips the body and the attachments, and the task is returned
                    // partly filled.
                    try
                    {
                        // -- Set recipients --
                        try
                        {
                            if (!string.IsNullOrEmpty(objheader.message_to))
                            {
                                objheader.message_to = objheader.message_to.Replace("&lt;", "<");
                                objheader.message_to = objheader.message_to.Replace("&gt;", ">");
                                // The recipients are parsed exactly as in CreateMapiAppointment
                                // and added as To recipients. message_to is decoded in place here
                                // too.
                                foreach (var recipient in objheader.message_to.Split(','))
                                {
                                    if (!string.IsNullOrEmpty(recipient))
                                    {
                                        string displayName = Constants.DEFAULTSTRING;
                                        string email = Constants.DEFAULTSTRING;

                                        if (recipient.Contains("<"))
                                        {
                                            var parts = recipient.Split('<');
                                            if (parts.Count() > 1)
                                            {
                                                displayName = parts[0];
                                                email = parts[1];
                                                email = email.Replace(">", Constants.DEFAULTSTRING);
                                                if (string.IsNullOrEmpty(displayName))
                                                {
                                                    displayName = email;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            displayName = recipient;
                                            email = recipient;
                                        }
                                        mapiTask.Recipients.Add(email, displayName, MapiRecipientType.MAPI_TO);
                                    }
                                }
                            }
                        }
                        catch { }
                        // -- Set reminder time if available --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.task.task_reminder))
                        {
                            // Each date sits in its own try, as in CreateMapiAppointment, so a value
                            // that cannot be parsed leaves only that date unset.
                            try
                            {
                                mapiTask.ReminderTime = DateTime.Parse(objheader.messageInfo.task.task_reminder);
                            }
                            catch { }
                        }

                        // -- Set task start and due dates if available --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.task.task_start))
                        {
                            try
                            {
                                mapiTask.StartDate = DateTime.Parse(objheader.messageInfo.task.task_start);
                            }
                            catch { }
                        }
                        if (!string.IsNullOrEmpty(objheader.messageInfo.task.task_due))
                        {
                            try
                            {
                                mapiTask.DueDate = DateTime.Parse(objheader.messageInfo.task.task_due);
                            }
                            catch { }
                        }

                        // -- Set subject --
                        if (!string.IsNullOrEmpty(objheader.message_subject))
                        {
                            // The subject comes from the header, not from the task data, and it is
                            // left unset when the header subject is empty.
                            mapiTask.Subject = objheader.message_subject;
                        }

                        // -- Set task owner if available --
                        if (!string.IsNullOrEmpty(objheader.messageInfo.task.task_owner))
                        {
                            // The owner is stored as plain text on the task's Users.Owner and is
                            // set only when the task data has an owner.
                            mapiTask.Users.Owner = objheader.messageInfo.task.task_owner;
                        }

                        // -- Set body content --

                        try
                        {
                            // The body follows the same HTML, RTF, then plain text preference as
                            // in CreateMapiAppointment.
                            if (!string.IsNullOrEmpty(objheader.messageInfo.html_body))
                            {
                                mapiTask.SetBodyContent(objheader.messageInfo.html_body, BodyContentType.Html);
                            }
                            else if (!string.IsNullOrEmpty(objheader.messageInfo.rtf_body))
                            {
                                mapiTask.SetBodyContent(objheader.messageInfo.rtf_body, BodyContentType.Rtf);
                            }
                            else if (!string.IsNullOrEmpty(objheader.messageInfo.txt_body))
                            {
                                mapiTask.SetBodyContent(objheader.messageInfo.txt_body, BodyContentType.PlainText);
                            }
                        }
                        catch { }
                        // -- Add attachments --
                        try
                        {
                            // Attachments are handled the same way as for appointments: missing
                            // files are skipped, and the first failure ends the loop.
                            if (objheader.messageInfo != null && objheader.messageInfo.message_attachments != null)
                            {
                                foreach (var attachment in objheader.messageInfo.message_attachments)
                                {
                                    if (File.Exists(attachment.attachment_filepath))
                                    {
                                        byte[] data = File.ReadAllBytes(attachment.attachment_filepath);
                                        mapiTask.Attachments.Add(attachment.attachment_filename, data);
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
            }
            // The task is returned even when some or all of its fields could not be set.
            return mapiTask;
        }
    }
}
