/*
 * Reads rows out of an ESE database through ManagedEsent and keeps a text log of the work. The row
 * extractors open a table read-only on the shared Esedb_session and dbid, then place the cursor on
 * an exact key, on the first key at or after a value, or before the first row. For each row they
 * call getESERowData once per ColumnInfo, so a row becomes a list of one-entry Hashtables in
 * ColInfo order. getESERowData picks a retrieval call from the column type and turns each value,
 * or a fallback when retrieval fails, into a formatted string. esentutlInfo fills pageSize and
 * dbstate from an external process's output, ExtractMailBoxMetaData appends to MailBoxList, and
 * LogWrite lazily opens one shared writer that later calls append to.
 */
using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Vista;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Text;
using System.ComponentModel;

using dramezo;
using System.Windows.Forms;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Writes one log entry to the given writer and swallows any write error, so a failed log
        /// write never interrupts the extraction that called it.
        /// </summary>
        private void WriteLog(string logMessage, TextWriter w)
        {
            try
            {
                // The message is written through the c.a("519") format and followed by two more
                // lines; the Flush makes each entry reach the file right away, because the writer
                // stays open between calls.
                w.WriteLine(c.a("519"), logMessage);
                w.WriteLine(c.a("520"));
                w.WriteLine(c.a("542"));
                w.Flush();
            }
            catch(Exception ex) { }
        }
        /// <summary>
        /// Turns one mailbox record into a Mailbox entry when both its data and its type pass the
        /// checks below; any exception drops the record silently.
        /// </summary>
        private void ExtractMailBoxMetaData(string MailBoxId, string DataType, string MailBoxData)
        {
            // MailBoxList is created on first use, so callers may invoke this before anything else
            // has set it up.
            if (MailBoxList == null)
                MailBoxList = new List<Mailbox>();

            try
            {
                // Records whose data equals any of these three values are skipped entirely.
                if (!(MailBoxData == c.a("544") || MailBoxData == c.a("545") || MailBoxData == c.a("546")))
                {
                    // Only the five listed DataType values produce an entry; any other type is
                    // ignored even if the data is acceptable.
                    if (DataType == c.a("598") || DataType == c.a("599") || DataType == c.a("600") || DataType == c.a("601") || DataType == c.a("542"))
                    {
                        // The replacement runs before ReplaceInvalidChars, so the name stored
                        // below has had both cleanups applied in that order.
                        MailBoxData = MailBoxData.Replace(c.a("596"), c.a("542"));
                        Mailbox mailbox = new Mailbox();
                        mailbox.mailbox_id = MailBoxId;
                        MailBoxData = ReplaceInvalidChars(MailBoxData);
                        mailbox.mailbox_name = MailBoxData;
                        // No duplicate check is made: calling twice with the same MailBoxId adds
                        // two entries.
                        MailBoxList.Add(mailbox);
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Appends a message to the log file and then shows it, whether or not the file write
        /// succeeded.
        /// </summary>
        public void LogWrite(string logMessage)
        {
            // When no path has been set, a fixed default from c.a("633") is used and stored, so
            // later calls reuse it.
            if (String.IsNullOrEmpty(logFilePath))
            {
                logFilePath = c.a("633");
            }

            try
            {
                FileStream fs;

                // Only the first call in the process lifetime opens the file; later calls reuse
                // logStreamWriter, which is never closed here.
                if (logStreamWriter == null)
                {
                    if (File.Exists(logFilePath))
                    {
                        // Deleting any existing file first means each run starts a fresh log
                        // instead of appending to the previous one.
                        File.Delete(logFilePath);
                    }

                    fs = new FileStream(logFilePath, FileMode.OpenOrCreate);
                    logStreamWriter = new StreamWriter(fs);
                    // A timestamp line heads the new log before the first message.
                    logStreamWriter.WriteLine(DateTime.Now.ToString());
                }

                WriteLog(logMessage, logStreamWriter);
            }
            catch (Exception ex)
            { }
            // Called outside the try, so an exception thrown by ShowLogMessage reaches the caller.
            ShowLogMessage(logMessage);
        }
        /// <summary>
        /// Runs an external program from the system directory against the current database, reads
        /// its standard output line by line, and stores two values it finds there into pageSize and
        /// dbstate.
        /// </summary>
        public void esentutlInfo()
        {
            Process proc = null;
            try
            {
                ProcessStartInfo si = new ProcessStartInfo();
                si.FileName = c.a("634");
                si.WorkingDirectory = Environment.SystemDirectory;
                // The database path is placed between the two argument pieces from c.a("635") and
                // c.a("543").
                si.Arguments = c.a("635") + database + c.a("543");
                si.UseShellExecute = false;
                si.ErrorDialog = false;
                si.CreateNoWindow = true;
                // Output is redirected so it can be read here; with UseShellExecute off and no
                // window, nothing is shown to the user.
                si.RedirectStandardOutput = true;

                string res = c.a("542");
                proc = Process.Start(si);
                StreamReader reader = proc.StandardOutput;
                string v = "";
                // The loop ends when ReadLine returns null at the end of the output; each line is
                // tested against both markers, so one line could set both values.
                do
                {
                    v = reader.ReadLine();
                    if (v != null && v.Contains(c.a("636")))
                    {
                        // The value is taken as the trimmed text after the last separator on the
                        // line; if the separator is missing, LastIndexOf gives -1 and the whole
                        // line is used.
                        int index = v.LastIndexOf(c.a("484"));
                        res = v.Substring(index + 1);
                        res = res.Trim();
                        try
                        {
                            // A value that does not parse as an integer leaves pageSize unchanged.
                            pageSize = Convert.ToInt32(res);
                        }
                        catch
                        {
                        }
                    }

                    if (v != null && v.Contains(c.a("637")))
                    {
                        int index = v.LastIndexOf(c.a("484"));
                        res = v.Substring(index + 1);
                        res = res.Trim();
                        try
                        {
                            // dbstate keeps the text as-is; if several lines match, the last one
                            // wins.
                            dbstate = res;
                        }
                        catch
                        {
                        }
                    }

                } while (reader != null && v != null);

                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                try
                {
                    // Kill runs after all output has been read; it throws if the process has
                    // already exited, which the empty catch absorbs.
                    proc.Kill();
                }
                catch
                { }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Dispose runs even when starting the process or reading from it threw; proc is
                // null only if Process.Start failed.
                proc?.Dispose();
            }
        }
        /// <summary>
        /// Seeks one row by exact key on the named index and returns its columns, or null when no
        /// row matches; exceptions from opening the table or seeking reach the caller.
        /// </summary>
        public Esedb_Data_Rows ExtractMailBoxTableDataSingleRow(String Table_Name, List<ColumnInfo> ColInfo, bool seekable, string IndexColumnName, string SeekId)
        {
            Esedb_Data_Rows esedb_Data_Rows = null;
            using (var table = new Table(Esedb_session, dbid, Table_Name, OpenTableGrbit.ReadOnly))
            {
                List<Hashtable> list = null;

                // This index takes a 32-bit integer key; every other index is keyed by bytes
                // parsed from SeekId as hex.
                if (IndexColumnName == c.a("572"))
                {
                    long number = 0;
                    try
                    {
                        number = Convert.ToInt64(SeekId);
                    }
                    catch { }

                    // A SeekId that does not parse leaves number at 0, so key 0 is sought; the
                    // cast keeps only the low 32 bits, so 4294967297 becomes 1.
                    int seekValue = (int)number;
                    Api.JetSetCurrentIndex(Esedb_session, table, IndexColumnName);
                    Api.MakeKey(Esedb_session, table, (Int32)seekValue, MakeKeyGrbit.NewKey);
                }
                else
                {
                    byte[] seekValue = HexStringToBytes(SeekId);
                    Api.JetSetCurrentIndex(Esedb_session, table, IndexColumnName);
                    Api.MakeKey(Esedb_session, table, (Byte[])seekValue, MakeKeyGrbit.NewKey);
                }

                // SeekEQ needs an exact key match; on a miss esedb_Data_Rows stays null instead of
                // becoming an empty result.
                if (Api.TrySeek(Esedb_session, table, SeekGrbit.SeekEQ))
                {
                    esedb_Data_Rows = new Esedb_Data_Rows();
                    list = new List<Hashtable>();

                    // One Hashtable is added per requested column, in ColInfo order, even when a
                    // column yields no value.
                    foreach (var col in ColInfo)
                    {
                        Hashtable dic = getESERowData(col, table);
                        list.Add(dic);
                    }
                    esedb_Data_Rows.Rows = list;
                }
            }
            return esedb_Data_Rows;
        }
        /// <summary>
        /// Lists every index of the named table and wraps each index and each of its segments in
        /// the local Esedb_table_column_index types; IndexColumnName is not read.
        /// </summary>
        public void GetTableIndexInfo(string table, string IndexColumnName)
        {
            var indexes = Api.GetTableIndexes(Esedb_session, dbid, table);
            foreach (var index in indexes)
            {
                var esedbTableColumnIndex = new Esedb_table_column_index();
                esedbTableColumnIndex.index = index;
                List<Esedb_table_column_index_segment> list = new List<Esedb_table_column_index_segment>();
                foreach (var t in index.IndexSegments)
                {
                    var esedbTableColumnIndexSegment = new Esedb_table_column_index_segment();
                    esedbTableColumnIndexSegment.segment = t;
                    list.Add(esedbTableColumnIndexSegment);
                }
            }
        }
        /// <summary>
        /// Reads one column of the row under the cursor and returns a Hashtable with at most one
        /// entry, the column name mapped to the formatted value.
        /// </summary>
        public Hashtable getESERowData(ColumnInfo col, Table table)
        {
            Hashtable dic = new Hashtable();
            // A null table, a null column or a null column name gives an empty Hashtable, with no
            // entry for that column.
            if (table != null && col != null)
            {
                var columnid = col.Columnid;
                string name = col.Name;
                if (name != null)
                {
                    switch (col.Coltyp)
                    {
                        case JET_coltyp.Bit:
                            try
                            {
                                // GetValueOrDefault turns a null column into false, so a null bit
                                // and a stored false format the same way.
                                bool b = Api.RetrieveColumnAsBoolean(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), b));
                            }
                            catch
                            {
                                // Failed bit reads store the c.a("571") value, while every other
                                // type below falls back to c.a("542").
                                dic.Add(name, string.Format(c.a("519"), c.a("571")));
                            }
                            break;
                        case JET_coltyp.Currency:
                        // Currency and LongLong are both read as 64-bit integers; a null column
                        // formats as 0.
                        case VistaColtyp.LongLong:
                            try
                            {
                                long l = Api.RetrieveColumnAsInt64(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), l));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.IEEEDouble:
                            try
                            {
                                double d = Api.RetrieveColumnAsDouble(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), d));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.IEEESingle:
                            try
                            {
                                float f = Api.RetrieveColumnAsFloat(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), f));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.Long:
                            try
                            {
                                int i = Api.RetrieveColumnAsInt32(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), i));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.LongText:
                            try
                            {
                                // Only a Unicode code page is decoded as UTF-16. Every other code
                                // page is decoded as ESENT's ASCII code page, Windows-1252.
                                var encoding = (col.Cp == JET_CP.Unicode) ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                // A null text column is replaced by the c.a("542") value before
                                // formatting.
                                string s = Api.RetrieveColumnAsString(Esedb_session, table, columnid, encoding) ?? c.a("542");
                                dic.Add(name, string.Format(c.a("519"), s));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.Text:
                            try
                            {
                                var encoding = (col.Cp == JET_CP.Unicode) ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                string s = Api.RetrieveColumnAsString(Esedb_session, table, columnid, encoding) ?? c.a("542");
                                dic.Add(name, string.Format(c.a("519"), s));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.Short:
                            try
                            {
                                short s = Api.RetrieveColumnAsInt16(Esedb_session, table, columnid).GetValueOrDefault();
                                dic.Add(name, string.Format(c.a("519"), s));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.UnsignedByte:
                            try
                            {
                                // Unlike the cases above, this keeps the nullable result, so a
                                // null column goes into the format as null, which string.Format
                                // renders as empty text.
                                var b = Api.RetrieveColumnAsByte(Esedb_session, table, columnid);
                                dic.Add(name, string.Format(c.a("519"), b));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case JET_coltyp.DateTime:
                            try
                            {
                                // The database version decides how dates are read: for the
                                // c.a("551") version the raw bytes are turned into a 64-bit number
                                // by ConvertToInt64FromByteArray, otherwise ManagedEsent decodes
                                // the column as a DateTime.
                                if (exchange_database_version == c.a("551"))
                                {
                                    var val = Api.RetrieveColumn(Esedb_session, table, columnid);

                                    dic.Add(name, string.Format(c.a("519"), ConvertToInt64FromByteArray(val)));
                                }
                                else
                                {
                                    // The nullable DateTime is formatted directly, so a null date
                                    // becomes empty text.
                                    var val = Api.RetrieveColumnAsDateTime(Esedb_session, table, columnid);

                                    dic.Add(name, string.Format(c.a("519"), val));
                                }
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case VistaColtyp.UnsignedShort:
                            try
                            {
                                var s = Api.RetrieveColumnAsUInt16(Esedb_session, table, columnid);
                                dic.Add(name, string.Format(c.a("519"), s));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case VistaColtyp.UnsignedLong:
                            try
                            {
                                var i = Api.RetrieveColumnAsUInt32(Esedb_session, table, columnid);
                                dic.Add(name, string.Format(c.a("519"), i));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        case VistaColtyp.GUID:
                            try
                            {
                                var g = Api.RetrieveColumnAsGuid(Esedb_session, table, columnid);
                                dic.Add(name, string.Format(c.a("519"), g));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                        // default shares this branch, so any column type not listed above is read
                        // as raw bytes and passed through ConvertToInt64FromByteArray.
                        default:
                        case JET_coltyp.Nil:
                        case JET_coltyp.Binary:
                        case JET_coltyp.LongBinary:
                            try
                            {
                                byte[] val = Api.RetrieveColumn(Esedb_session, table, columnid);

                                dic.Add(name, string.Format(c.a("519"), ConvertToInt64FromByteArray(val)));
                            }
                            catch
                            {
                                dic.Add(name, string.Format(c.a("519"), c.a("542")));
                            }
                            break;
                    }
                }
            }
            return dic;
        }
        /// <summary>
        /// Reads many rows from a table: when seekable, from the first key at or after SeekId on
        /// the named index through the table's last row; otherwise every row from the start.
        /// </summary>
        public List<Esedb_Data_Rows> ExtractMailBoxTableData(String Table_Name, List<ColumnInfo> ColInfo, bool seekable, string IndexColumnName, string SeekId)
        {
            List<Esedb_Data_Rows> listofEsedb_Data_Rows = null;
            try
            {
                // If opening the table throws, the outer catch returns null; once the table is
                // open, the result is at least an empty list.
                using (var table = new Table(Esedb_session, dbid, Table_Name, OpenTableGrbit.ReadOnly))
                {
                    try
                    {
                        List<Hashtable> list = null;

                        // Each row that is read fully becomes one Esedb_Data_Rows entry; a row
                        // whose reading throws is skipped without stopping the scan.
                        listofEsedb_Data_Rows = new List<Esedb_Data_Rows>();
                        if (seekable)
                        {
                            try
                            {
                                // Marks the cursor for a forward scan before the seek, since the
                                // loop below walks rows in index order.
                                Api.JetSetTableSequential(Esedb_session, table, SetTableSequentialGrbit.None);
                                byte[] seekValue = HexStringToBytes(SeekId);
                                Api.JetSetCurrentIndex(Esedb_session, table, IndexColumnName);
                                Api.MakeKey(Esedb_session, table, seekValue, MakeKeyGrbit.NewKey);
                                // SeekGE stops on the first key equal to or greater than SeekId,
                                // so rows with other keys can follow; the filter below removes
                                // them only for one particular index.
                                if (Api.TrySeek(Esedb_session, table, SeekGrbit.SeekGE))
                                {
                                    ColumnInfo mailboxTableColumnInfo = null;
                                    try
                                    {
                                        // For the c.a("3079") index, the column named c.a("3013")
                                        // is located once so that each row's key value can be
                                        // checked against SeekId.
                                        if (IndexColumnName == c.a("3079"))
                                        {
                                            foreach (var col1 in ColInfo)
                                            {
                                                if (col1.Name == c.a("3013"))
                                                {
                                                    mailboxTableColumnInfo = col1;

                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                    do
                                    {
                                        Esedb_Data_Rows esedb_Data_Rows = new Esedb_Data_Rows();
                                        list = new List<Hashtable>();



                                        bool Cont = true;
                                        try
                                        {
                                            // The row's column value is formatted as text and
                                            // compared with SeekId; rows that differ are skipped,
                                            // but the scan continues to the table's end instead of
                                            // stopping.
                                            if (IndexColumnName == c.a("3079") && mailboxTableColumnInfo != null)
                                            {
                                                Hashtable dictionary = getESERowData(mailboxTableColumnInfo, table);
                                                string TempSeekId = c.a("542");
                                                foreach (string key in dictionary.Keys)
                                                {
                                                    if (key == c.a("3013"))
                                                    {
                                                        TempSeekId = string.Format(c.a("519"), dictionary[key]);
                                                        break;
                                                    }
                                                }
                                                // When the index is different or the matching column
                                                // was not found, Cont stays true and every row from
                                                // the seek point onward is kept.
                                                if (TempSeekId != SeekId)
                                                {
                                                    Cont = false;
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            if (Cont == true)
                                            {
                                                // The same per-column read as the single-row method,
                                                // giving one Hashtable per ColInfo entry in that
                                                // order.
                                                foreach (var col in ColInfo)
                                                {
                                                    Hashtable dic = getESERowData(col, table);
                                                    list.Add(dic);
                                                }
                                                esedb_Data_Rows.Rows = list;
                                                listofEsedb_Data_Rows.Add(esedb_Data_Rows);
                                            }
                                        }
                                        catch { }
                                    } while (Api.TryMoveNext(Esedb_session, table));
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            try
                            {
                                Api.JetSetTableSequential(Esedb_session, table, SetTableSequentialGrbit.None);
                                // No index is chosen on this path, so the scan follows the table's
                                // primary index; MoveBeforeFirst lets the first TryMoveNext land
                                // on the first row.
                                Api.MoveBeforeFirst(Esedb_session, table);
                                // An empty table skips the body and leaves the result as an empty
                                // list.
                                while (Api.TryMoveNext(Esedb_session, table))
                                {
                                    try
                                    {
                                        Esedb_Data_Rows esedb_Data_Rows = new Esedb_Data_Rows();
                                        list = new List<Hashtable>();

                                        foreach (var col in ColInfo)
                                        {
                                            Hashtable dic = getESERowData(col, table);
                                            list.Add(dic);
                                        }
                                        esedb_Data_Rows.Rows = list;
                                        listofEsedb_Data_Rows.Add(esedb_Data_Rows);
                                    }
                                    catch { }
                                }
                                // Ends the sequential scan mode set before the loop.
                                Api.
                                    JetResetTableSequential(Esedb_session, table, ResetTableSequentialGrbit.None);
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            catch { }
            // Null only when the table could not be opened; otherwise the list may be empty if no
            // row was read or the seek found nothing.
            return listofEsedb_Data_Rows;
        }
    }
}
