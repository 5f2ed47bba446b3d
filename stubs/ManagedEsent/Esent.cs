// Stand-in for ManagedEsent (Microsoft.Isam.Esent.Interop). ESENT is a Windows database engine, so
// this is a small engine of its own that reads a database file in a plain XML format:
//
//   <database pageSize="16384">
//     <table name="Folder">
//       <column name="FolderId" id="1" type="Binary" />              type: a JET_coltyp or VistaColtyp name
//       <column name="DisplayName" id="2" type="LongText" cp="1200" /> cp: 1200 Unicode, else ASCII
//       <index name="FolderIdIndex"><key column="FolderId" /></index>  key columns in order
//       <row><value column="FolderId">0100000000001a2b</value>...</row>
//     </table>
//   </database>
//
// Values are text: Binary/LongBinary as hex digits, Text/LongText as the text itself, numbers in
// invariant form, Bit as true/false or 1/0, DateTime as an ISO 8601 date, GUID in its usual form.
// A missing <value> is a null column. Reads are sequential in row order or, after JetSetCurrentIndex,
// in the order of the index's first key column; MakeKey + TrySeek (SeekEQ, SeekGE) seek on that key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Isam.Esent.Interop
{
    public enum JET_coltyp { Nil = 0, Bit = 1, UnsignedByte = 2, Short = 3, Long = 4, Currency = 5, IEEESingle = 6, IEEEDouble = 7, DateTime = 8, Binary = 9, Text = 10, LongBinary = 11, LongText = 12 }
    public enum JET_CP { None = 0, Unicode = 1200, ASCII = 1252 }
    public enum OpenTableGrbit { None, ReadOnly }
    public enum AttachDatabaseGrbit { None, ReadOnly }
    public enum OpenDatabaseGrbit { None, ReadOnly }
    public enum SetTableSequentialGrbit { None }
    public enum ResetTableSequentialGrbit { None }
    public enum MakeKeyGrbit { None, NewKey }
    public enum SeekGrbit { SeekEQ, SeekGE }

    public class EsentErrorException : Exception { public EsentErrorException(string message) : base(message) { } }

    /// <summary>
    /// This is only stored, and a database file's pageSize attribute is never compared with it.
    /// ESENT refuses to attach a database whose page size differs.
    /// </summary>
    public static class SystemParameters { public static int DatabasePageSize { get; set; } }

    public class InstanceParameters { public bool Recovery { get; set; } = true; }

    public class Instance
    {
        public Instance(string name) { Name = name; }
        public string Name { get; }
        public InstanceParameters Parameters { get; } = new InstanceParameters();
        /// <summary>
        /// Init and Close do nothing here, while in ESENT they start and stop the database engine.
        /// </summary>
        public void Init() { }
        public void Close() { }
    }

    public struct JET_SESID { internal Session Session; }
    public struct JET_DBID { internal DatabaseFile Database; }
    public struct JET_TABLEID
    {
        internal Cursor Cursor;
        public override string ToString() => Cursor == null ? "0" : Cursor.Id.ToString(CultureInfo.InvariantCulture);
    }
    public struct JET_COLUMNID
    {
        internal int Value;
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class Session : IDisposable
    {
        /// <summary>
        /// Attachments are kept per session here, so another session cannot open a database this
        /// one attached. In ESENT an attachment belongs to the instance.
        /// </summary>
        internal readonly Dictionary<string, DatabaseFile> Attached = new Dictionary<string, DatabaseFile>(StringComparer.OrdinalIgnoreCase);
        public Session(Instance instance) { }
        public JET_SESID JetSesid => new JET_SESID { Session = this };
        public static implicit operator JET_SESID(Session session) => session.JetSesid;
        public void Dispose() => Attached.Clear();
    }

    public class ColumnInfo
    {
        internal ColumnInfo(string name, JET_COLUMNID id, JET_coltyp coltyp, JET_CP cp) { Name = name; Columnid = id; Coltyp = coltyp; Cp = cp; }
        public string Name { get; }
        public JET_COLUMNID Columnid { get; }
        public JET_coltyp Coltyp { get; }
        public JET_CP Cp { get; }
        public override string ToString() => Name;
    }

    public class IndexSegment
    {
        internal IndexSegment(string columnName) { ColumnName = columnName; }
        public string ColumnName { get; }
    }

    public class IndexInfo
    {
        internal IndexInfo(string name, IndexSegment[] segments) { Name = name; IndexSegments = segments; }
        public string Name { get; }
        public IndexSegment[] IndexSegments { get; }
        public override string ToString() => Name;
    }

    internal class TableData
    {
        public string Name;
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<IndexInfo> Indexes = new List<IndexInfo>();
        public List<Dictionary<int, string>> Rows = new List<Dictionary<int, string>>();
        public ColumnInfo Column(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    internal class DatabaseFile
    {
        public readonly Dictionary<string, TableData> Tables = new Dictionary<string, TableData>(StringComparer.OrdinalIgnoreCase);

        public static DatabaseFile Load(string path)
        {
            XDocument doc;
            try { doc = XDocument.Load(path); }
            catch (Exception ex) { throw new EsentErrorException("JET_errReadVerifyFailure: " + ex.Message); }
            if (doc.Root == null || doc.Root.Name.LocalName != "database") throw new EsentErrorException("JET_errDatabaseCorrupted");
            var db = new DatabaseFile();
            foreach (var t in doc.Root.Elements("table"))
            {
                var table = new TableData { Name = (string)t.Attribute("name") };
                foreach (var c in t.Elements("column"))
                {
                    var type = (string)c.Attribute("type");
                    JET_coltyp coltyp;
                    if (!Enum.TryParse(type, out coltyp)) coltyp = (JET_coltyp)Vista.VistaColtyp.Parse(type);
                    table.Columns.Add(new ColumnInfo((string)c.Attribute("name"), new JET_COLUMNID { Value = (int)c.Attribute("id") }, coltyp, (JET_CP)((int?)c.Attribute("cp") ?? 0)));
                }
                foreach (var i in t.Elements("index"))
                    table.Indexes.Add(new IndexInfo((string)i.Attribute("name"), i.Elements("key").Select(k => new IndexSegment((string)k.Attribute("column"))).ToArray()));
                foreach (var r in t.Elements("row"))
                {
                    var row = new Dictionary<int, string>();
                    foreach (var v in r.Elements("value"))
                    {
                        var col = table.Column((string)v.Attribute("column"));
                        if (col == null) throw new EsentErrorException("JET_errColumnNotFound: " + (string)v.Attribute("column"));
                        row[col.Columnid.Value] = v.Value;
                    }
                    table.Rows.Add(row);
                }
                db.Tables[table.Name] = table;
            }
            return db;
        }
    }

    /// <summary>An open table: the rows in the current index order and the position in them.</summary>
    internal class Cursor
    {
        private static int nextId;
        public readonly int Id = System.Threading.Interlocked.Increment(ref nextId);
        public readonly TableData Table;
        public List<Dictionary<int, string>> Order;
        public int Position = -1;
        public ColumnInfo KeyColumn;
        public object Key;

        public Cursor(TableData table) { Table = table; Order = table.Rows; }
        public Dictionary<int, string> Current => Position >= 0 && Position < Order.Count ? Order[Position] : throw new EsentErrorException("JET_errNoCurrentRecord");
    }

    public class Table : IDisposable
    {
        private readonly JET_TABLEID tableid;

        public Table(JET_SESID sesid, JET_DBID dbid, string name, OpenTableGrbit grbit)
        {
            TableData data;
            if (dbid.Database == null || !dbid.Database.Tables.TryGetValue(name ?? "", out data)) throw new EsentErrorException("JET_errObjectNotFound: " + name);
            Name = data.Name;
            tableid = new JET_TABLEID { Cursor = new Cursor(data) };
        }

        public string Name { get; }
        public JET_TABLEID JetTableid => tableid;
        public static implicit operator JET_TABLEID(Table table) => table.tableid;
        /// <summary>
        /// Disposing does nothing here, whereas in ManagedEsent it closes the table.
        /// </summary>
        public void Dispose() { }
    }

    public static class Api
    {
        public static void JetAttachDatabase(JET_SESID sesid, string database, AttachDatabaseGrbit grbit)
        {
            if (!File.Exists(database)) throw new EsentErrorException("JET_errFileNotFound: " + database);
            sesid.Session.Attached[Path.GetFullPath(database)] = DatabaseFile.Load(database);
        }

        public static void JetOpenDatabase(JET_SESID sesid, string database, string connect, out JET_DBID dbid, OpenDatabaseGrbit grbit)
        {
            DatabaseFile db;
            if (!sesid.Session.Attached.TryGetValue(Path.GetFullPath(database), out db)) throw new EsentErrorException("JET_errDatabaseNotFound: " + database);
            dbid = new JET_DBID { Database = db };
        }

        public static IEnumerable<string> GetTableNames(JET_SESID sesid, JET_DBID dbid) => dbid.Database.Tables.Values.Select(t => t.Name).ToList();

        public static IEnumerable<ColumnInfo> GetTableColumns(JET_SESID sesid, JET_DBID dbid, string tablename) => Find(dbid, tablename).Columns;

        public static IEnumerable<IndexInfo> GetTableIndexes(JET_SESID sesid, JET_DBID dbid, string tablename) => Find(dbid, tablename).Indexes;

        private static TableData Find(JET_DBID dbid, string tablename)
        {
            TableData data;
            if (dbid.Database == null || !dbid.Database.Tables.TryGetValue(tablename ?? "", out data)) throw new EsentErrorException("JET_errObjectNotFound: " + tablename);
            return data;
        }

        public static void JetSetTableSequential(JET_SESID sesid, JET_TABLEID tableid, SetTableSequentialGrbit grbit) { }
        public static void JetResetTableSequential(JET_SESID sesid, JET_TABLEID tableid, ResetTableSequentialGrbit grbit) { }

        /// <summary>Orders the rows by the index's first key column; rows without a key stay out, as in ESENT.</summary>
        public static void JetSetCurrentIndex(JET_SESID sesid, JET_TABLEID tableid, string index)
        {
            var cursor = tableid.Cursor;
            // A null or empty name goes back to file row order. ESENT instead selects the primary
            // index.
            if (string.IsNullOrEmpty(index)) { cursor.Order = cursor.Table.Rows; cursor.KeyColumn = null; cursor.Position = -1; return; }
            var info = cursor.Table.Indexes.FirstOrDefault(i => string.Equals(i.Name, index, StringComparison.OrdinalIgnoreCase));
            if (info == null) throw new EsentErrorException("JET_errIndexNotFound: " + index);
            // Only the first key segment orders the rows, while ESENT sorts on every segment of
            // the index.
            var column = cursor.Table.Column(info.IndexSegments[0].ColumnName);
            cursor.KeyColumn = column;
            cursor.Order = cursor.Table.Rows.Where(r => r.ContainsKey(column.Columnid.Value))
                .OrderBy(r => Value(column, r[column.Columnid.Value]), KeyComparer.Instance).ToList();
            cursor.Position = -1;
        }

        /// <summary>
        /// Each call replaces the key and the grbit is ignored, so a multi-column key keeps only
        /// its last value. ESENT appends a segment unless NewKey is given.
        /// </summary>
        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, byte[] data, MakeKeyGrbit grbit) => tableid.Cursor.Key = data;
        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, int data, MakeKeyGrbit grbit) => tableid.Cursor.Key = data;

        public static bool TrySeek(JET_SESID sesid, JET_TABLEID tableid, SeekGrbit grbit)
        {
            var cursor = tableid.Cursor;
            // ESENT always has a current index, the primary one by default. Here a seek before
            // JetSetCurrentIndex throws.
            if (cursor.KeyColumn == null) throw new EsentErrorException("JET_errNoCurrentIndex");
            var key = cursor.Key is int ? Convert.ToInt64(cursor.Key) : cursor.Key;
            for (int i = 0; i < cursor.Order.Count; i++)
            {
                var value = Value(cursor.KeyColumn, cursor.Order[i][cursor.KeyColumn.Columnid.Value]);
                int cmp = KeyComparer.Instance.Compare(value, key);
                if (cmp == 0 || (cmp > 0 && grbit == SeekGrbit.SeekGE)) { cursor.Position = i; return true; }
                if (cmp > 0) break;
            }
            return false;
        }

        public static void MoveBeforeFirst(JET_SESID sesid, JET_TABLEID tableid) => tableid.Cursor.Position = -1;

        public static bool TryMoveNext(JET_SESID sesid, JET_TABLEID tableid)
        {
            var cursor = tableid.Cursor;
            if (cursor.Position + 1 >= cursor.Order.Count) { cursor.Position = cursor.Order.Count; return false; }
            cursor.Position++;
            return true;
        }

        private static string Text(JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            string text;
            return tableid.Cursor.Current.TryGetValue(columnid.Value, out text) ? text : null;
        }

        private static ColumnInfo Column(JET_TABLEID tableid, JET_COLUMNID columnid) => tableid.Cursor.Table.Columns.First(c => c.Columnid.Value == columnid.Value);

        /// <summary>The typed value of a column's text: byte[] for binaries, long or double for numbers, and so on.</summary>
        private static object Value(ColumnInfo column, string text)
        {
            var inv = CultureInfo.InvariantCulture;
            switch ((int)column.Coltyp)
            {
                case (int)JET_coltyp.Binary:
                case (int)JET_coltyp.LongBinary: return Hex(text);
                case (int)JET_coltyp.Text:
                case (int)JET_coltyp.LongText: return text;
                case (int)JET_coltyp.Bit: return text.Trim() == "1" || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : 0L;
                case (int)JET_coltyp.IEEESingle:
                case (int)JET_coltyp.IEEEDouble: return double.Parse(text, inv);
                case (int)JET_coltyp.DateTime: return DateTime.Parse(text, inv, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                case (int)Vista.VistaColtyp.GUID: return new Guid(text);
                default: return long.Parse(text, inv);
            }
        }

        private static byte[] Hex(string text)
        {
            text = new string(text.Where(Uri.IsHexDigit).ToArray());
            var bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            return bytes;
        }

        private static object Read(JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            var text = Text(tableid, columnid);
            return text == null ? null : Value(Column(tableid, columnid), text);
        }

        public static byte[] RetrieveColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            var value = Read(tableid, columnid);
            var column = Column(tableid, columnid);
            switch (value)
            {
                case null: return null;
                case byte[] b: return b;
                case string s: return (column.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.ASCII).GetBytes(s);
                case DateTime d: return BitConverter.GetBytes(d.ToOADate());
                case Guid g: return g.ToByteArray();
                case double f: return column.Coltyp == JET_coltyp.IEEESingle ? BitConverter.GetBytes((float)f) : BitConverter.GetBytes(f);
                default:
                    var l = (long)value;
                    switch ((int)column.Coltyp)
                    {
                        case (int)JET_coltyp.Bit:
                        case (int)JET_coltyp.UnsignedByte: return new[] { (byte)l };
                        case (int)JET_coltyp.Short:
                        case (int)Vista.VistaColtyp.UnsignedShort: return BitConverter.GetBytes((short)l);
                        case (int)JET_coltyp.Long:
                        case (int)Vista.VistaColtyp.UnsignedLong: return BitConverter.GetBytes((int)l);
                        default: return BitConverter.GetBytes(l);
                    }
            }
        }

        public static string RetrieveColumnAsString(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, Encoding encoding)
        {
            var value = Read(tableid, columnid);
            return value == null ? null : value as string ?? encoding.GetString(RetrieveColumn(sesid, tableid, columnid));
        }

        private static long? Number(JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            var value = Read(tableid, columnid);
            return value == null ? (long?)null : value is double d ? (long)d : Convert.ToInt64(value);
        }

        public static bool? RetrieveColumnAsBoolean(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => Number(tableid, columnid) is long l ? l != 0 : (bool?)null;
        public static byte? RetrieveColumnAsByte(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (byte?)Number(tableid, columnid);
        public static short? RetrieveColumnAsInt16(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (short?)Number(tableid, columnid);
        public static int? RetrieveColumnAsInt32(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (int?)Number(tableid, columnid);
        public static long? RetrieveColumnAsInt64(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => Number(tableid, columnid);
        public static ushort? RetrieveColumnAsUInt16(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (ushort?)Number(tableid, columnid);
        public static uint? RetrieveColumnAsUInt32(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (uint?)Number(tableid, columnid);
        public static double? RetrieveColumnAsDouble(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => Read(tableid, columnid) is object v ? Convert.ToDouble(v) : (double?)null;
        public static float? RetrieveColumnAsFloat(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => (float?)RetrieveColumnAsDouble(sesid, tableid, columnid);
        public static DateTime? RetrieveColumnAsDateTime(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => Read(tableid, columnid) as DateTime?;
        public static Guid? RetrieveColumnAsGuid(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid) => Read(tableid, columnid) as Guid?;

        /// <summary>Index order: numbers by value, byte strings byte by byte, text ignoring case.</summary>
        private class KeyComparer : IComparer<object>
        {
            public static readonly KeyComparer Instance = new KeyComparer();
            public int Compare(object x, object y)
            {
                if (x is byte[] a && y is byte[] b)
                {
                    for (int i = 0; i < Math.Min(a.Length, b.Length); i++) if (a[i] != b[i]) return a[i].CompareTo(b[i]);
                    return a.Length.CompareTo(b.Length);
                }
                if (x is string s && y is string t) return string.Compare(s, t, StringComparison.OrdinalIgnoreCase);
                if (x is long || x is double) return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
                return Comparer<object>.Default.Compare(x, y);
            }
        }
    }
}

namespace Microsoft.Isam.Esent.Interop.Vista
{
    /// <summary>The column types Vista added, as JET_coltyp values.</summary>
    public static class VistaColtyp
    {
        public const JET_coltyp UnsignedLong = (JET_coltyp)14;
        public const JET_coltyp LongLong = (JET_coltyp)15;
        public const JET_coltyp GUID = (JET_coltyp)16;
        public const JET_coltyp UnsignedShort = (JET_coltyp)17;

        internal static int Parse(string name)
        {
            switch (name)
            {
                case nameof(UnsignedLong): return (int)UnsignedLong;
                case nameof(LongLong): return (int)LongLong;
                case nameof(GUID): return (int)GUID;
                case nameof(UnsignedShort): return (int)UnsignedShort;
                default: throw new EsentErrorException("unknown column type " + name);
            }
        }
    }
}

namespace Microsoft.Isam.Esent.Interop.Windows8
{
    /// <summary>Windows 8 additions: libesedb imports the namespace and calls none of them.</summary>
    public static class Windows8Api
    {
    }
}
