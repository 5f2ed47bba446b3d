using Microsoft.Isam.Esent.Interop;

namespace dramezo
{
    /// <summary>
    /// Pairs a column name with its ESENT ColumnInfo; both start as null.
    /// </summary>
    public class Esedb_table_column_info
    {
        public string Column_Name { get; set; }
        public ColumnInfo columnInfo { get; set; }
    }
}
