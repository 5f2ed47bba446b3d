namespace dramezo
{
    public class Esedb_table_info
    {
        public string Table_Name { get; set; }
        /// <summary>
        /// The table id is kept as a string, not a number.
        /// </summary>
        public string table_id { get; set; }
    }
}
