namespace dramezo
{
    public static class TextHelper
    {
        public const string BACKSLACH = nameof(BACKSLACH);
        public const string ESC = nameof(ESC);
        public const string SEPRATOR = nameof(SEPRATOR);
        public const string STRING_PATH_SPERATOR = nameof(STRING_PATH_SPERATOR);
    }
}
