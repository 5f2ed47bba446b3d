using Microsoft.Isam.Esent.Interop;

namespace dramezo
{
    /// <summary>
    /// Wraps one ESENT IndexInfo; index stays null until assigned.
    /// </summary>
    public class Esedb_table_column_index
    {
        public IndexInfo index { get; set; }
    }
}
