/*
 * Loads the full content of one stored message row and attaches it to the header the caller passes
 * in. The folder's table is resolved through GetTableName, a column list is chosen from the
 * header's message_type, and one row keyed by message_header_id is read. Recipients come from a
 * MIME blob written to a temp file and parsed; when no blob is stored, they come from up to three
 * recipient text columns tried in turn. Bodies, attachment ids and the appointment, task or
 * contact fields are then filled into an ESEmessageInfo. Attachment blobs are fetched last, and
 * the object is stored in objheader.messageInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.IO;

using System.Windows.Forms;
using App.Resources;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Nothing is returned; all results are written into objheader (message_to, message_cc,
        /// message_bcc, message_emlPath, messageInfo). The method also relies on instance state
        /// (database_type, tempPath, Esedb_session, dbid) and on helper methods of this class, so
        /// the class must already have an open database before it is called. When objheader is
        /// non-null, currentSelectedFolder must be non-null as well, because its table_name is read
        /// before any other check. No exception handling appears here, so failures from the table
        /// reads or file I/O reach the caller.
        /// </summary>
        public void ESELoadESE2010MessageData(dramezo.MailBoxMessageHeader objheader, dramezo.MailboxFolder currentSelectedFolder, dramezo.Mailbox currentSelectedMailbox)
        {
            // html, rtf and text keep the raw body column values, so the body chain further down
            // can test which one is present before normalizing only that one.
            string html = null;
            string rtf = null;
            string text = null;
            // Starts as an empty string and is later replaced by the attachment column value. An
            // empty or null value means no attachment list is built.
            string ftattachno = "";
            // Stays null unless the MIME branch runs and Mime.Parse returns an object.
            dramezo.Mime _mime = null;
            // Holds the distinct recipient addresses gathered from the text recipient columns. The
            // contact branch later reuses its first three entries as fallbacks for email1 to
            // email3. It stays empty whenever the row carries MIME text, because only the non-MIME
            // path fills it.
            List<string> recent_to_list = new List<string>();
            // Created before any lookup, so a non-null header always receives an ESEmessageInfo at
            // the end. If the table, column list or row cannot be found, that object is simply
            // left as constructed.
            dramezo.ESEmessageInfo objMessage = new dramezo.ESEmessageInfo();
            // A null header skips every read, and the final assignment is skipped as well, so the
            // call has no effect.
            if (objheader != null)
            {
                string objTable = "";
                dramezo.Esedb_table_info esedb_Table_Info = null;
                // The table is located in one of two ways. When database_type equals the
                // GetString606 value, the prefix from GetString844 and the folder's table_name are
                // joined into one name, and GetTableName gets an empty second argument. Otherwise
                // the prefix and the folder name are passed to GetTableName separately.
                if (database_type == ResourceTable.GetString606())
                {
                    objTable = ResourceTable.GetString844() + currentSelectedFolder.table_name;
                    esedb_Table_Info = GetTableName(objTable, "");
                }
                else
                {
                    esedb_Table_Info = GetTableName(ResourceTable.GetString844(), currentSelectedFolder.table_name);
                }
                // Without table info, no row is read and the header ends up with the empty
                // objMessage created above.
                if (esedb_Table_Info != null)
                {
                    // Later reads use the name returned by GetTableName rather than
                    // the composed one.
                    objTable = esedb_Table_Info.Table_Name;
                    List<Microsoft.Isam.Esent.Interop.ColumnInfo> lstMessageColumns = null;
                    // message_type is lower-cased and compared with resource strings to pick the
                    // column set, so it must not be null here. Each set is a comma-separated
                    // constant split into names before TableColumnList resolves them against the
                    // table.
                    if (objheader.message_type.ToLower() == ResourceTable.GetString701())
                    {
                        lstMessageColumns = TableColumnList(objTable, dramezo.DatabaseHeaderInfo.MESSAGE_20032007_COLUMN.Split(','));
                    }
                    else if (objheader.message_type.ToLower() == ResourceTable.GetString703())
                    {
                        lstMessageColumns = TableColumnList(objTable, dramezo.DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_CONTACT.Split(','));
                    }
                    else if (objheader.message_type.ToLower() == ResourceTable.GetString570())
                    {
                        lstMessageColumns = TableColumnList(objTable, dramezo.DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_APPOINTMENT.Split(','));
                    }
                    else if (objheader.message_type.ToLower() == ResourceTable.GetString571())
                    {
                        lstMessageColumns = TableColumnList(objTable, dramezo.DatabaseHeaderInfo.MESSAGE_20032007_COLUMN_TASK.Split(','));
                    }
                    else
                    {
                        // Any message type that matches none of the three special comparisons uses
                        // the same default column set as the first branch.
                        lstMessageColumns = TableColumnList(objTable, dramezo.DatabaseHeaderInfo.MESSAGE_20032007_COLUMN.Split(','));
                    }
                    // A null column list skips all row reading. The header still receives
                    // objMessage at the end.
                    if (lstMessageColumns != null)
                    {
                        // Reads the single row of objTable whose key column, named by
                        // GetString845, matches message_header_id, limited to the columns chosen
                        // above. The true argument is passed through as given.
                        dramezo.Esedb_Data_Rows esedb_table_data = ExtractMailBoxTableDataSingleRow(objTable, lstMessageColumns, true, ResourceTable.GetString845(), objheader.message_header_id);

                        ExtractTableDataSingleRow(Esedb_session, dbid, objTable, ResourceTable.GetString846(), objheader.message_header_id, ResourceTable.GetString845());

                        // A null result or a null Rows list leaves objMessage unfilled. All later
                        // values are read by name from lstRows through GetColumnValue.
                        if (esedb_table_data != null)
                        {
                            List<Hashtable> lstRows = esedb_table_data.Rows;
                            if (lstRows != null)
                            {
                                // The MIME column decides where recipients come from. When it is
                                // null or empty, recipients are parsed from the text columns;
                                // otherwise the MIME text is parsed and its To, Cc and Bcc are
                                // used.
                                string strMime = GetColumnValue(ResourceTable.GetString706(), lstRows);
                                if (string.IsNullOrEmpty(strMime) == true)
                                {
                                    // First of three recipient sources. The second and third are
                                    // read only if this one adds no address.
                                    string to = GetColumnValue(ResourceTable.GetString707(), lstRows);
                                    if (string.IsNullOrEmpty(to) == false)
                                    {
                                        // The value is passed through NormalizeLines before
                                        // splitting. If normalization leaves nothing, this source
                                        // adds no address.
                                        to = NormalizeLines(to);
                                        if (string.IsNullOrEmpty(to) == false)
                                        {
                                            // The value is split on four separator strings.
                                            // StringSplitOptions.None keeps empty pieces, and the
                                            // next check drops them.
                                            foreach (string str in to.Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                            {
                                                if (string.IsNullOrEmpty(str) == false)
                                                {
                                                    // Each piece has GetString712 replaced by
                                                    // GetString713. ESC is then handled in one of two
                                                    // ways: if the piece contains GetString714, every
                                                    // ESC is removed; otherwise every ESC becomes
                                                    // BACKSLACH.
                                                    string newvalue = str.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                                    if (newvalue.Contains(ResourceTable.GetString714()))
                                                    {
                                                        newvalue = newvalue.Replace(dramezo.TextHelper.ESC, "");
                                                    }
                                                    else
                                                    {
                                                        newvalue = newvalue.Replace(dramezo.TextHelper.ESC, dramezo.TextHelper.BACKSLACH);
                                                    }
                                                    if (string.IsNullOrEmpty(newvalue) == false)
                                                    {
                                                        // GetMatchedEmails may return null or an empty list;
                                                        // both cases add nothing.
                                                        List<string> lstemailids = GetMatchedEmails(newvalue);
                                                        if (lstemailids != null && lstemailids.Count > 0)
                                                        {
                                                            foreach (string email in lstemailids)
                                                            {
                                                                if (string.IsNullOrEmpty(email) == false)
                                                                {
                                                                    // Comparison is done by StringArrayContains against the
                                                                    // addresses gathered so far, so each address is
                                                                    // added at most once.
                                                                    if (StringArrayContains(recent_to_list, email) == false)
                                                                    {
                                                                        // Addresses whose lower-cased form contains
                                                                        // GetString715 are rewritten before they are stored.
                                                                        // All other addresses are stored exactly as
                                                                        // GetMatchedEmails returned them.
                                                                        if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                                        {
                                                                            // Both GetString713 and GetString715 are replaced
                                                                            // with GetString566. The value stored in the list is
                                                                            // this rewritten form, not the address that was
                                                                            // checked with StringArrayContains above.
                                                                            string _email = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                                            _email = _email.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                                            // The last character of the rewritten value is
                                                                            // compared with STRING_PATH_SPERATOR, and
                                                                            // GetString567 is appended only when they differ. A
                                                                            // value that already ends with the separator is
                                                                            // therefore stored unchanged.
                                                                            if (_email.Substring(_email.Length - 1, 1) != dramezo.TextHelper.STRING_PATH_SPERATOR)
                                                                            {
                                                                                _email = _email + ResourceTable.GetString567();
                                                                            }
                                                                            recent_to_list.Add(_email);
                                                                        }
                                                                        else
                                                                        {
                                                                            // An address without the GetString715 marker is
                                                                            // added exactly as matched.
                                                                            recent_to_list.Add(email);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Second recipient source, read only when the first produced
                                    // no address. Its value goes through the same normalize,
                                    // split, ESC handling, matching and rewrite steps as the
                                    // first.
                                    if (recent_to_list.Count == 0)
                                    {
                                        // Reuses the same to variable, so the first source's value
                                        // is discarded once this read runs.
                                        to = GetColumnValue(ResourceTable.GetString716(), lstRows);
                                        if (string.IsNullOrEmpty(to) == false)
                                        {
                                            to = NormalizeLines(to);
                                            if (string.IsNullOrEmpty(to) == false)
                                            {
                                                foreach (string str in to.Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                                {
                                                    if (string.IsNullOrEmpty(str) == false)
                                                    {
                                                        string newvalue = str.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                                        if (newvalue.Contains(ResourceTable.GetString714()))
                                                        {
                                                            newvalue = newvalue.Replace(dramezo.TextHelper.ESC, "");
                                                        }
                                                        else
                                                        {
                                                            newvalue = newvalue.Replace(dramezo.TextHelper.ESC, dramezo.TextHelper.BACKSLACH);
                                                        }
                                                        if (string.IsNullOrEmpty(newvalue) == false)
                                                        {
                                                            List<string> lstemailids = GetMatchedEmails(newvalue);
                                                            if (lstemailids != null && lstemailids.Count > 0)
                                                            {
                                                                foreach (string email in lstemailids)
                                                                {
                                                                    if (string.IsNullOrEmpty(email) == false)
                                                                    {
                                                                        if (StringArrayContains(recent_to_list, email) == false)
                                                                        {
                                                                            if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                                            {
                                                                                string _email = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                                                _email = _email.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                                                if (_email.Substring(_email.Length - 1, 1) != dramezo.TextHelper.STRING_PATH_SPERATOR)
                                                                                {
                                                                                    _email = _email + ResourceTable.GetString567();
                                                                                }
                                                                                recent_to_list.Add(_email);
                                                                            }
                                                                            else
                                                                            {
                                                                                recent_to_list.Add(email);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Third and last recipient source, again used only when the
                                    // earlier two added nothing. The processing is identical to
                                    // the first source.
                                    if (recent_to_list.Count == 0)
                                    {
                                        to = GetColumnValue(ResourceTable.GetString717(), lstRows);
                                        if (string.IsNullOrEmpty(to) == false)
                                        {
                                            to = NormalizeLines(to);
                                            if (string.IsNullOrEmpty(to) == false)
                                            {
                                                foreach (string str in to.Split(new string[] { ResourceTable.GetString708(), ResourceTable.GetString709(), ResourceTable.GetString710(), ResourceTable.GetString711() }, StringSplitOptions.None))
                                                {
                                                    if (string.IsNullOrEmpty(str) == false)
                                                    {
                                                        string newvalue = str.Replace(ResourceTable.GetString712(), ResourceTable.GetString713());
                                                        if (newvalue.Contains(ResourceTable.GetString714()))
                                                        {
                                                            newvalue = newvalue.Replace(dramezo.TextHelper.ESC, "");
                                                        }
                                                        else
                                                        {
                                                            newvalue = newvalue.Replace(dramezo.TextHelper.ESC, dramezo.TextHelper.BACKSLACH);
                                                        }
                                                        if (string.IsNullOrEmpty(newvalue) == false)
                                                        {
                                                            List<string> lstemailids = GetMatchedEmails(newvalue);
                                                            if (lstemailids != null && lstemailids.Count > 0)
                                                            {
                                                                foreach (string email in lstemailids)
                                                                {
                                                                    if (string.IsNullOrEmpty(email) == false)
                                                                    {
                                                                        if (StringArrayContains(recent_to_list, email) == false)
                                                                        {
                                                                            if (email.ToLower().Contains(ResourceTable.GetString715()))
                                                                            {
                                                                                string _email = email.Replace(ResourceTable.GetString713(), ResourceTable.GetString566());
                                                                                _email = _email.Replace(ResourceTable.GetString715(), ResourceTable.GetString566());
                                                                                if (_email.Substring(_email.Length - 1, 1) != dramezo.TextHelper.STRING_PATH_SPERATOR)
                                                                                {
                                                                                    _email = _email + ResourceTable.GetString567();
                                                                                }
                                                                                recent_to_list.Add(_email);
                                                                            }
                                                                            else
                                                                            {
                                                                                recent_to_list.Add(email);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Addresses are joined with SEPRATOR. For example, two
                                    // collected addresses a and b give a, SEPRATOR, b. With no
                                    // addresses, message_to keeps whatever value the header
                                    // already had.
                                    if (recent_to_list.Count > 0)
                                    {
                                        objheader.message_to = string.Join(dramezo.TextHelper.SEPRATOR, recent_to_list.ToArray());
                                    }
                                }
                                else
                                {
                                    // MIME branch. The temp directory is created on demand before
                                    // the MIME text is written to disk for Mime.Parse.
                                    if (Directory.Exists(tempPath) == false)
                                    {
                                        Directory.CreateDirectory(tempPath);
                                    }

                                    // tempPath and the GetString719 name are joined by plain
                                    // concatenation, not Path.Combine. Any directory separator
                                    // must therefore already be part of one of the two strings.
                                    string emlFilePath = tempPath + ResourceTable.GetString719();
                                    // Every call uses this same path, so the file always holds the
                                    // MIME text of the most recently loaded message. The existing
                                    // copy is deleted first and then replaced.
                                    if (File.Exists(emlFilePath) == true)
                                    {
                                        File.Delete(emlFilePath);
                                    }
                                    // File.WriteAllText without an encoding argument writes UTF-8.
                                    // Mime.Parse then reads the text back from this path.
                                    File.WriteAllText(emlFilePath, strMime);
                                    _mime = dramezo.Mime.Parse(emlFilePath);
                                    // The file path and the parsed object are recorded only when
                                    // parsing returns an object. A null parse leaves the header's
                                    // recipients and message_emlPath as they were.
                                    if (_mime != null)
                                    {
                                        objheader.message_emlPath = emlFilePath;
                                        objMessage.MimeMessage = _mime;
                                        // To, Cc and Bcc are each copied only when the parsed main
                                        // entity has them. A missing list leaves the matching
                                        // header field unchanged.
                                        if (_mime.MainEntity.To != null)
                                        {
                                            objheader.message_to = _mime.MainEntity.To.ToAddressListString();
                                        }
                                        if (_mime.MainEntity.Cc != null)
                                        {
                                            objheader.message_cc = _mime.MainEntity.Cc.ToAddressListString();
                                        }
                                        if (_mime.MainEntity.Bcc != null)
                                        {
                                            objheader.message_bcc = _mime.MainEntity.Bcc.ToAddressListString();
                                        }
                                    }
                                }
                                // The chained assignments store each raw column value both in a
                                // local and on objMessage. The chain below then replaces at most
                                // one of the three with a processed form.
                                objMessage.html_body = html = GetColumnValue(ResourceTable.GetString720(), lstRows);
                                objMessage.rtf_body = rtf = GetColumnValue(ResourceTable.GetString721(), lstRows);
                                objMessage.txt_body = text = GetColumnValue(ResourceTable.GetString722(), lstRows);

                                // Only one body is processed, in this order of preference: HTML,
                                // then RTF, then plain text, then the header's short_body. For
                                // example, a row with empty HTML but non-empty RTF gets only its
                                // RTF decompressed.
                                if (string.IsNullOrEmpty(html) == false)
                                {
                                    // Only the HTML body is passed through NormalizeLines; rtf and text
                                    // keep their raw values in this case.
                                    objMessage.html_body = NormalizeLines(html);
                                }
                                else if (string.IsNullOrEmpty(rtf) == false)
                                {
                                    // When there is no HTML, the rtf body is run through DecompressData
                                    // with false, and text keeps its raw value.
                                    objMessage.rtf_body = DecompressData(rtf, false);
                                }
                                else if (string.IsNullOrEmpty(text) == false)
                                {
                                    // Plain text is used only when both HTML and RTF are empty,
                                    // and every ESC sequence is removed from it.
                                    objMessage.txt_body = text.Replace(dramezo.TextHelper.ESC, "");
                                }
                                else
                                {
                                    // With no stored body at all, txt_body falls back to the
                                    // header's short_body, so the viewer still has some text to
                                    // show.
                                    objMessage.txt_body = objheader.short_body;
                                }
                                // The attachment column is read in every branch of the recipient
                                // logic, whether MIME was present or not.
                                ftattachno = GetColumnValue(ResourceTable.GetString723(), lstRows);
                               
                                // The list is built only when the column has a value and
                                // objMessage does not already carry an attachment list.
                                if (string.IsNullOrEmpty(ftattachno) == false && objMessage.message_attachments == null)
                                {
                                    // Three replacements rewrite the raw value, one of them
                                    // turning GetString726 into SEPRATOR, before it is split on
                                    // commas.
                                    ftattachno = ftattachno.Replace(ResourceTable.GetString724(), ResourceTable.GetString725());
                                    ftattachno = ftattachno.Replace(ResourceTable.GetString726(), dramezo.TextHelper.SEPRATOR);
                                    ftattachno = ftattachno.Replace(ResourceTable.GetString727(), ResourceTable.GetString728());
                                    string[] strAttachments = ftattachno.Split(',');
                                    List<dramezo.clsAttachment> message_allattachments = new List<dramezo.clsAttachment>();
                                    foreach (string strAttach in strAttachments)
                                    {
                                        // Only pieces of at least 16 characters are kept, and
                                        // their first 16 characters become the attachment_id. For
                                        // example, a 20-character piece yields its first 16
                                        // characters, while a 10-character piece is dropped.
                                        if (string.IsNullOrEmpty(strAttach) == false && strAttach.Length >= 16)
                                        {
                                            dramezo.clsAttachment attachItem = new dramezo.clsAttachment();
                                            attachItem.attachment_id = strAttach.Substring(0, 16);
                                            message_allattachments.Add(attachItem);
                                        }
                                    }
                                    // The list is assigned even when no piece qualified.
                                    // message_attachments is then non-null, and the blob fetch at
                                    // the end still runs, with an empty list.
                                    objMessage.message_attachments = message_allattachments;
                                }
                                // Appointment fields are filled only for the appointment type.
                                // This check is separate from the task and contact checks below,
                                // but a given message_type can match only one of them.
                                if (objheader.message_type.ToLower() == ResourceTable.GetString570())
                                {
                                    dramezo.clsAppointment appointment = new dramezo.clsAppointment();
                                    // Timezone is taken from the first of five columns that gives
                                    // a non-empty value, in the order listed.
                                    appointment.appointment_timezone = GetColumnValue(ResourceTable.GetString729(), lstRows);
                                    
                                    if (string.IsNullOrEmpty(appointment.appointment_timezone) == true)
                                    {
                                        appointment.appointment_timezone = GetColumnValue(ResourceTable.GetString730(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_timezone) == true)
                                    {
                                        appointment.appointment_timezone = GetColumnValue(ResourceTable.GetString731(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_timezone) == true)
                                    {
                                        appointment.appointment_timezone = GetColumnValue(ResourceTable.GetString732(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_timezone) == true)
                                    {
                                        appointment.appointment_timezone = GetColumnValue(ResourceTable.GetString733(), lstRows);
                                    }

                                    // Location follows the same rule over four columns: the first
                                    // non-empty one wins.
                                    appointment.appointment_location = GetColumnValue(ResourceTable.GetString734(), lstRows);
                                    if (string.IsNullOrEmpty(appointment.appointment_location) == true)
                                    {
                                        appointment.appointment_location = GetColumnValue(ResourceTable.GetString735(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_location) == true)
                                    {
                                        appointment.appointment_location = GetColumnValue(ResourceTable.GetString736(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_location) == true)
                                    {
                                        appointment.appointment_location = GetColumnValue(ResourceTable.GetString737(), lstRows);
                                    }

                                    // Subject is read from one column here. If it is empty, it
                                    // falls back to the header's message_subject after the date
                                    // fields are read.
                                    appointment.appointment_subject = GetColumnValue(ResourceTable.GetString738(), lstRows);
                                    
                                    // Show-as status comes from the first non-empty of three
                                    // columns.
                                    appointment.appointment_showas = GetColumnValue(ResourceTable.GetString739(), lstRows);
                                    if (string.IsNullOrEmpty(appointment.appointment_showas) == true)
                                    {
                                        appointment.appointment_showas = GetColumnValue(ResourceTable.GetString740(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_showas) == true)
                                    {
                                        appointment.appointment_showas = GetColumnValue(ResourceTable.GetString741(), lstRows);
                                    }

                                    // Each start candidate is read and immediately passed through
                                    // FormatDateValue with the GetString743 format, and the chain
                                    // moves on only when the formatted result is null or empty. Up
                                    // to ten columns are tried, so a candidate whose formatting
                                    // yields empty is treated as missing.
                                    appointment.appointment_start = GetColumnValue(ResourceTable.GetString742(), lstRows);
                                    appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString744(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString745(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString746(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString747(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString748(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString749(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString750(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString751(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_start) == true)
                                    {
                                        appointment.appointment_start = GetColumnValue(ResourceTable.GetString752(), lstRows);
                                        appointment.appointment_start = FormatDateValue(appointment.appointment_start, ResourceTable.GetString743());
                                    }


                                    // End time uses the same read-then-format pattern over nine
                                    // columns. Its second candidate, GetString754, is also the
                                    // first due-date column of the task branch.
                                    appointment.appointment_end = GetColumnValue(ResourceTable.GetString753(), lstRows);
                                    appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString754(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString755(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString756(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString757(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString758(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString759(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString760(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(appointment.appointment_end) == true)
                                    {
                                        appointment.appointment_end = GetColumnValue(ResourceTable.GetString761(), lstRows);
                                        appointment.appointment_end = FormatDateValue(appointment.appointment_end, ResourceTable.GetString743());
                                    }

                                    // The appointment subject falls back to the header subject
                                    // only here, after all date fields are set.
                                    if (string.IsNullOrEmpty(appointment.appointment_subject) == true)
                                    {
                                        appointment.appointment_subject = objheader.message_subject;
                                    }
                                    // The filled appointment is attached to objMessage whether or
                                    // not any of its fields were found.
                                    objMessage.calendar = appointment;
                                }

                                // Task branch. The owner prefers the header's message_from and
                                // only then tries three columns, in order.
                                if (objheader.message_type.ToLower() == ResourceTable.GetString571())
                                {
                                    dramezo.clsTask task = new dramezo.clsTask();
                                    task.task_owner = objheader.message_from;
                                    if (string.IsNullOrEmpty(task.task_owner) == true)
                                    {
                                        task.task_owner = GetColumnValue(ResourceTable.GetString762(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(task.task_owner) == true)
                                    {
                                        task.task_owner = GetColumnValue(ResourceTable.GetString763(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(task.task_owner) == true)
                                    {
                                        task.task_owner = GetColumnValue(ResourceTable.GetString847(), lstRows);
                                    }

                                    // Category is a single read with no fallback. The contact
                                    // branch reads the same GetString764 column into categories.
                                    task.task_category = GetColumnValue(ResourceTable.GetString764(), lstRows);
                                    // Task start uses the same read-then-format chain as the
                                    // appointment dates, over eight columns. The first candidate
                                    // whose formatted value is non-empty wins.
                                    task.task_start = GetColumnValue(ResourceTable.GetString765(), lstRows);
                                    task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString766(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString767(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString768(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString848(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString849(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString850(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_start) == true)
                                    {
                                        task.task_start = GetColumnValue(ResourceTable.GetString851(), lstRows);
                                        task.task_start = FormatDateValue(task.task_start, ResourceTable.GetString743());
                                    }

                                    // Due date is tried over five columns, each formatted with the
                                    // GetString743 format before the emptiness check.
                                    task.task_due = GetColumnValue(ResourceTable.GetString754(), lstRows);
                                    task.task_due = FormatDateValue(task.task_due, ResourceTable.GetString743());
                                    if (string.IsNullOrEmpty(task.task_due) == true)
                                    {
                                        task.task_due = GetColumnValue(ResourceTable.GetString769(), lstRows);
                                        task.task_due = FormatDateValue(task.task_due, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_due) == true)
                                    {
                                        task.task_due = GetColumnValue(ResourceTable.GetString852(), lstRows);
                                        task.task_due = FormatDateValue(task.task_due, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_due) == true)
                                    {
                                        task.task_due = GetColumnValue(ResourceTable.GetString853(), lstRows);
                                        task.task_due = FormatDateValue(task.task_due, ResourceTable.GetString743());
                                    }
                                    if (string.IsNullOrEmpty(task.task_due) == true)
                                    {
                                        task.task_due = GetColumnValue(ResourceTable.GetString854(), lstRows);
                                        task.task_due = FormatDateValue(task.task_due, ResourceTable.GetString743());
                                    }

                                    // Reminder is a single read from GetString749, which is also
                                    // one of the appointment start candidates. It is formatted the
                                    // same way but has no fallback.
                                    task.task_reminder = GetColumnValue(ResourceTable.GetString749(), lstRows);
                                    task.task_reminder = FormatDateValue(task.task_reminder, ResourceTable.GetString743());

                                    // Subject order: the row's subject column, then the header's
                                    // message_subject, then the GetString855 column. As a last
                                    // resort, two columns are joined around GetString857.
                                    task.task_subject = GetColumnValue(ResourceTable.GetString738(), lstRows);
                                    if (string.IsNullOrEmpty(task.task_subject) == true)
                                    {
                                        task.task_subject = objheader.message_subject;
                                    }
                                    if (string.IsNullOrEmpty(task.task_subject) == true)
                                    {
                                        task.task_subject = GetColumnValue(ResourceTable.GetString855(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(task.task_subject) == true)
                                    {
                                        // This composed value is never empty, because GetString857
                                        // is always part of it, even when both columns return
                                        // nothing.
                                        task.task_subject = GetColumnValue(ResourceTable.GetString856(), lstRows) + ResourceTable.GetString857() + GetColumnValue(ResourceTable.GetString858(), lstRows);
                                    }
                                    // The task is attached whether or not any of its fields were
                                    // found.
                                    objMessage.task = task;
                                }
                                else if (objheader.message_type.ToLower() == ResourceTable.GetString703())
                                {
                                    // Contact branch. Most fields are plain reads, and several
                                    // take the first non-empty value from a short ordered list of
                                    // columns.
                                    dramezo.clsContact contact = new dramezo.clsContact();
                                    // Full name falls back to a second column when the first is
                                    // empty.
                                    contact.fullname = GetColumnValue(ResourceTable.GetString770(), lstRows);
                                    if (string.IsNullOrEmpty(contact.fullname) == true)
                                    {
                                        contact.fullname = GetColumnValue(ResourceTable.GetString771(), lstRows);
                                    }

                                    contact.subject = GetColumnValue(ResourceTable.GetString738(), lstRows);
                                    // Display-as takes the first non-empty of four columns. The
                                    // last candidate, GetString804, is also the final home-address
                                    // candidate.
                                    contact.display_as = GetColumnValue(ResourceTable.GetString772(), lstRows);
                                    if (string.IsNullOrEmpty(contact.display_as) == true)
                                    {
                                        contact.display_as = GetColumnValue(ResourceTable.GetString773(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.display_as) == true)
                                    {
                                        contact.display_as = GetColumnValue(ResourceTable.GetString774(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.display_as) == true)
                                    {
                                        contact.display_as = GetColumnValue(ResourceTable.GetString804(), lstRows);
                                    }

                                    contact.file_as1 = GetColumnValue(ResourceTable.GetString776(), lstRows);
                                    if (string.IsNullOrEmpty(contact.file_as1) == true)
                                    {
                                        contact.file_as2 = GetColumnValue(ResourceTable.GetString738(), lstRows);
                                    }
                                    // email1 walks a long ordered list of columns and keeps the
                                    // first non-empty value. If every column is empty, the
                                    // recipient list may still supply a value near the end of this
                                    // branch.
                                    contact.email1 = GetColumnValue(ResourceTable.GetString777(), lstRows);
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString778(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString779(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString780(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString781(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString782(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString783(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString778(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString780(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString784(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString859(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email1) == true)
                                    {
                                        contact.email1 = GetColumnValue(ResourceTable.GetString775(), lstRows);
                                    }

                                    // email2 uses its own ordered list of seven columns, with the
                                    // same first-non-empty rule.
                                    contact.email2 = GetColumnValue(ResourceTable.GetString785(), lstRows);
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString763(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString786(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString787(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString783(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString782(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true)
                                    {
                                        contact.email2 = GetColumnValue(ResourceTable.GetString788(), lstRows);
                                    }

                                    // email3 gets one read here; its only column fallback comes
                                    // after the display-as fields, and its recipient-list fallback
                                    // at the end of the branch.
                                    contact.email3 = GetColumnValue(ResourceTable.GetString789(), lstRows);
                                    // Birthday is formatted only when a value was read, so an
                                    // empty column stays empty rather than being passed to
                                    // FormatDateValue.
                                    contact.birthday = GetColumnValue(ResourceTable.GetString790(), lstRows);
                                    if (string.IsNullOrEmpty(contact.birthday) == false)
                                    {
                                        contact.birthday = FormatDateValue(contact.birthday, ResourceTable.GetString743());
                                    }

                                    // Anniversary follows the same rule as birthday: it is
                                    // formatted only when non-empty.
                                    contact.anniversary = GetColumnValue(ResourceTable.GetString791(), lstRows);
                                    if (string.IsNullOrEmpty(contact.anniversary) == false)
                                    {
                                        contact.anniversary = FormatDateValue(contact.anniversary, ResourceTable.GetString743());
                                    }

                                    // The second display-as value takes the first non-empty of
                                    // three columns.
                                    contact.display_as2 = GetColumnValue(ResourceTable.GetString792(), lstRows);
                                    if (string.IsNullOrEmpty(contact.display_as2))
                                    {
                                        contact.display_as2 = GetColumnValue(ResourceTable.GetString793(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.display_as2) == true)
                                    {
                                        contact.display_as2 = GetColumnValue(ResourceTable.GetString794(), lstRows);
                                    }


                                    // The email3 column fallback runs here, after the display-as
                                    // fields are read.
                                    if (string.IsNullOrEmpty(contact.email3) == true)
                                    {
                                        contact.email3 = GetColumnValue(ResourceTable.GetString795(), lstRows);
                                    }
                                    // The fields from here to the mobile number are single reads
                                    // with no fallback.
                                    contact.displayas3 = GetColumnValue(ResourceTable.GetString796(), lstRows);
                                    contact.state = GetColumnValue(ResourceTable.GetString797(), lstRows);
                                    contact.city = GetColumnValue(ResourceTable.GetString798(), lstRows);
                                    contact.country = GetColumnValue(ResourceTable.GetString799(), lstRows);
                                    contact.job_title = GetColumnValue(ResourceTable.GetString800(), lstRows);
                                    contact.mobile_no = GetColumnValue(ResourceTable.GetString801(), lstRows);
                                    if (string.IsNullOrEmpty(contact.mobile_no))
                                    {
                                        contact.mobile_no = GetColumnValue(ResourceTable.GetString801(), lstRows);
                                    }
                                    // Home address takes the first non-empty of three columns, and
                                    // the street the first non-empty of two.
                                    contact.home_address = GetColumnValue(ResourceTable.GetString802(), lstRows);
                                    if (string.IsNullOrEmpty(contact.home_address))
                                    {
                                        contact.home_address = GetColumnValue(ResourceTable.GetString803(), lstRows);
                                    }
                                    if (string.IsNullOrEmpty(contact.home_address))
                                    {
                                        contact.home_address = GetColumnValue(ResourceTable.GetString804(), lstRows);
                                    }
                                    contact.home_address_street = GetColumnValue(ResourceTable.GetString805(), lstRows);
                                    if (string.IsNullOrEmpty(contact.home_address_street))
                                    {
                                        contact.home_address_street = GetColumnValue(ResourceTable.GetString806(), lstRows);
                                    }
                                    // Home address state, city, postal code and country are single
                                    // reads.
                                    contact.home_address_state = GetColumnValue(ResourceTable.GetString807(), lstRows);
                                    contact.home_address_city = GetColumnValue(ResourceTable.GetString808(), lstRows);
                                    contact.home_address_postal_code = GetColumnValue(ResourceTable.GetString809(), lstRows);
                                    contact.home_address_country = GetColumnValue(ResourceTable.GetString810(), lstRows);
                                    // Home phone falls back to a second column when the first is
                                    // empty.
                                    contact.home_phone = GetColumnValue(ResourceTable.GetString811(), lstRows);
                                    if (string.IsNullOrEmpty(contact.home_phone) == true)
                                    {
                                        contact.home_phone = GetColumnValue(ResourceTable.GetString812(), lstRows);
                                    }
                                    // Business address and street are single reads. City, state,
                                    // postal code and country each have one fallback column.
                                    contact.business_address = GetColumnValue(ResourceTable.GetString813(), lstRows);
                                    contact.business_street = GetColumnValue(ResourceTable.GetString814(), lstRows);
                                    contact.business_city = GetColumnValue(ResourceTable.GetString815(), lstRows);
                                    if (string.IsNullOrEmpty(contact.business_city) == true)
                                    {
                                        contact.business_city = GetColumnValue(ResourceTable.GetString816(), lstRows);
                                    }
                                    contact.business_state = GetColumnValue(ResourceTable.GetString817(), lstRows);
                                    if (string.IsNullOrEmpty(contact.business_state) == true)
                                    {
                                        contact.business_state = GetColumnValue(ResourceTable.GetString818(), lstRows);
                                    }
                                    contact.business_postal_code = GetColumnValue(ResourceTable.GetString819(), lstRows);
                                    if (string.IsNullOrEmpty(contact.business_postal_code) == true)
                                    {
                                        contact.business_postal_code = GetColumnValue(ResourceTable.GetString820(), lstRows);
                                    }
                                    contact.business_country = GetColumnValue(ResourceTable.GetString821(), lstRows);
                                    if (string.IsNullOrEmpty(contact.business_country) == true)
                                    {
                                        contact.business_country = GetColumnValue(ResourceTable.GetString822(), lstRows);
                                    }
                                    // Business postal code gets a second fallback here, tried only
                                    // after the country has been read.
                                    if (string.IsNullOrEmpty(contact.business_postal_code) == true)
                                    {
                                        contact.business_postal_code = GetColumnValue(ResourceTable.GetString823(), lstRows);
                                    }
                                    // The remaining contact fields are plain single reads, apart
                                    // from the other fax number, which has one fallback column.
                                    contact.business_phone = GetColumnValue(ResourceTable.GetString824(), lstRows);
                                    contact.business_phone2 = GetColumnValue(ResourceTable.GetString825(), lstRows);
                                    contact.business_fax_number = GetColumnValue(ResourceTable.GetString826(), lstRows);
                                    contact.personal_homepage = GetColumnValue(ResourceTable.GetString827(), lstRows);
                                    contact.business_homepage = GetColumnValue(ResourceTable.GetString828(), lstRows);
                                    contact.company_name = GetColumnValue(ResourceTable.GetString829(), lstRows);
                                    contact.title_nick_name = GetColumnValue(ResourceTable.GetString830(), lstRows);
                                    contact.nickname = GetColumnValue(ResourceTable.GetString831(), lstRows);
                                    contact.initials = GetColumnValue(ResourceTable.GetString832(), lstRows);
                                    contact.middle_name = GetColumnValue(ResourceTable.GetString833(), lstRows);
                                    contact.last_name = GetColumnValue(ResourceTable.GetString834(), lstRows);
                                    contact.first_name = GetColumnValue(ResourceTable.GetString835(), lstRows);
                                    contact.suffix = GetColumnValue(ResourceTable.GetString836(), lstRows);
                                    contact.categories = GetColumnValue(ResourceTable.GetString764(), lstRows);
                                    contact.office_location = GetColumnValue(ResourceTable.GetString837(), lstRows);
                                    contact.department = GetColumnValue(ResourceTable.GetString838(), lstRows);
                                    contact.profession = GetColumnValue(ResourceTable.GetString839(), lstRows);
                                    contact.otherphoneno = GetColumnValue(ResourceTable.GetString840(), lstRows);
                                    contact.otherfaxno = GetColumnValue(ResourceTable.GetString841(), lstRows);
                                    if (string.IsNullOrEmpty(contact.otherfaxno) == true)
                                    {
                                        contact.otherfaxno = GetColumnValue(ResourceTable.GetString860(), lstRows);
                                    }
                                    contact.homephone2 = GetColumnValue(ResourceTable.GetString842(), lstRows);
                                    contact.fallowupflag = GetColumnValue(ResourceTable.GetString843(), lstRows);
                                    // Empty email fields are filled from the recipient list by
                                    // position. For example, with two collected addresses and all
                                    // three email fields empty, email1 gets entry 0, email2 gets
                                    // entry 1, and email3 stays empty. The list is filled only
                                    // when the row had no MIME text.
                                    if (string.IsNullOrEmpty(contact.email1) == true && recent_to_list.Count > 0)
                                    {
                                        contact.email1 = recent_to_list[0];
                                    }
                                    if (string.IsNullOrEmpty(contact.email2) == true && recent_to_list.Count > 1)
                                    {
                                        contact.email2 = recent_to_list[1];
                                    }
                                    if (string.IsNullOrEmpty(contact.email3) == true && recent_to_list.Count > 2)
                                    {
                                        contact.email3 = recent_to_list[2];
                                    }
                                    // The contact is attached whether or not any of its fields
                                    // were found.
                                    objMessage.contact = contact;
                                }
                                // Blobs are fetched for the attachment ids using the table name
                                // returned by GetTableName. This also happens when the list is
                                // empty.
                                if (objMessage.message_attachments != null)
                                {
                                    Get_Attachment_BLOB_2003_2007(objMessage.message_attachments, objTable);
                                }
                            }
                        }
                    }
                }
            }
            // Stores the result on every non-null header, including the cases where the table,
            // column list or row lookup failed and objMessage holds only its freshly constructed
            // state.
            if (objheader != null)
            {
                objheader.messageInfo = objMessage;
            }
        }
    }
}
