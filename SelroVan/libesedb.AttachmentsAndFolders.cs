/*
 * Reads mail data from an ESE database through ManagedEsent (Microsoft.Isam.Esent.Interop) and
 * passes it to a WinForms UI. Folder rows become MailboxFolder objects and a folder tree, message
 * rows become header lists, and attachment rows are written as files under tempPath. Each table
 * read follows the same path: find the table with GetTableName, narrow its columns with
 * TableColumnList, fetch rows with ExtractMailBoxTableData or ExtractMailBoxTableDataSingleRow,
 * then read each field from the row hashtables with GetColumnValue. exchange_database_version
 * picks the loader, and the shared MailBoxList and MailBoxFolderList feed names and trees. Most
 * steps swallow exceptions, so a bad row, folder or attachment is skipped and the load carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Microsoft.Isam.Esent.Interop;
using dramezo;
using System.IO;


namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Sets the file name and saved path on each attachment of the given folder, reading from
        /// the attachment table whose name is the attachment prefix followed by the folder's
        /// table_name. An attachment keeps its earlier values when its row is missing, its name is
        /// rejected or its bytes cannot be written.
        /// </summary>
        private void Get_Attachment_BLOB_2013_2016_2019(List<clsAttachment> attachment_list, MailboxFolder currentSelectedFolder)
        {
            // The table name comes from the folder itself, so each folder is read from its own
            // table.
            string tablename = GlogalApplication.ATTACHMENT_TABLE_NAME_PREFIX + currentSelectedFolder.table_name;
            // When no such table is found, the method returns without touching any attachment.
            if (GetTableName(tablename, GlogalApplication.VALUE_UNDEFINED) != null)
            {
                // Only the columns named in the comma-separated constant are kept, in the table's
                // own column order. A null result means the table's columns could not be read.
                List<ColumnInfo> column_infos = TableColumnList(tablename, DatabaseHeaderInfo.ATTACHMENT_2013_2016_2019_COLUMN.Split(','));
                if (column_infos != null)
                {
                    // Each attachment is handled on its own. The outer catch means a failed row
                    // lookup skips only that attachment.
                    foreach (clsAttachment attachent_item in attachment_list)
                    {
                        try
                        {
                            // Fetches the row whose ID column equals this attachment's id. Null
                            // means there is no such row, and the attachment is skipped.
                            Esedb_Data_Rows current_attachment_info = ExtractMailBoxTableDataSingleRow(tablename, column_infos, true,
                                                        DatabaseHeaderInfo.ATTACHMENT_2013_2016_2019_COLUMN_ID, attachent_item.attachment_id);

                            if (current_attachment_info != null)
                            {

                                try
                                {
                                    List<Hashtable> rows = current_attachment_info.Rows;

                                    // GetColumnValue returns the first matching column's text, or
                                    // VALUE_UNDEFINED when the column is absent or holds a null
                                    // marker.
                                    string attachment_filename = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_2013_2016_2019_COLUMN_FILENAME, rows);
                                    string attachment_content = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_2013_2016_2019_COLUMN_CONTENT, rows);
                                    // Blank spaces in the stored name become
                                    // FILLE_NAME_BLANK_SPACE before the name is used as a file
                                    // name. The altered name is also the one stored on the item.
                                    attachment_filename = attachment_filename.Replace(GlogalApplication.BLANK_SPACE, GlogalApplication.FILLE_NAME_BLANK_SPACE);
                                    // tempPath is created before GetAttachmentFileLocation
                                    // resolves paths against it and before any file is written.
                                    if (!Directory.Exists(tempPath))
                                        Directory.CreateDirectory(tempPath);

                                    // Throws IOException when the name would resolve outside
                                    // tempPath. The catch around this block then skips the
                                    // attachment without recording anything.
                                    string attachment_file_loaction = GetAttachmentFileLocation(attachment_filename);
                                    try
                                    {
                                        // When the content is empty, no file is written, but the
                                        // item still receives the name and path below.
                                        if (!string.IsNullOrEmpty(attachment_content))
                                        {
                                            // The content column holds hex text. A throw from
                                            // decoding or writing goes to the catch below.
                                            // File.WriteAllBytes replaces an existing file, so two
                                            // attachments that reduce to the same name share one
                                            // path and the later one wins.
                                            var bytes = HexStringToBytes(attachment_content);
                                            File.WriteAllBytes(attachment_file_loaction, bytes);
                                        }

                                    }
                                    catch
                                    {
                                        // A file that could not be written is not recorded.
                                        continue;
                                    }

                                    // Reached only when the write succeeded or was skipped because
                                    // the content was empty.
                                    attachent_item.attachment_filename = attachment_filename;
                                    attachent_item.attachment_filepath = attachment_file_loaction;
                                }
                                catch { }

                            }
                        }
                        catch { }

                    }

                }
            }
        }
        /// <summary>
        /// Same extraction as the 2013-2019 method, but for the 2003/2007 layout. The caller names
        /// the attachment table, the row is matched on ATTACHMENT_20032007_COLUMN_ID, and the name
        /// and body come from the FHI_FILENAME and FHI_PARTBODY columns.
        /// </summary>
        private void Get_Attachment_BLOB_2003_2007(List<clsAttachment> attachment_list, string attachment_table_name)
        {
            // There is no GetTableName check here. A table that cannot be opened makes
            // TableColumnList return null, and the method then does nothing.
            List<ColumnInfo> column_infos = TableColumnList(attachment_table_name, DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN.Split(','));
            if (column_infos != null)
            {
                foreach (clsAttachment attachent_item in attachment_list)
                {
                    try
                    {
                        // Matches on ATTACHMENT_20032007_COLUMN_ID, while the overload without a
                        // table name matches on ATTACHMENT_20032007_COLUMN_FHI_ID.
                        Esedb_Data_Rows current_attachment_info = ExtractMailBoxTableDataSingleRow(attachment_table_name, column_infos, true,
                                                    DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_ID, attachent_item.attachment_id);

                        if (current_attachment_info != null)
                        {

                            try
                            {
                                List<Hashtable> rows = current_attachment_info.Rows;

                                string attachment_filename = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_FHI_FILENAME, rows);
                                string attachment_content = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_FHI_PARTBODY, rows);
                                // Spaces are swapped the same way as in the 2013-2019 path, and
                                // the swapped name is what gets stored.
                                attachment_filename = attachment_filename.Replace(GlogalApplication.BLANK_SPACE, GlogalApplication.FILLE_NAME_BLANK_SPACE);
                                if (!Directory.Exists(tempPath))
                                    Directory.CreateDirectory(tempPath);

                                // A name that would leave tempPath throws here and is swallowed by
                                // the catch that follows, so the item is not updated.
                                string attachment_file_loaction = GetAttachmentFileLocation(attachment_filename);
                                try
                                {
                                    // Empty content writes nothing, but the name and path are
                                    // still set below.
                                    if (!string.IsNullOrEmpty(attachment_content))
                                    {
                                        var bytes = HexStringToBytes(attachment_content);
                                        File.WriteAllBytes(attachment_file_loaction, bytes);
                                    }

                                }
                                catch
                                {
                                    // As in the 2013-2019 path, a failed decode or write leaves
                                    // this attachment without a name or path.
                                    continue;
                                }

                                attachent_item.attachment_filename = attachment_filename;
                                attachent_item.attachment_filepath = attachment_file_loaction;
                            }
                            catch { }

                        }
                    }
                    catch { }

                }

            }
        }

        /// <summary>
        /// Overload that reads from the attachment_table_name20032007 field instead of a passed
        /// name. The field must be set before the call; an unknown name makes TableColumnList
        /// return null, so nothing is extracted.
        /// </summary>
        private void Get_Attachment_BLOB_2003_2007(List<clsAttachment> attachment_list)
        {
            List<ColumnInfo> column_infos = TableColumnList(attachment_table_name20032007, DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN.Split(','));
            if (column_infos != null)
            {
                foreach (clsAttachment attachent_item in attachment_list)
                {
                    try
                    {
                        // Matches on ATTACHMENT_20032007_COLUMN_FHI_ID, not on the ID column used
                        // by the other 2003/2007 overload.
                        Esedb_Data_Rows current_attachment_info = ExtractMailBoxTableDataSingleRow(attachment_table_name20032007, column_infos, true,
                                                    DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_FHI_ID, attachent_item.attachment_id);

                        if (current_attachment_info != null)
                        {

                            try
                            {
                                List<Hashtable> rows = current_attachment_info.Rows;

                                string attachment_filename = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_FHI_FILENAME, rows);
                                string attachment_content = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_20032007_COLUMN_FHI_PARTBODY, rows);
                                // The swapped name is both written to disk and stored on the item,
                                // so the two always agree.
                                attachment_filename = attachment_filename.Replace(GlogalApplication.BLANK_SPACE, GlogalApplication.FILLE_NAME_BLANK_SPACE);
                                if (!Directory.Exists(tempPath))
                                    Directory.CreateDirectory(tempPath);

                                // Throws IOException for a name that resolves outside tempPath;
                                // the catch after this block swallows it.
                                string attachment_file_loaction = GetAttachmentFileLocation(attachment_filename);
                                try
                                {
                                    if (!string.IsNullOrEmpty(attachment_content))
                                    {
                                        var bytes = HexStringToBytes(attachment_content);
                                        // An existing file of the same name under tempPath is
                                        // overwritten.
                                        File.WriteAllBytes(attachment_file_loaction, bytes);
                                    }

                                }
                                catch
                                {
                                    continue;
                                }

                                attachent_item.attachment_filename = attachment_filename;
                                attachent_item.attachment_filepath = attachment_file_loaction;
                            }
                            catch { }

                        }
                    }
                    catch { }

                }

            }
        }
        /// <summary>
        /// Builds the output path for an attachment and rejects any path that would land outside
        /// tempPath. Path.GetFileName first drops any directory part, so a stored name such as
        /// a\b\report.pdf becomes tempPath\report.pdf.
        /// </summary>
        private string GetAttachmentFileLocation(string attachment_filename)
        {
            string file_location = Path.Combine(tempPath, Path.GetFileName(attachment_filename));
            // The base path is normalised to end in exactly one separator. With tempPath C:\t\att,
            // a path under C:\t\att2 therefore fails the prefix test. A name that resolves to the
            // folder itself or above it also fails: '..' gives C:\t, and '.' gives C:\t\att
            // without the trailing separator.
            string base_path = Path.GetFullPath(tempPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows treats paths.
            if (!Path.GetFullPath(file_location).StartsWith(base_path, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Attachment file name is not valid.");
            return file_location;
        }
        /// <summary>
        /// Picks the header loader from exchange_database_version. 2003 and 2007 share one loader,
        /// 2010 has its own, and 2013, 2016 and 2019 share another. Any other version returns an
        /// empty list, never null.
        /// </summary>
        public List<MailBoxMessageHeader> getFolderHeaderList(MailboxFolder currentSelectedFolder, Mailbox currentSelectedMailbox)
        {
            List<MailBoxMessageHeader> message_header_list = new List<MailBoxMessageHeader>();

            if (exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2003 ||
                exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2007)
            {
                message_header_list = LoadMessageHeader20032007(currentSelectedFolder);
            }
            else if (exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2010)
            {
                message_header_list = LoadMessageHeader2010(currentSelectedFolder, currentSelectedMailbox);
            }
            else if (exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2013 ||
                     exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2016 ||
                     exchange_database_version == GlogalApplication.EXCHANGE_VERSTION_2019)
            {
                message_header_list = LoadMessageHeader2013(currentSelectedFolder);
            }
            return message_header_list;
        }
        /// <summary>
        /// Returns the text of the first row hashtable that has column_name as a key, using an
        /// exact, case-sensitive match and formatting through COLUMN_TEXT_VALUE. With no such key,
        /// the result starts as VALUE_UNDEFINED. In every case the result is a non-null string, so
        /// callers can test it with IsNullOrEmpty, Contains or Replace directly.
        /// </summary>
        private string GetColumnValue(string column_name, List<Hashtable> rows)
        {
            string column_value = GlogalApplication.VALUE_UNDEFINED;
            bool found = false;

            foreach (Hashtable hashtable_item in rows)
            {
                // The found flag stops the outer loop after the inner break. Later hashtables with
                // the same key therefore never overwrite the first match.
                if (found)
                    break;
                foreach (string column_name_item in hashtable_item.Keys)
                {
                    if (column_name_item == column_name)
                    {
                        // string.Format turns the cell object into text, including a null cell.
                        // The two steps below then map the null markers to VALUE_UNDEFINED.
                        column_value = string.Format(GlogalApplication.COLUMN_TEXT_VALUE, hashtable_item[column_name_item]);
                        found = true;
                        break;
                    }
                }
            }
            // Replace works on substrings, so NULL_UNDEFINED is removed even inside a longer
            // value. NULL_VALUE is cleared only when it is the whole value.
            column_value = column_value.Replace(GlogalApplication.NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED);
            if (column_value == GlogalApplication.NULL_VALUE)
                column_value = GlogalApplication.VALUE_UNDEFINED;
            return column_value;
        }
        /// <summary>
        /// Filters already-read column descriptions down to the names in collist. The output order
        /// follows esedb_Table_Column_Infos, not collist, and a name listed twice in collist still
        /// adds its column once. A null source list throws into the outer catch and gives null. A
        /// null collist throws inside the per-item catch and gives an empty list.
        /// </summary>
        public List<ColumnInfo> TableColumnList(List<Esedb_table_column_info> esedb_Table_Column_Infos, string[] collist)
        {
            List<ColumnInfo> column_infos = new List<ColumnInfo>();
            try
            {
                foreach (Esedb_table_column_info item in esedb_Table_Column_Infos)
                {
                    try
                    {
                        foreach (string column_name in collist)
                        {
                            if (item.Column_Name == column_name)
                            {
                                column_infos.Add(item.columnInfo);
                                break;
                            }
                        }
                    }
                    catch { }
                }
                // Also reached when nothing matched, in which case the result is an empty list,
                // not null.
                return column_infos;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Reads the columns of a table through ManagedEsent's Api.GetTableColumns on the shared
        /// Esedb_session and dbid, and keeps those whose Name appears in collist. Returns null for
        /// a null or empty table_name or when the columns cannot be read. The callers here only
        /// test for null, so a table with none of the wanted columns still goes on to row
        /// extraction with an empty column list.
        /// </summary>
        public List<ColumnInfo> TableColumnList(string table_name, string[] collist)
        {
            try
            {
                List<ColumnInfo> column_infos = new List<ColumnInfo>();
                if (!string.IsNullOrEmpty(table_name))
                {
                    try
                    {
                        // ToList reads the whole column enumeration at once. A table that cannot
                        // be opened throws here and returns null through the catch below.
                        IList<ColumnInfo> columns = Api.GetTableColumns(Esedb_session, dbid, table_name).ToList();
                        foreach (ColumnInfo myCol in columns)
                        {
                            try
                            {
                                foreach (string column_name in collist)
                                {
                                    // Ordinal, case-sensitive name match. The break stops at the
                                    // first equal name in collist, so each column is added at most
                                    // once.
                                    if (myCol.Name == column_name)
                                    {
                                        column_infos.Add(myCol);
                                        break;
                                    }
                                }
                            }
                            catch { }


                        }
                        return column_infos;
                    }
                    catch { return null; }

                }
            }
            catch { }
            return null;

        }
        /// <summary>
        /// Builds the header list for one folder of a 2003/2007 database. Each row of the folder's
        /// table becomes a MailBoxMessageHeader after the sender, date and subject are assembled
        /// from fallback columns. Rows whose type is one of the listed HEADER_MESSAGE_TYPE values,
        /// or whose folder type is contacts, are dropped. A null folder, a missing table or
        /// unreadable columns give an empty list, and a row that throws is skipped.
        /// </summary>
        public List<MailBoxMessageHeader> LoadMessageHeader20032007(MailboxFolder currentSelectedFolder)
        {
            List<MailBoxMessageHeader> message_header_list = new List<MailBoxMessageHeader>();
            if (currentSelectedFolder != null)
            {
                Esedb_table_info esedb_table_info = null;
                // When the folder has a table_name, the table is looked up by that name. Without
                // one, folder_id is passed to GetTableName in place of VALUE_UNDEFINED.
                if (!string.IsNullOrEmpty(currentSelectedFolder.table_name))
                {
                    esedb_table_info = GetTableName(currentSelectedFolder.table_name, GlogalApplication.VALUE_UNDEFINED);
                }
                else
                {
                    esedb_table_info = GetTableName(currentSelectedFolder.table_name, currentSelectedFolder.folder_id);
                }
                if (esedb_table_info != null)
                {
                    List<ColumnInfo> column_infos = TableColumnList(esedb_table_info.Table_Name, DatabaseHeaderInfo.HEADER_2003_2007_COLUMN.Split(','));
                    if (column_infos != null)
                    {
                        // The status line is shown before any rows are read.
                        ShowLogMessage(GlogalApplication.STATUS_LOAD_FOLDER_HEADER);
                        // Reads the folder table's rows with the selected columns. A null result
                        // leaves the header list empty.
                        List<Esedb_Data_Rows> mailbox_data_row_list = ExtractMailBoxTableData(esedb_table_info.Table_Name, column_infos, false,
                                                                                                GlogalApplication.VALUE_UNDEFINED,
                                                                                                GlogalApplication.VALUE_UNDEFINED);
                        if (mailbox_data_row_list != null)
                        {


                            try
                            {
                                // The progress range runs from 0 to the number of rows read, and
                                // row_count, passed later through ShowLogMessage, is the step.
                                // row_count grows only for kept rows, so when rows are filtered
                                // out the progress stops short of the total.
                                if (callback != null)
                                    callback.Begin(0, mailbox_data_row_list.Count);
                            }
                            catch { }
                            int row_count = 0;
                            foreach (Esedb_Data_Rows Esedb_curent_data_row_item in mailbox_data_row_list)
                            {
                                try
                                {
                                    // A header object is created for every row but added only if
                                    // the row passes the type filter.
                                    MailBoxMessageHeader mailbox_header_item = new MailBoxMessageHeader();
                                    List<Hashtable> rows = Esedb_curent_data_row_item.Rows;
                                    if (rows != null)
                                    {
                                        string message_header_id = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_FHI_ID, rows);
                                        string message_type = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_CLASS, rows);
                                        // Despite the names, message_from starts as the
                                        // list-address header and message_to as the received
                                        // address. Both end up only shaping the sender text that
                                        // is stored in message_from.
                                        string message_from = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_LIST_ADDRESS_HEADER, rows);
                                        string message_to = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_MESSAGE_RECEIVED_ADDRESS, rows);
                                        string message_short_body = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_SHORT_BODY, rows);
                                        string message_has_attachment = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_HASATTACHMENT, rows);

                                        // With no received address, the sender text is replaced by
                                        // the first part of the recipients column.
                                        if (string.IsNullOrEmpty(message_to))
                                        {
                                            message_from = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_FHI_recipients, rows);
                                            if (!string.IsNullOrEmpty(message_from))
                                            {
                                                message_from = GetFirstPart(message_from);
                                            }

                                        }
                                        // When the sender text contains both EMAIL_FORMATTER and
                                        // EMAIL_FORMATTER_DOT, ExtractMatches pulls the address
                                        // from it into message_to, overriding the received
                                        // address.
                                        if (message_from.Contains(GlogalApplication.EMAIL_FORMATTER) && message_from.Contains(GlogalApplication.EMAIL_FORMATTER_DOT))
                                        {
                                            message_to = ExtractMatches(message_from);
                                        }
                                        // First fallback: while message_to is empty or lacks
                                        // EMAIL_FORMATTER, it is taken from the first part of
                                        // DISPLAY_TO.
                                        if (string.IsNullOrEmpty(message_to) || !message_to.Contains(GlogalApplication.EMAIL_FORMATTER))
                                        {
                                            message_to = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_DISPLAY_TO, rows);
                                            if (!string.IsNullOrEmpty(message_to))
                                            {
                                                message_to = GetFirstPart(message_to);
                                            }
                                        }
                                        // Second fallback, run only when DISPLAY_TO also gave no
                                        // usable address: the first part of FHI_TO.
                                        if (string.IsNullOrEmpty(message_to) || !message_to.Contains(GlogalApplication.EMAIL_FORMATTER))
                                        {
                                            message_to = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_FHI_TO, rows);
                                            if (!string.IsNullOrEmpty(message_to))
                                            {
                                                message_to = GetFirstPart(message_to);
                                            }
                                        }

                                        // The date is the first of the sent, received, delivery,
                                        // creation and last-modified times that yields a non-empty
                                        // formatted value. A column that FormatDateValue turns
                                        // into an empty string also passes on to the next one.
                                        // When all five fail, the header's date stays empty.
                                        string message_datetime = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_SENTTIME, rows);
                                        if (!string.IsNullOrEmpty(message_datetime))
                                        {
                                            message_datetime = FormatDateValue(message_datetime, GlogalApplication.DATE_TIME_FORMAT);
                                        }
                                        if (string.IsNullOrEmpty(message_datetime))
                                        {
                                            message_datetime = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_RECEIVEDTIME, rows);
                                            if (!string.IsNullOrEmpty(message_datetime))
                                            {
                                                message_datetime = FormatDateValue(message_datetime, GlogalApplication.DATE_TIME_FORMAT);
                                            }
                                        }
                                        if (string.IsNullOrEmpty(message_datetime))
                                        {
                                            message_datetime = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_DELIVERYTIME, rows);
                                            if (!string.IsNullOrEmpty(message_datetime))
                                            {
                                                message_datetime = FormatDateValue(message_datetime, GlogalApplication.DATE_TIME_FORMAT);
                                            }
                                        }
                                        if (string.IsNullOrEmpty(message_datetime))
                                        {
                                            message_datetime = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_CREATIONTIME, rows);
                                            if (!string.IsNullOrEmpty(message_datetime))
                                            {
                                                message_datetime = FormatDateValue(message_datetime, GlogalApplication.DATE_TIME_FORMAT);
                                            }
                                        }
                                        if (string.IsNullOrEmpty(message_datetime))
                                        {
                                            message_datetime = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_LASTMODIFIEDTIME, rows);
                                            if (!string.IsNullOrEmpty(message_datetime))
                                            {
                                                message_datetime = FormatDateValue(message_datetime, GlogalApplication.DATE_TIME_FORMAT);
                                            }
                                        }

                                        // The folder type is read here but used only in the
                                        // contacts test of the filter below.
                                        string message_folder_type = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_FOLDER_TYPE, rows);
                                        string message_contain = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_SUBJECT_PREFIX, rows);
                                        string message_subject = GetColumnValue(DatabaseHeaderInfo.HEADER_2003_2007_COLUMN_FHI_subject, rows);

                                        // Merges the address into the sender text. If the sender
                                        // has no DISPLAY_NAME_CONTAIN marker and message_to
                                        // contains EMAIL_FORMATTER, the text becomes sender +
                                        // marker + address + closing bracket. Otherwise, the text
                                        // between the marker and the closing bracket is checked,
                                        // and if it is not an address it is replaced.
                                        if (!string.IsNullOrEmpty(message_to))
                                        {
                                            if (!message_from.Contains(GlogalApplication.DISPLAY_NAME_CONTAIN))
                                            {
                                                if (message_to.Contains(GlogalApplication.EMAIL_FORMATTER))
                                                    message_from = message_from + GlogalApplication.DISPLAY_NAME_CONTAIN + message_to + GlogalApplication.DISPLAY_NAME_CLOSING_ANGLE_BRACKLE;
                                            }
                                            else if (!string.IsNullOrEmpty(message_to))
                                            {
                                                // Finds the text between the marker and the closing
                                                // bracket so it can be tested as an address.
                                                var stringBetweenText = FindTextBetween(message_from, GlogalApplication.DISPLAY_NAME_CONTAIN, GlogalApplication.DISPLAY_NAME_CLOSING_ANGLE_BRACKLE);
                                                if (!IsAnEmail(stringBetweenText))
                                                {
                                                    // Takes the first comma-separated entry of
                                                    // message_to that IsAnEmail accepts. If none is
                                                    // accepted, message_to is used whole as the
                                                    // replacement.
                                                    foreach (string email in message_to.Split(','))
                                                    {
                                                        if (!string.IsNullOrEmpty(email) && IsAnEmail(email))
                                                        {
                                                            message_to = email;
                                                            break;
                                                        }
                                                    }
                                                    // Replace swaps every occurrence of the bracketed
                                                    // text in message_from, not only the one between the
                                                    // markers. An empty or null bracketed text makes
                                                    // Replace throw, and the row is then dropped by the
                                                    // catch around it.
                                                    message_from = message_from.Replace(stringBetweenText, message_to);

                                                }
                                            }
                                        }


                                        // A non-empty subject prefix is joined to the subject with
                                        // NEW_LINE_SPACE. The combined text is stored as
                                        // message_subject and also shown in the log line.
                                        if (!string.IsNullOrEmpty(message_contain))
                                        {
                                            message_contain = message_contain + GlogalApplication.NEW_LINE_SPACE;
                                        }
                                        message_contain = message_contain + message_subject;
                                        
                                        // A row is kept only when message_type matches none of the
                                        // listed HEADER_MESSAGE_TYPE constants and the lower-cased
                                        // folder type is not HEADER_TYPE_CONTACTS. Types are
                                        // compared exactly as GetColumnValue returns them, with no
                                        // case folding.
                                        if (!(
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_2007 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_2003 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_2 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_3 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_4 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_5 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_6 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_7 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_8 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_9 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_10 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_11 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_12 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_13 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_14 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_15 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_16 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_17 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_18 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_19 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_20 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_21 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_22 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_23 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_24 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_25 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_26 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_27 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_28 ||
                                       message_type == GlogalApplication.HEADER_MESSAGE_TYPE_29 ||
                                       message_folder_type.ToLower() == GlogalApplication.HEADER_TYPE_CONTACTS)
                                       )
                                        {
                                            // message_to is not stored on the header; it only fed
                                            // the sender text above.
                                            mailbox_header_item.message_header_id = message_header_id;
                                            mailbox_header_item.message_type = message_type;
                                            mailbox_header_item.message_from = message_from;
                                            mailbox_header_item.message_hasattachment = message_has_attachment;

                                            mailbox_header_item.message_subject = message_contain;
                                            mailbox_header_item.message_date = message_datetime;
                                            mailbox_header_item.short_body = message_short_body;

                                            message_header_list.Add(mailbox_header_item);

                                            // row_count is passed before it is incremented, so the
                                            // first kept row reports step 0.
                                            ShowLogMessage(GlogalApplication.STATUS_ADD_HEADER + message_contain, row_count);
                                            row_count++;
                                        }


                                    }
                                    // The abort check runs after every row, whether kept or
                                    // dropped. A row that throws earlier skips the check, so an
                                    // abort is noticed on the next row that completes, and the
                                    // headers collected so far are returned.
                                    try
                                    {
                                        if (callback != null)
                                            if (callback.IsAborting) break;
                                    }
                                    catch { }
                                }
                                catch { }


                            }
                        }

                    }


                }


            }
           
            return message_header_list;
        }
        /// <summary>
        /// Finds the name of the 2003/2007 attachment table by scanning the object-store table. It
        /// falls back to ATTACHMENT_TABLE_NAME_20032007_DEFAULT when the table, its columns or a
        /// matching row is missing. Rows of MYOBJECT_MESSAGE_TYPE give a parent folder id. Among
        /// rows of ATTACHEMENT_TABLE_VALUE2, the one whose folder id equals that parent supplies
        /// the name.
        /// </summary>
        public string get20032007AttachmentTableName()
        {
            string attachment_table_name = GlogalApplication.ATTACHMENT_TABLE_NAME_20032007_DEFAULT;
            Esedb_table_info esedb_table_info = GetTableName(GlogalApplication.EMAIL_MYOBJECT_STORE_OID_4EMAIL_MESSAGE_STOREONLY_VERSION20032007_TABLE_NAME, GlogalApplication.VALUE_UNDEFINED);
            if (esedb_table_info != null)
            {
                List<ColumnInfo> column_infos = TableColumnList(esedb_table_info.Table_Name, DatabaseHeaderInfo.MYOBJECT_COLUMNS.Split(','));
                if (column_infos != null)
                {
                    List<Esedb_Data_Rows> mailbox_data_row_list = ExtractMailBoxTableData(esedb_table_info.Table_Name, column_infos, false,
                                                                                                GlogalApplication.VALUE_UNDEFINED,
                                                                                                GlogalApplication.VALUE_UNDEFINED);
                    if (mailbox_data_row_list != null)
                    {
                        List<Esedb_Data_Rows> current_mailbox_data_row_list = new List<Esedb_Data_Rows>();
                        // parent_table_name is set in the first pass and checked in the second, so
                        // a parent row may appear after its candidate rows in table order. With no
                        // MYOBJECT row, it stays VALUE_UNDEFINED and only candidates whose folder
                        // id has that same value can match.
                        string parent_table_name = GlogalApplication.VALUE_UNDEFINED;
                        foreach (Esedb_Data_Rows esedb_mailbox_data_row_Item in mailbox_data_row_list)
                        {

                            List<Hashtable> rows = esedb_mailbox_data_row_Item.Rows;
                            if (rows != null)
                            {
                                string folder_id = GetColumnValue(DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_FOLDER_ID_HEADER_2003_2007, rows);
                                string message_type = GetColumnValue(DatabaseHeaderInfo.H_DATABASE_FILE_VERSION_MESSAGE_TYPE_2003_2007, rows);
                                // When several MYOBJECT_MESSAGE_TYPE rows exist, the last one read
                                // sets the parent. A row of neither type is ignored.
                                if (message_type == GlogalApplication.MYOBJECT_MESSAGE_TYPE)
                                {
                                    parent_table_name = GetColumnValue(DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_FOLDER_ID_HEADER_2003_2007, rows);
                                }
                                if (message_type == GlogalApplication.ATTACHEMENT_TABLE_VALUE2)
                                {
                                    current_mailbox_data_row_list.Add(esedb_mailbox_data_row_Item);
                                }
                            }

                        }

                        // When several candidates match the parent, the last one read sets the
                        // name.
                        foreach (Esedb_Data_Rows esedb_mailbox_data_row_Item in current_mailbox_data_row_list)
                        {

                            List<Hashtable> rows = esedb_mailbox_data_row_Item.Rows;
                            if (rows != null)
                            {
                                string folder_id = GetColumnValue(DatabaseHeaderInfo.EXCHANGE_DATABASE_VERSION_FOLDER_ID_HEADER_2003_2007, rows);
                                if (folder_id == parent_table_name)
                                {
                                    // The name is read from the column that
                                    // ATTACHMENT_2013_2016_2019_COLUMN_FILENAME names, even though
                                    // this is the 2003/2007 table.
                                    attachment_table_name = GetColumnValue(DatabaseHeaderInfo.ATTACHMENT_2013_2016_2019_COLUMN_FILENAME, rows);
                                }
                            }
                        }
                    }
                }
            }
            return attachment_table_name;
        }
        /// <summary>
        /// Looks up a mailbox's display name by id in MailBoxList, and the first equal id wins.
        /// Returns VALUE_UNDEFINED when the list is null or has no match. The exception is a
        /// WINDOWS_LIVE_MAIL_VERSION database, where a miss gives
        /// WINDOWS_LIVE_MAIL_VERSION_MAILBOX_NAME.
        /// </summary>
        public string Get_mailbox_name(string mailbox_id)
        {
            string mailbox_name = GlogalApplication.VALUE_UNDEFINED;
            if (MailBoxList != null)
            {
                foreach (Mailbox mailbox_item in MailBoxList)
                {
                    if (mailbox_item.mailbox_id == mailbox_id)
                    {
                        mailbox_name = mailbox_item.mailbox_name;
                        break;
                    }
                }
            }
            if (database_type == GlogalApplication.WINDOWS_LIVE_MAIL_VERSION)
            {
                if (mailbox_name == GlogalApplication.VALUE_UNDEFINED) mailbox_name = GlogalApplication.WINDOWS_LIVE_MAIL_VERSION_MAILBOX_NAME;
            }
            return mailbox_name;
        }

        /// <summary>
        /// Returns the folders of MailBoxFolderList that belong to mailbox_id, in list order. Null
        /// means the folder list has not been built. An empty list means it has been built but
        /// holds no folder of that mailbox.
        /// </summary>
        private List<MailboxFolder> Get_MailBox_Folder_List(string mailbox_id)
        {
            List<MailboxFolder> mailBoxFolder_list = null;
            if (MailBoxFolderList != null)
            {
                mailBoxFolder_list = new List<MailboxFolder>();
                foreach (MailboxFolder item in MailBoxFolderList)
                {
                    if (item.mailbox_id == mailbox_id)
                    {
                        mailBoxFolder_list.Add(item);
                    }
                }
            }
            return mailBoxFolder_list;
        }

        /// <summary>
        /// Returns the direct children of parent_id. A folder counts as a child when its
        /// parent_folder_id equals parent_id. It also counts when parent_id is its mailbox id and
        /// its parent_folder_id is VALUE_01, which lets a mailbox id act as the parent of that
        /// mailbox's top folders. A null input list gives null, which CreateFolderTree treats as
        /// having no children.
        /// </summary>
        private List<MailboxFolder> Get_Folder_List_By_Parent(List<MailboxFolder> mailFolderList, string parent_id)
        {
            List<MailboxFolder> mailBoxFolder_list = null;
            if (mailFolderList != null)
            {
                mailBoxFolder_list = new List<MailboxFolder>();
                foreach (MailboxFolder item in mailFolderList)
                {
                    if (item.parent_folder_id == parent_id)
                    {
                        mailBoxFolder_list.Add(item);
                    }
                    // Both tests run for each folder. A folder meeting both is added twice, which
                    // needs mailbox_id, parent_folder_id and parent_id all equal to VALUE_01.
                    if (item.mailbox_id == parent_id && item.parent_folder_id == GlogalApplication.VALUE_01)
                    {
                        mailBoxFolder_list.Add(item);
                    }
                }
            }
            return mailBoxFolder_list;
        }
        /// <summary>
        /// Adds the child folders of parentNode to the tree depth-first and stores each new
        /// TreeNode in the folder's folder_node. A childless folder whose name equals one of the
        /// two FOLDER_TREE_EXCEPTION names is left out. The parent links must form a tree, because
        /// a folder that is its own ancestor would make the recursion endless. An error on one
        /// folder is swallowed, which also drops that folder's subtree.
        /// </summary>
        private void CreateFolderTree(TreeNode parentNode, string mailboxfolder_id, List<MailboxFolder> mailFolderList)
        {
            List<MailboxFolder> mailboxFolderList = Get_Folder_List_By_Parent(mailFolderList, mailboxfolder_id);
            if (mailboxFolderList != null && mailboxFolderList.Count > GlogalApplication.VALUE_00)
            {
                foreach (MailboxFolder item in mailboxFolderList)
                {
                    ShowLogMessage(GlogalApplication.STATUS_LOAD_FOLDER_TREE + item.folder_name);
                    // Node creation runs on treeView1's thread. The recursive call inside the
                    // delegate is already on that thread, so InvokeRequired is false there and the
                    // whole subtree is built within this single Invoke.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                // Children are counted before deciding, so the exception-named
                                // folders are dropped only when they would be empty leaves.
                                int child_count = Get_Folder_List_By_Parent(mailFolderList, item.folder_id).Count;
                                if (!(child_count == GlogalApplication.VALUE_00 && item.folder_name == GlogalApplication.EXCHANGE_DATABASE_PUBLIC_DATA_FOLDER_TREE_EXCEPTION))
                                {
                                    if (!(child_count == GlogalApplication.VALUE_00 && item.folder_name == GlogalApplication.EXCHANGE_DATABASE_MAILBOX_DATA_FOLDER_TREE_EXCEPTION))
                                    {
                                        int imgindex = GetFolderImageIndex(item.folder_class, item.folder_name);
                                        // The folder name serves as both the node key and its
                                        // text, and the same image index is used for the normal
                                        // and the selected image.
                                        TreeNode node = parentNode.Nodes.Add(item.folder_name, item.folder_name, imgindex, imgindex);
                                        item.folder_node = node;
                                        CreateFolderTree(node, item.folder_id, mailFolderList);
                                    }
                                }
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        // Same steps as the delegate above, used when the caller is already on the
                        // tree view's thread.
                        try
                        {
                            int child_count = Get_Folder_List_By_Parent(mailFolderList, item.folder_id).Count;
                            if (!(child_count == GlogalApplication.VALUE_00 && item.folder_name == GlogalApplication.EXCHANGE_DATABASE_PUBLIC_DATA_FOLDER_TREE_EXCEPTION))
                            {
                                if (!(child_count == GlogalApplication.VALUE_00 && item.folder_name == GlogalApplication.EXCHANGE_DATABASE_MAILBOX_DATA_FOLDER_TREE_EXCEPTION))
                                {
                                    int imgindex = GetFolderImageIndex(item.folder_class, item.folder_name);
                                    TreeNode node = parentNode.Nodes.Add(item.folder_name, item.folder_name, imgindex, imgindex);
                                    item.folder_node = node;
                                    CreateFolderTree(node, item.folder_id, mailFolderList);
                                }
                            }
                        }
                        catch { }
                    }

                }
            }
        }
        /// <summary>
        /// Maps a folder to a position in the tree view's image list. It first tests the class and
        /// name against the calendar, contact, draft, journal and inbox constants. It then runs
        /// name-only tests for the INBOX_MODULE and deleted-item, note, sent-items and tasks
        /// constants. The first branch that matches wins, so a class containing both the calendar
        /// and contact tokens gets 4. Only the inputs are lower-cased, so a constant matches only
        /// if it is lower-case itself.
        /// </summary>
        private int GetFolderImageIndex(string folder_class, string folder_name)
        {
            int image_index = 0;

            // A null folder_class or folder_name throws NullReferenceException here.
            // CreateFolderTree's catch then leaves that folder out of the tree.
            if (folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CALENDAR ||
                folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CALENDAR_ICON_INDEX ||
                folder_class.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CALENDAR_ICON_INDEX) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CALENDAR_ICON_INDEX))
            {
                image_index = 4;
            }
            else if (folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CONTACT ||
                folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CONTACT_ICON_INDEX ||
                folder_class.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CONTACT_ICON_INDEX) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_CONTACT_ICON_INDEX_EXCEPTION))
            {
                image_index = 3;
            }
            else if (folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_DRAFT ||
                folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_DRAFT_ICON_INDEX ||  folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_DRAFT_ICON_INDEX_EXCEPTION))
            {
                image_index = 9;
            }
            else if (folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_JOURNAL ||
                folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_JOURNAL_ICON_INDEX ||
                folder_class.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_JOURNAL_ICON_INDEX) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_JOURNAL_ICON_INDEX_EXCEPTION))
            {
                image_index = 13;
            }
            else if (folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_INBOX ||
                folder_class.ToLower() == GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_INBOX_ICON_INDEX ||
                folder_class.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_INBOX_ICON_INDEX) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_INBOX_ICON_INDEX))

            {
                image_index = 7;
            }
            else if (folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_INBOX_MODULE) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_DELETED_ITEM))

            {
                image_index = 5;
            }
            else if (folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_NOTE_MODULE) ||
                folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_NOTE_MODULE_EXCEPTION))

            {
                image_index = 12;
            }
            else if (folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_SENT_ITEMST_MODULE))

            {
                image_index = 8;
            }
            else if (folder_name.ToLower().Contains(GlogalApplication.EXCHANGE_FOLDER_IMAGE_NAME_TASKS_MODULE))

            {
                image_index = 2;
            }
            else
            {
                // 0 is the fallback image for every folder that no branch above matched.
                image_index = 0;
            }
            return image_index;
        }
        /// <summary>
        /// Loads the folder list of a 2013-2019 database once and builds the mailbox trees under
        /// RootNode. MailBoxFolderList is filled from the Folder table only while it is null, so
        /// later calls reuse it. ExtractMailBoxMetaData and the tree building run on every call. If
        /// MailBoxList is null at the first call, each folder's mailbox_name is taken from
        /// Get_mailbox_name's fallback and no tree is built.
        /// </summary>
        public void Load_ESEDB_2013_2016_2016_PublicFolderInformation(TreeNode RootNode)
        {
            if (MailBoxFolderList == null)
            {
                // The list is assigned before the table is read. If the Folder table or its
                // columns are missing, the list stays empty and is never reloaded on later calls.
                MailBoxFolderList = new List<MailboxFolder>();
                // The table is looked up by the literal name Folder.
                Esedb_table_info esedb_table_info = GetTableName("Folder", GlogalApplication.VALUE_UNDEFINED);
                if (esedb_table_info != null)
                {
                    List<ColumnInfo> column_infos = TableColumnList(esedb_table_info.Table_Name, DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN.Split(','));
                    if (column_infos != null)
                    {
                        List<Esedb_Data_Rows> mailbox_data_row_list = ExtractMailBoxTableData(esedb_table_info.Table_Name, column_infos, false,
                                                                                                GlogalApplication.VALUE_UNDEFINED,
                                                                                                GlogalApplication.VALUE_UNDEFINED);
                        if (mailbox_data_row_list != null)
                        {

                            foreach (Esedb_Data_Rows esedb_mailbox_data_row_Item in mailbox_data_row_list)
                            {
                                MailboxFolder mailbox_folder_item = new MailboxFolder();
                                List<Hashtable> rows = esedb_mailbox_data_row_Item.Rows;
                                if (rows != null)
                                {
                                    string folder_id = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_FOLDER_ID, rows);
                                    string parent_folder_id = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_PARENT_FOLDER_ID, rows);
                                    string folder_name = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_FOLDER_NAME, rows);
                                    // The folder's mailbox id also serves as its table name.
                                    string mailbox_id_id = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_MAILBOX_ID, rows);
                                    string mailbox_name = Get_mailbox_name(mailbox_id_id);
                                    string folder_class = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_FOLDER_CLASS, rows);
                                    string folder_message_count = GetColumnValue(DatabaseHeaderInfo.FOLDER_2013_2016_2019_COLUMN_Message_Count, rows);


                                    // Each listed token is removed from the folder name by
                                    // replacing it with VALUE_UNDEFINED, and ReplaceInvalidChars
                                    // then handles the rest. Each Replace works on the output of
                                    // the one before, so the order matters when tokens overlap.
                                    folder_name = folder_name.Replace(GlogalApplication.EXCHANGE_FOLDER_INVALID_CHAR_FWIF_SUB_FOLDER, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.BLANK_SPACE_ENTITY, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.CARRIAGE_F0, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.BLANK_SPACE, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.HASH_TAG, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.SLASH_T, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.FTAG, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.EXCHANGE_FOLDER_INVALID_CHAR_T, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = folder_name.Replace(GlogalApplication.EXCHANGE_FOLDER_INVALID_CHAR_U, GlogalApplication.VALUE_UNDEFINED);
                                    folder_name = ReplaceInvalidChars(folder_name);
                                    mailbox_folder_item.folder_id = folder_id;
                                    mailbox_folder_item.parent_folder_id = parent_folder_id;
                                    mailbox_folder_item.folder_name = folder_name;
                                    mailbox_folder_item.mailbox_id = mailbox_id_id;
                                    mailbox_folder_item.mailbox_name = mailbox_name;
                                    mailbox_folder_item.folder_class = folder_class;
                                    mailbox_folder_item.message_count = folder_message_count;
                                    mailbox_folder_item.table_name = mailbox_id_id;

                                    MailBoxFolderList.Add(mailbox_folder_item);
                                }
                            }
                        }
                    }
                }
            }
            // Meta data is extracted for every folder on each call, including calls that reuse the
            // cached list.
            foreach (MailboxFolder item in MailBoxFolderList)
            {
                ExtractMailBoxMetaData(item.mailbox_id, item.parent_folder_id, item.folder_name);
            }
            if (MailBoxList != null)
            {
                foreach (Mailbox item in MailBoxList)
                {
                    // Every mailbox gets a root node, even one without folders. For such a
                    // mailbox, CreateMailboxFolderTree receives an empty list.
                    string _mailBoxId = item.mailbox_id;
                    ShowLogMessage(GlogalApplication.STATUS_LOAD_MAILBOX_TREE + item.mailbox_name);
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                // A mailbox keeps its root node across calls; a new node, with the
                                // mailbox name as its text, is added only when none exists.
                                if (item.RootMailBoxNode == null)
                                    item.RootMailBoxNode = RootNode.Nodes.Add(item.mailbox_name);
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (item.RootMailBoxNode == null)
                                item.RootMailBoxNode = RootNode.Nodes.Add(item.mailbox_name);
                        }
                        catch { }
                    }
                    // The mailbox's folders are stored on it before its tree is built from them.
                    List<MailboxFolder> mailFolderList = Get_MailBox_Folder_List(_mailBoxId);
                    item.FolderList = mailFolderList;
                    CreateMailboxFolderTree(mailFolderList, item.RootMailBoxNode, _mailBoxId);
                    // Control.Invoke is synchronous, so this empty delegate makes the loop wait
                    // until treeView1's thread has processed it before moving on to the next
                    // mailbox.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(delegate ()
                        {
                        }));
                    }
                }
            }

        }
        /// <summary>
        /// Appends a status line to logview when there is one, moving onto its thread if needed.
        /// Without a log view, the text goes to callback.SetText instead. Both null markers are
        /// replaced by VALUE_UNDEFINED before display. Any exception is swallowed, so logging never
        /// interrupts a load.
        /// </summary>
        private void ShowLogMessage(string logMessage)
        {
            try
            {
                if (logview != null)
                {
                    if (logview.InvokeRequired)
                    {
                        logview.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                // The text is cleaned inside the delegate, on the log view's
                                // thread.
                                logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                                ListViewItem viewItem = new ListViewItem(logMessage);

                                // Entries added while the count is even (the 1st, 3rd, 5th and so
                                // on) are shown in green. FontStyle.Regular has the value zero, so
                                // OR-ing it in keeps the current style.
                                if (logview.Items.Count % 2 == 0)
                                {
                                    viewItem.Font = new Font(viewItem.Font, viewItem.Font.Style | FontStyle.Regular);
                                    viewItem.ForeColor = Color.Green;
                                }
                                logview.Items.Add(viewItem);
                                // EnsureVisible scrolls to the new last item, and Invalidate
                                // followed by Update repaints immediately.
                                logview.EnsureVisible(logview.Items.Count - 1);
                                logview.Invalidate();
                                logview.Update();
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            // Same steps as in the delegate, for a caller already on the log
                            // view's thread.
                            logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                            ListViewItem viewItem = new ListViewItem(logMessage);

                            if (logview.Items.Count % 2 == 0)
                            {
                                viewItem.Font = new Font(viewItem.Font, viewItem.Font.Style | FontStyle.Regular);
                                viewItem.ForeColor = Color.Green;
                            }
                            logview.Items.Add(viewItem);
                            logview.EnsureVisible(logview.Items.Count - 1);
                            logview.Invalidate();
                            logview.Update();
                        }
                        catch { }
                    }
                }
                else if (callback != null)
                {
                    // callback is used only when there is no log view.
                    logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                    callback.SetText(logMessage);
                }
            }
            catch { }

        }
        /// <summary>
        /// Works like the one-argument overload but also reports progressStep. With a log view, the
        /// step is ignored. Without one, callback receives the text and StepTo(progressStep), and
        /// loadingStatus, plus prStatus when present, also show the text. Unlike the other
        /// overload, callback and loadingStatus are both updated when both exist.
        /// </summary>
        private void ShowLogMessage(string logMessage, int progressStep)
        {
            try
            {
                if (logview != null)
                {
                    if (logview.InvokeRequired)
                    {
                        logview.Invoke(new MethodInvoker(delegate ()
                        {
                            try
                            {
                                // The step number has no effect on the log view path; only the
                                // text is added.
                                logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                                ListViewItem viewItem = new ListViewItem(logMessage);


                                if (logview.Items.Count % 2 == 0)
                                {
                                    viewItem.Font = new Font(viewItem.Font, viewItem.Font.Style | FontStyle.Regular);
                                    viewItem.ForeColor = Color.Green;
                                }
                                logview.Items.Add(viewItem);
                                logview.EnsureVisible(logview.Items.Count - 1);
                                logview.Invalidate();
                                logview.Update();
                            }
                            catch { }
                        }));
                    }
                    else
                    {
                        try
                        {
                            logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                            ListViewItem viewItem = new ListViewItem(logMessage);


                            if (logview.Items.Count % 2 == 0)
                            {
                                viewItem.Font = new Font(viewItem.Font, viewItem.Font.Style | FontStyle.Regular);
                                viewItem.ForeColor = Color.Green;
                            }
                            logview.Items.Add(viewItem);
                            logview.EnsureVisible(logview.Items.Count - 1);
                            logview.Invalidate();
                            logview.Update();
                        }
                        catch { }
                    }
                }
                else
                {
                    // The callback and the status label are independent here, so either, both or
                    // neither may be set.
                    if (callback != null)
                    {
                        logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                        callback.SetText(logMessage);
                        // StepTo receives the step the caller passed. LoadMessageHeader20032007
                        // passes its kept-row count against a Begin range of 0 to the number of
                        // rows read.
                        callback.StepTo(progressStep);
                    }

                    if (loadingStatus != null)
                    {
                        // The label update is moved onto loadingStatus's thread. prStatus is set
                        // inside the same delegate, so it is also updated on that thread.
                        if (loadingStatus.InvokeRequired)
                        {
                            loadingStatus.Invoke(new MethodInvoker(delegate ()
                            {
                                logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                                loadingStatus.Text = logMessage;
                                // Update and Refresh force an immediate repaint of the label.
                                loadingStatus.Update();
                                loadingStatus.Refresh();
                                if (prStatus != null)
                                    prStatus.Text = logMessage;
                            }));
                        }
                        else
                        {
                            logMessage = logMessage.Replace(GlogalApplication.LOG_NULL_UNDEFINED, GlogalApplication.VALUE_UNDEFINED).Replace(GlogalApplication.LOG_NULL_VALUE, GlogalApplication.VALUE_UNDEFINED);
                            // Same label and prStatus update, for a caller already on the label's
                            // thread.
                            loadingStatus.Text = logMessage;
                            loadingStatus.Update();
                            loadingStatus.Refresh();
                            if (prStatus != null)
                                prStatus.Text = logMessage;
                        }
                    }
                }
            }
            catch { }
        }
    }
}
