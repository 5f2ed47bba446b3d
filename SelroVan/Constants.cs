namespace SelroVan
{
    /// <summary>
    /// The hidden strings of a.ch under this name, with the readable constants beside them.
    /// </summary>
    public class Constants : global::a.ch
    {
        public const string DEFAULTSTRING = "";
        public const string ESCAPESLASH = "\\";

        /// <summary>The action libesedb.Open accepts: what Form1 passes to it.</summary>
        public static string ESEDBVIEWER => global::a.ObfuscatedStrings.azl();
    }
}
