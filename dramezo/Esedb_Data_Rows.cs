using System.Collections;
using System.Collections.Generic;

namespace dramezo
{
    public class Esedb_Data_Rows
    {
        /// <summary>
        /// Each row is a Hashtable; Rows stays null until a caller assigns a list.
        /// </summary>
        public List<Hashtable> Rows { get; set; }
    }
}
