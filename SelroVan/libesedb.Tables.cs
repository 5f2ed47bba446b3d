/*
 * Writes the contents of ESENT tables to text files under Extracted_EDBData\<folder>, either one
 * row found by an index seek or every row in table order, and builds the list of table names with
 * fixed-width ids taken from parts of the names. Both exports first read the column list, then
 * open the table read-only and turn each column into text by its declared ESENT type, putting a
 * placeholder in place of a value that cannot be read. Building the table list also sets the
 * shared fields database_type and exchange_database_version. The second of these changes how the
 * single-row export prints date columns, so the order of these calls changes the output. Small
 * static helpers match and compare e-mail addresses in text and decode hex strings with the Lzfu
 * decoder, optionally reducing the result through HtmlToText.
 */
using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Vista;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using dramezo;
using static System.Windows.Forms.AxHost;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Appends one record to
        /// Extracted_EDBData\&lt;folder&gt;\&lt;Table_Name&gt;-row-&lt;header_id&gt;.txt, made of
        /// one "Name: value" line per column in the order GetTableColumns returns them. header_id
        /// is a hex string that becomes the seek key on the index named by IndexColumnName. When no
        /// row equals that key nothing is written, though the file is still created. Every failure
        /// is caught inside, so the caller gets no sign of whether a row was found or written.
        /// </summary>
        public void ExtractTableDataSingleRow(Microsoft.Isam.Esent.Interop.Session session, Microsoft.Isam.Esent.Interop.JET_DBID dbid, string Table_Name, string folder, string header_id, string IndexColumnName)
        {
            // The relative path resolves against the process's current directory, and
            // CreateDirectory also makes the Extracted_EDBData parent when it is missing.
            if (!Directory.Exists("Extracted_EDBData\\" + folder))
            {
                Directory.CreateDirectory("Extracted_EDBData\\" + folder);
            }
            StreamWriter streamWriter = null;
            try
            {
                // Append mode creates the file when it is absent and otherwise adds to the end, so
                // running the same export twice leaves two copies of the record in one file
                // instead of replacing it.
                streamWriter = new StreamWriter("Extracted_EDBData\\" + folder + "\\" + Table_Name + "-row-" + header_id + ".txt", true);
                var colConverters = new List<Func<JET_SESID, JET_TABLEID, string>>();
                var colNames = new List<string>();
                // The column definitions come from the schema by table name before the table is
                // opened, and their order fixes the order of the lines written for the row.
                var columnids = Api.GetTableColumns(session, dbid, Table_Name);
                foreach (var columnid in columnids)
                {
                    colNames.Add(columnid.Name);
                }
                // Opened read-only, so the export reads but never changes the database; the using
                // block closes the cursor even when the code inside throws.
                using (Microsoft.Isam.Esent.Interop.Table Table = new Microsoft.Isam.Esent.Interop.Table(session, dbid, Table_Name, OpenTableGrbit.ReadOnly))
                {
                    try
                    {
                        // The hex text becomes the raw bytes of the key, so the seek matches the
                        // stored binary value of the index column, not its text form.
                        byte[] seekData = HexStringToBytes(header_id);
                        // The index chosen here decides which column the key is compared against.
                        // This call, MakeKey, the seek and every column read use the Esedb_session
                        // field rather than the session argument, so callers pass Esedb_session as
                        // session: an ESENT cursor belongs to the session that opened it.
                        Api.JetSetCurrentIndex(Esedb_session, Table, IndexColumnName);
                        // NewKey discards any key built earlier on this cursor, so the key holds
                        // only these bytes as the value for the index's first column.
                        Microsoft.Isam.Esent.Interop.Api.MakeKey(Esedb_session, Table, seekData, Microsoft.Isam.Esent.Interop.MakeKeyGrbit.NewKey); ;
                        // SeekEQ succeeds only on an exact key match, and TrySeek reports a miss
                        // as false instead of throwing, so a missing row skips the whole block and
                        // the file gets no new record.
                        if (Microsoft.Isam.Esent.Interop.Api.TrySeek(Esedb_session, Table, Microsoft.Isam.Esent.Interop.SeekGrbit.SeekEQ))
                        {
                            List<string> rowDataList = null;
                            try
                            {
                                rowDataList = new List<string>();

                                // Each column adds exactly one entry, its value or a placeholder,
                                // because every case catches its own failure; the record therefore
                                // has one line per column in schema order.
                                foreach (var columnid in columnids)
                                {
                                    var columnid2 = columnid.Columnid;
                                    // The declared column type picks the typed retrieval call,
                                    // which decides how the stored bytes become text; types with
                                    // no case of their own go to the raw-bytes default at the end.
                                    switch (columnid.Coltyp)
                                    {
                                        case JET_coltyp.Bit:
                                            {
                                                try
                                                {
                                                    // An empty column comes back as a null bool that
                                                    // GetValueOrDefault turns into False, so an empty
                                                    // column and a stored False print the same. A failed
                                                    // read prints NULL here, where the other cases print
                                                    // Not_Available.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBoolean(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "NULL"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.Currency:
                                        case VistaColtyp.LongLong:
                                            {
                                                try
                                                {
                                                    // Currency shares the signed 64-bit read with
                                                    // LongLong, so a currency value prints as the stored
                                                    // integer as it is; an empty column prints 0 through
                                                    // GetValueOrDefault.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt64(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.IEEEDouble:
                                            {
                                                try
                                                {
                                                    // An empty column prints 0, and the double is
                                                    // formatted with the current culture, so the decimal
                                                    // separator follows the machine's regional settings.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsDouble(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.IEEESingle:
                                            {
                                                try
                                                {
                                                    // A 4-byte float read with the same rules as the
                                                    // double case: 0 for an empty column,
                                                    // current-culture formatting.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsFloat(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.Long:
                                            {
                                                try
                                                {
                                                    // A signed 32-bit read; an empty column prints 0,
                                                    // the same text as a stored zero.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.LongText:
                                            {
                                                try
                                                {
                                                    // A Unicode column is decoded as UTF-16, any other
                                                    // in ESENT's ASCII code page, Windows-1252.
                                                    var codePage = columnid.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                                    // RetrieveColumnAsString gives null for an empty
                                                    // column, which the ?? turns into Not_Available, so
                                                    // empty text and a failed read print the same
                                                    // placeholder.
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(Esedb_session, Table, columnid2, codePage) ?? "Not_Available";
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.Text:
                                            {
                                                try
                                                {
                                                    // Short text uses the same code page choice and null
                                                    // handling as the long text case above.
                                                    var codePage = columnid.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(Esedb_session, Table, columnid2, codePage) ?? "Not_Available";
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.Short:
                                            {
                                                try
                                                {
                                                    // A signed 16-bit read with the same empty-to-zero
                                                    // rule as the other GetValueOrDefault cases.
                                                    var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt16(Esedb_session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.UnsignedByte:
                                            {
                                                try
                                                {
                                                    // There is no GetValueOrDefault here: the nullable
                                                    // byte is formatted directly, and a nullable without
                                                    // a value formats as empty text, so an empty column
                                                    // prints nothing after the colon instead of 0.
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsByte(Esedb_session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case JET_coltyp.DateTime:
                                            {
                                                try
                                                {
                                                    // This flag is set in getTableList when any table
                                                    // name contains "message". With it set, dates are
                                                    // read as raw bytes and converted by
                                                    // BytesToHex instead of through the
                                                    // ESENT date type, so this branch depends on
                                                    // getTableList having run first.
                                                    if (exchange_database_version == "2010")
                                                    {
                                                        // The column is read without interpretation, so the
                                                        // line shows the stored date bytes as converted by
                                                        // BytesToHex rather than a calendar date.
                                                        var convertedValue = Api.RetrieveColumn(Esedb_session, Table, columnid2);
                                                        rowDataList.Add(string.Format("{0}: {1}", columnid.Name, BytesToHex(convertedValue)));
                                                    }
                                                    else
                                                    {
                                                        // The nullable DateTime is formatted with the
                                                        // current culture, so the date layout follows the
                                                        // machine's settings; an empty column prints nothing
                                                        // after the colon.
                                                        var result = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsDateTime(Esedb_session, Table, columnid2);
                                                        rowDataList.Add(string.Format("{0}: {1}", columnid.Name, result));
                                                    }
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case VistaColtyp.UnsignedShort:
                                            {
                                                try
                                                {
                                                    // As in the byte case, the nullable result is
                                                    // formatted as it is, so an empty column gives an
                                                    // empty value rather than 0.
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsUInt16(Esedb_session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case VistaColtyp.UnsignedLong:
                                            {
                                                try
                                                {
                                                    // An unsigned 32-bit read; an empty column gives an
                                                    // empty value, as in the byte case.
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsUInt32(Esedb_session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        case VistaColtyp.GUID:
                                            {
                                                try
                                                {
                                                    // A GUID prints in its standard hyphenated form; an
                                                    // empty column gives an empty value.
                                                    var convertedValue = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsGuid(Esedb_session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                        default:
                                            {
                                                try
                                                {
                                                    // RetrieveColumn returns the column's raw bytes, or
                                                    // null for an empty column, without any conversion
                                                    // by type.
                                                    var result = Api.RetrieveColumn(Esedb_session, Table, columnid2);
                                                    // Unlisted column types, such as binary, are
                                                    // converted and then passed through HexToUtf8.
                                                    // The full-table export writes the same types
                                                    // without HexToUtf8, so the two outputs differ
                                                    // for these columns.
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, HexToUtf8(BytesToHex(result))));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}: {1}", columnid.Name, "Not_Available"));
                                                }
                                                break;
                                            }
                                    }

                                }

                                {
                                    // The column lines are joined with the platform line break and
                                    // WriteLine adds one more, so each record ends with a single
                                    // line break and a record appended later starts on a fresh
                                    // line.
                                    string rowData = string.Join(System.Environment.NewLine, rowDataList.ToArray());
                                    streamWriter.WriteLine(rowData);
                                }
                            }
                            catch
                            {

                            }


                        }
                    }
                    catch
                    {

                    }
                }
                // Close flushes the buffered text to the file on the normal path.
                streamWriter.Close();
            }
            catch
            {
                // A failure after the writer opened still closes it.
                streamWriter?.Close();
            }
        }
        /// <summary>
        /// Appends the whole table to Extracted_EDBData\&lt;folder&gt;\&lt;Table_Name&gt;.txt as
        /// delimited text: a header line of column names, then one line per row in the order of the
        /// cursor's default index. Unlike the single-row export, each value stands without its
        /// column name, and dates always go through the ESENT date type. Each run appends, so
        /// repeating it adds a second header and a second copy of every row to the same file.
        /// </summary>
        public void ExtractTableData(Microsoft.Isam.Esent.Interop.Session session, JET_DBID dbid, string Table_Name, string folder)
        {
            // Joins both the header names and each row's fields; values are written as they are,
            // without quoting.
            string delimiter = "|";
            if (!Directory.Exists("Extracted_EDBData\\" + folder))
            {
                Directory.CreateDirectory("Extracted_EDBData\\" + folder);
            }
            StreamWriter streamWriter = null;
            try
            {
                streamWriter = new StreamWriter("Extracted_EDBData\\" + folder + "\\" + Table_Name + ".txt", true);
                var colConverters = new List<Func<JET_SESID, JET_TABLEID, string>>();
                var colNames = new List<string>();
                // The same column sequence drives the header and each row, so header order and
                // field order come from one source.
                var columnids = Api.GetTableColumns(session, dbid, Table_Name);
                foreach (var columnid in columnids)
                {
                    colNames.Add(columnid.Name);
                }
                // The header is written before the table is opened, so a table that then fails to
                // open still leaves a file holding only this line, flushed when the catch closes
                // the writer.
                streamWriter.WriteLine(string.Join(delimiter, colNames.ToArray()));

                using (Microsoft.Isam.Esent.Interop.Table Table = new Microsoft.Isam.Esent.Interop.Table(session, dbid, Table_Name, OpenTableGrbit.ReadOnly))
                {
                    try
                    {
                        // Tells ESENT the cursor will walk the whole table, so it can read ahead;
                        // the matching JetResetTableSequential comes after the loop.
                        Api.JetSetTableSequential(session, Table, SetTableSequentialGrbit.None);
                        // Placing the cursor before the first record makes the first TryMoveNext
                        // land on the first row; on an empty table that first call returns false
                        // and only the header is written.
                        Api.MoveBeforeFirst(session, Table);
                        List<string> rowDataList = null;
                        // TryMoveNext returns false at the end of the table instead of throwing,
                        // which ends the loop.
                        while (Api.TryMoveNext(session, Table))
                        {
                            try
                            {
                                // A new list for each row, so no value carries over from the
                                // previous record.
                                rowDataList = new List<string>();

                                foreach (var columnid in columnids)
                                {
                                    var columnid2 = columnid.Columnid;
                                    switch (columnid.Coltyp)
                                    {
                                        case JET_coltyp.Bit:
                                            {
                                                try
                                                {
                                                    // An empty column prints False through
                                                    // GetValueOrDefault, while a failed read prints
                                                    // NULL, the only case with that placeholder.
                                                    var result = Api.RetrieveColumnAsBoolean(
                                                        session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "NULL"));
                                                }

                                                break;
                                            }
                                        case JET_coltyp.Currency:
                                        case VistaColtyp.LongLong:
                                            {
                                                try
                                                {
                                                    // Currency and LongLong share the signed 64-bit
                                                    // read; an empty column prints 0.
                                                    var result = Api.RetrieveColumnAsInt64(
                                                        session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.IEEEDouble:
                                            {
                                                try
                                                {
                                                    // An empty column prints 0. Current-culture
                                                    // formatting can put a comma decimal separator
                                                    // inside the field.
                                                    var result = Api.RetrieveColumnAsDouble(session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.IEEESingle:
                                            {
                                                try
                                                {
                                                    var result = Api.RetrieveColumnAsFloat(session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.Long:
                                            {
                                                try
                                                {
                                                    // A signed 32-bit read; an empty column prints 0, as
                                                    // in the other numeric cases that use
                                                    // GetValueOrDefault.
                                                    var result = Api.RetrieveColumnAsInt32(
                                                        session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.LongText:
                                            {
                                                try
                                                {
                                                    // Non-Unicode text is read in ESENT's ASCII code
                                                    // page, Windows-1252.
                                                    var codePage = columnid.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                                    // A null from an empty column becomes Not_Available,
                                                    // the same text a failed read produces.
                                                    var convertedValue = Api.RetrieveColumnAsString(
                                                        session, Table, columnid2, codePage) ?? "Not_Available";
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.Text:
                                            {
                                                try
                                                {
                                                    // Same code page choice and null handling as the
                                                    // long text case above.
                                                    var codePage = columnid.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252);
                                                    var convertedValue = Api.RetrieveColumnAsString(
                                                        session, Table, columnid2, codePage) ?? "Not_Available";
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.Short:
                                            {
                                                try
                                                {
                                                    var result = Api.RetrieveColumnAsInt16(
                                                        session, Table, columnid2);
                                                    var convertedValue = result.GetValueOrDefault();
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.UnsignedByte:
                                            {
                                                try
                                                {
                                                    // The nullable byte is formatted without
                                                    // GetValueOrDefault, so an empty column leaves an
                                                    // empty field between two delimiters.
                                                    var convertedValue = Api.RetrieveColumnAsByte(
                                                        session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case JET_coltyp.DateTime:
                                            {
                                                try
                                                {
                                                    // Dates here always use the ESENT date conversion,
                                                    // whatever exchange_database_version holds. This
                                                    // file and a single-row export of the same table can
                                                    // therefore show the same date differently. An empty
                                                    // column gives an empty field.
                                                    var convertedValue = Api.RetrieveColumnAsDateTime(session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case VistaColtyp.UnsignedShort:
                                            {
                                                try
                                                {
                                                    // An empty column gives an empty field, as in the
                                                    // byte case.
                                                    var convertedValue = Api.RetrieveColumnAsUInt16(
                                                        session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case VistaColtyp.UnsignedLong:
                                            {
                                                try
                                                {
                                                    var convertedValue = Api.RetrieveColumnAsUInt32(
                                                        session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }

                                        case VistaColtyp.GUID:
                                            {
                                                try
                                                {
                                                    // A GUID prints in its standard hyphenated form; an
                                                    // empty column gives an empty field.
                                                    var convertedValue = Api.RetrieveColumnAsGuid(
                                                        session, Table, columnid2);
                                                    rowDataList.Add(string.Format("{0}", convertedValue));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }
                                        default:
                                            {
                                                try
                                                {
                                                    // RetrieveColumn gives the raw bytes, or null for an
                                                    // empty column.
                                                    var result = Api.RetrieveColumn(session, Table, columnid2);
                                                    // Unlisted column types, such as binary, are run
                                                    // through BytesToHex without the HexToUtf8 step
                                                    // used in the single-row export.
                                                    rowDataList.Add(string.Format("{0}", BytesToHex(result)));
                                                }
                                                catch
                                                {
                                                    rowDataList.Add(string.Format("{0}", "Not_Available"));
                                                }
                                                break;
                                            }
                                    }
                                }

                                {
                                    // Fields are joined in column order. A row whose join or write
                                    // throws is dropped by the catch below, and the loop goes on
                                    // with the next row.
                                    string rowData = string.Join(delimiter, rowDataList.ToArray());
                                    streamWriter.WriteLine(rowData);
                                }
                            }
                            catch { }

                        }

                        // Ends the sequential scan begun before the loop. An exception that leaves
                        // the loop skips this call, and the using block still closes the table.
                        Api.JetResetTableSequential(session, Table, ResetTableSequentialGrbit.None);
                    }
                    catch
                    {

                    }
                }
                // Close flushes the header and all rows to the file on the normal path.
                streamWriter.Close();
            }
            catch
            {
                // A failure after the writer opened still closes it.
                streamWriter?.Close();
            }
        }
        /// <summary>
        /// Builds the table descriptors for the database held in Esedb_session and dbid, stores
        /// them in EseTableList and returns that same list. Names that contain -row also get a
        /// table_id built from two of their '-'-separated parts, zero-padded to a fixed width.
        /// While walking the names it sets database_type and exchange_database_version, which keep
        /// their earlier values when no name triggers them.
        /// </summary>
        public List<Esedb_table_info> getTableList()
        {
            List<dramezo.Esedb_table_info> output_list = new List<Esedb_table_info>();
            LogWrite("getting table info from imported Exchange mailbox database..");
            // The result always begins with an entry carrying this fixed name and no table_id, so
            // the database's own tables start at index 1.
            dramezo.Esedb_table_info Tbl_Info = new dramezo.Esedb_table_info();
            Tbl_Info.Table_Name = "FAAVFCEE";
            output_list.Add(Tbl_Info);
            // Each name is handled in its own try, so a failure on one name does not stop the
            // rest.
            foreach (var Table in Api.GetTableNames(Esedb_session, dbid))
            {
                try
                {


                    dramezo.Esedb_table_info Tbl_Info2 = new dramezo.Esedb_table_info();
                    Tbl_Info2.Table_Name = Table;
                    // Only names containing -row get a table_id; all other tables are added with
                    // table_id left unset.
                    if (Table.Contains("-row"))
                    {
                        if (Table.Contains("Message-row") || Table.Contains("Overall-row") || Table.Contains("Attachment-row"))
                        {
                            // These three kinds take the second and third '-'-separated parts. Any
                            // name containing one of them has at least two parts, but one with
                            // only two throws when the third is read; the catch then shows a
                            // message box and leaves that table out of the list.
                            string[] Thedataparts = Table.Split('-');
                            string First_number = Thedataparts[1];
                            int First_number_len = First_number.Length;
                            string Second_number = Thedataparts[2];
                            int Second_number_len = Second_number.Length;
                            // The combined digit count of both parts sets how many zeros the loops
                            // below add.
                            int total_length = First_number_len + Second_number_len;
                            // Holds the zeros placed between the two parts. It stays empty when
                            // the parts are already long enough, because the loop bound then falls
                            // below zero.
                            string space_variable = "";
                            // Padding with zeros keeps the id at a fixed width. With a first part
                            // of length 1, the loop runs 15 - total_length times, so the id is 15
                            // characters. For example, "5" and "42" give 12 zeros and a
                            // 15-character id, which then gets a leading "0" and becomes 16.
                            if (First_number_len == 1)
                            {
                                for (int i = 0; i <= 14 - total_length; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            else if (First_number_len == 2)
                            {
                                // With a first part of length 2, 16 - total_length zeros are added, so
                                // the id is already 16 characters.
                                for (int i = 0; i <= 15 - total_length; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            else if (First_number_len == 3)
                            {
                                // With a first part of length 3, 17 - total_length zeros are added, so
                                // the id is 17 characters and is not cut back. A first part of any
                                // other length gets no padding.
                                for (int i = 0; i <= 16 - total_length; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            // The zeros go between the parts, so the second part keeps its digits
                            // at the right-hand end of the id.
                            string tableid = First_number + space_variable + Second_number;
                            // Only a 15-character result is widened to 16, which brings the
                            // length-1 case in line with the length-2 case. When total_length is more
                            // than 15, no zeros are added and the length stays as it is.
                            if (tableid.Length == 15)
                            {
                                tableid = "0" + tableid;
                            }
                            Tbl_Info2.table_id = tableid;
                        }
                        else
                        {
                            // Other -row names take the first and second parts, padded by the same
                            // rules as the branch above. Here the split never throws, since a name
                            // containing -row has at least two parts. For example, "12" and "345"
                            // give a combined length of 5, so the length-2 loop runs for i from 0
                            // to 10, adds 11 zeros, and the id is 16 characters.
                            string[] Thedataparts = Table.Split('-');
                            string First_number = Thedataparts[0];
                            int First_number_len = First_number.Length;
                            string Second_number = Thedataparts[1];
                            int Second_number_len = Second_number.Length;
                            int tot_v = First_number_len + Second_number_len;
                            string space_variable = "";
                            if (First_number_len == 1)
                            {
                                for (int i = 0; i <= 14 - tot_v; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            else if (First_number_len == 2)
                            {
                                for (int i = 0; i <= 15 - tot_v; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            else if (First_number_len == 3)
                            {
                                for (int i = 0; i <= 16 - tot_v; i++)
                                {
                                    space_variable += "0";
                                }
                            }
                            string tableid = First_number + space_variable + Second_number;
                            // Any 15-character id gets a leading zero, as in the branch above.
                            // Besides the one-character case, this also hits a first part of four
                            // or more characters whose parts add up to 15, because those get no
                            // padding at all.
                            if (tableid.Length == 15)
                            {
                                tableid = "0" + tableid;

                            }
                            Tbl_Info2.table_id = tableid;
                        }
                    }

                    // An exact, case-sensitive match on System sets database_type to "1"; nothing
                    // in this method sets it back.
                    if (Table == "System")
                    {
                        database_type = "1";
                    }

                    // A name containing "message" in any case sets the version flag that the
                    // single-row export checks for dates. One such table is enough, and nothing
                    // here clears the flag when no name matches.
                    if (Table.ToLower().Contains("message"))
                    {
                        exchange_database_version = "2010";
                    }
                    LogWrite("Got table information for this table: " + Tbl_Info2.Table_Name);
                    output_list.Add(Tbl_Info2);
                }
                catch (Exception ex)
                {
                    // A failure on one table shows a modal message box and leaves that table out.
                    // The loop waits until the box is closed and then goes on with the next name.
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            // The field and the return value are the same list object, so a change made through
            // either one is seen through the other.
            EseTableList = output_list;
            return output_list;
        }
        /// <summary>
        /// Reports whether Input, after any SMTP: prefix is cut off, equals an entry of CheckList
        /// exactly, with a case-sensitive comparison. An empty list gives false, and a null Input
        /// throws at ToLower.
        /// </summary>
        private static bool StringArrayContains(List<string> CheckList, string Input)
        {
            bool output = false;
            // The prefix, with or without its question mark, is found and cut in any case.
            if (Input.ToLower().Contains(@"smtp:"))
            {
                string[] parts = Regex.Split(Input, @"\?SMTP:|SMTP:", RegexOptions.IgnoreCase);
                // Split always returns at least one part, so the last element exists. When Input
                // ends with the prefix, that last part is empty and Input becomes an empty string.
                Input = parts[parts.Length - 1];
            }
            // The loop runs through the whole list even after a match, and duplicate entries do
            // not change the result.
            foreach (string s in CheckList)
            {
                if (s == Input)
                {
                    output = true;
                }
            }
            return output;
        }
        private static List<string> GetMatchedEmails(string input)
        {
            Regex emailRegex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", RegexOptions.IgnoreCase);
            Match emailMatches = emailRegex.Match(input);
            List<string> matchedEmail = new List<string>();
            while (emailMatches.Success)
            {
                // List.Contains compares exactly and scans the list each time, so the duplicate
                // check takes longer as more distinct matches are collected.
                if (!matchedEmail.Contains(emailMatches.Value))
                {
                    matchedEmail.Add(emailMatches.Value);
                }
                emailMatches = emailMatches.NextMatch();
            }
            return matchedEmail;
        }
        private static bool IsAnEmail(string email)
        {
            // The early return keeps null away from IsMatch, which throws on a null input.
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            // The domain part is matched in any case.
            Regex regex = new Regex(@"^[\w-]+(\.[\w-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*(\.[a-z]{2,})$", RegexOptions.IgnoreCase);
            return regex.IsMatch(email) && !email.EndsWith(".jpg");
        }

        /// <summary>
        /// Turns txt into bytes and runs the Lzfu decoder on them. When header is true, the result
        /// is also passed through HtmlToText. Any failure gives back an empty string or the
        /// last result that worked.
        /// </summary>
        private static string DecompressData(string txt, bool header)
        {
            // The hex conversion runs outside both try blocks, so anything it throws reaches the
            // caller instead of producing an empty string.
            byte[] bytedata = HexStringToBytes(txt);
            string decompress_data = "";
            string temp_file_name = Guid.NewGuid().ToString();
            try
            {
                try
                {
                    // A new Lzfu object is created on every call, and none is kept between calls.
                    Lzfu Lzfu_decoder = new Lzfu();
                    decompress_data = Lzfu_decoder.Lzfu_decomress(bytedata);
                }
                catch
                {

                }
            }
            catch
            {

            }
            try
            {

                // HtmlToText is skipped for empty text, so a decode that failed or produced
                // nothing never reaches it.
                if (header && !string.IsNullOrEmpty(decompress_data))
                {
                    decompress_data = HtmlToText(decompress_data);
                }
            }
            catch
            {

            }
            return decompress_data;
        }
    }
}
