namespace SelroVan
{
    /// <summary>
    /// Entries built with nameof hold their own name; for example, U is "U". Only the literals
    /// carry real separators, header names or epochs.
    /// </summary>
    public static class Const
    {
        public const string AMPERSAND = "&";
        public const string CARRIGE_RETURN = "\r";
        public const string CC = "Cc";
        public const string CHARACTER_H = nameof(CHARACTER_H);
        public const string CHARACTER_R = nameof(CHARACTER_R);
        public const string CHAR_NEWLINE = "\n";
        /// <summary>
        /// CHECK_2013_COMMA and CHECK_COMMA_CHAR hold the same text, as do HTTP_MAILTO and MAILTO.
        /// </summary>
        public const string CHECK_2013_COMMA = ",";
        public const string CHECK_2013_CONTENT_TYPE_HEADER = "Content-Type";
        public const string CHECK_2013_EMAIL_MARK = nameof(CHECK_2013_EMAIL_MARK);
        public const string CHECK_2013_PLUS = "+";
        public const string CHECK_2013_RECIPIENT_SKIP = nameof(CHECK_2013_RECIPIENT_SKIP);
        public const string CHECK_2013_SKIP_HEADER = nameof(CHECK_2013_SKIP_HEADER);
        public const string CHECK_2013_TCON_HEADER = nameof(CHECK_2013_TCON_HEADER);
        public const string CHECK_2013_TRANSFER_Encoding = "Content-Transfer-Encoding";
        public const string CHECK_2013_UNDERSCORE = nameof(CHECK_2013_UNDERSCORE);
        public const string CHECK_COMMA_CHAR = ",";
        public const string CONTENT_TYPE_NAME = nameof(CONTENT_TYPE_NAME);
        /// <summary>
        /// EMPTY_CHAR is an empty string, not a char.
        /// </summary>
        public const string EMPTY_CHAR = "";
        public const string ENTOURAGE_MAILBOX_FLDRID = nameof(ENTOURAGE_MAILBOX_FLDRID);
        /// <summary>
        /// 1601-01-01 UTC is the Windows FILETIME epoch. The trailing Z marks UTC.
        /// </summary>
        public const string EPOCH_TIMESTAMP_2013 = "1601-01-01T00:00:00Z";
        public const string ESEDB_ATTACHMENT_CONTENT_PREFIX = nameof(ESEDB_ATTACHMENT_CONTENT_PREFIX);
        public const string EX_Priority = "X-Priority";
        public const string FROM_ADDRESS_END = ">";
        public const string FROM_ADDRESS_START = "<";
        public const string HEADER_CONTENT_NAME = nameof(HEADER_CONTENT_NAME);
        public const string HEADER_NAME = nameof(HEADER_NAME);
        public const string HEADER_NAME_SEPARATOR = nameof(HEADER_NAME_SEPARATOR);
        public const string HEADER_VALUE = nameof(HEADER_VALUE);
        public const string HEADER_VALUE_2 = nameof(HEADER_VALUE_2);
        public const string HEADER_VALUE_3 = nameof(HEADER_VALUE_3);
        public const string HEADER_VALUE_TERMINATOR = nameof(HEADER_VALUE_TERMINATOR);
        public const string HTML_BOLD = "<b>";
        /// <summary>
        /// This is HTML_BOLD after HTML encoding.
        /// </summary>
        public const string HTML_BOLD_ESCAPE = "&lt;b&gt;";
        public const string HTTP_MAILTO = "mailto:";
        public const string HYPHEN = "-";
        /// <summary>
        /// 1904-01-01 is the classic Mac OS time epoch, also in UTC.
        /// </summary>
        public const string MAC_EPOCH_TIMESTAMP = "1904-01-01T00:00:00Z";
        public const string MAILTO = "mailto:";
        public const string MAILTO_REPLACEMENT = nameof(MAILTO_REPLACEMENT);
        public const string MAIL_INFO_DETAILSSS = nameof(MAIL_INFO_DETAILSSS);
        public const string SEMICOLON = ";";
        public const string SPACE = " ";
        public const string TABLE_INFO_EXTRACTION_QUERY = "Message_";
        public const string TO_OTHER_VALUE = nameof(TO_OTHER_VALUE);
        public const string U = nameof(U);
        public const string UNDERSCORE = "_";
        /// <summary>
        /// Equals CARRIGE_RETURN followed by CHAR_NEWLINE.
        /// </summary>
        public const string WINDOWS_NEWLINE = "\r\n";
    }
}
