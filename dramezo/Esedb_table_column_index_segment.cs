using Microsoft.Isam.Esent.Interop;

namespace dramezo
{
    /// <summary>
    /// Wraps one ESENT IndexSegment; segment stays null until assigned.
    /// </summary>
    public class Esedb_table_column_index_segment
    {
        public IndexSegment segment { get; set; }
    }
}
