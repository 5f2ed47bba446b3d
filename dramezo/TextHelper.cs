namespace dramezo
{
    public static class TextHelper
    {
        public const string BACKSLACH = "\\";
        public const string ESC = "\u001b";
        public const string SEPRATOR = ",";
        /// <summary>
        /// Holds the same single backslash as BACKSLACH, so the two are interchangeable.
        /// </summary>
        public const string STRING_PATH_SPERATOR = "\\";
    }
}
