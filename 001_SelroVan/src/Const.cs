namespace SelroVan
{
    public static class Const
    {
        public const string AMPERSAND = nameof(AMPERSAND);
        public const string CARRIGE_RETURN = nameof(CARRIGE_RETURN);
        public const string CC = nameof(CC);
        public const string CHARACTER_H = nameof(CHARACTER_H);
        public const string CHARACTER_R = nameof(CHARACTER_R);
        public const string CHAR_NEWLINE = nameof(CHAR_NEWLINE);
        public const string CHECK_2013_COMMA = nameof(CHECK_2013_COMMA);
        public const string CHECK_2013_CONTENT_TYPE_HEADER = nameof(CHECK_2013_CONTENT_TYPE_HEADER);
        public const string CHECK_2013_EMAIL_MARK = nameof(CHECK_2013_EMAIL_MARK);
        public const string CHECK_2013_PLUS = nameof(CHECK_2013_PLUS);
        public const string CHECK_2013_RECIPIENT_SKIP = nameof(CHECK_2013_RECIPIENT_SKIP);
        public const string CHECK_2013_SKIP_HEADER = nameof(CHECK_2013_SKIP_HEADER);
        public const string CHECK_2013_TCON_HEADER = nameof(CHECK_2013_TCON_HEADER);
        public const string CHECK_2013_TRANSFER_Encoding = nameof(CHECK_2013_TRANSFER_Encoding);
        public const string CHECK_2013_UNDERSCORE = nameof(CHECK_2013_UNDERSCORE);
        public const string CHECK_COMMA_CHAR = nameof(CHECK_COMMA_CHAR);
        public const string CONTENT_TYPE_NAME = nameof(CONTENT_TYPE_NAME);
        public const string EMPTY_CHAR = nameof(EMPTY_CHAR);
        public const string ENTOURAGE_MAILBOX_FLDRID = nameof(ENTOURAGE_MAILBOX_FLDRID);
        public const string EPOCH_TIMESTAMP_2013 = nameof(EPOCH_TIMESTAMP_2013);
        public const string ESEDB_ATTACHMENT_CONTENT_PREFIX = nameof(ESEDB_ATTACHMENT_CONTENT_PREFIX);
        public const string EX_Priority = nameof(EX_Priority);
        public const string FROM_ADDRESS_END = nameof(FROM_ADDRESS_END);
        public const string FROM_ADDRESS_START = nameof(FROM_ADDRESS_START);
        public const string HEADER_CONTENT_NAME = nameof(HEADER_CONTENT_NAME);
        public const string HEADER_NAME = nameof(HEADER_NAME);
        public const string HEADER_NAME_SEPARATOR = nameof(HEADER_NAME_SEPARATOR);
        public const string HEADER_VALUE = nameof(HEADER_VALUE);
        public const string HEADER_VALUE_2 = nameof(HEADER_VALUE_2);
        public const string HEADER_VALUE_3 = nameof(HEADER_VALUE_3);
        public const string HEADER_VALUE_TERMINATOR = nameof(HEADER_VALUE_TERMINATOR);
        public const string HTML_BOLD = nameof(HTML_BOLD);
        public const string HTML_BOLD_ESCAPE = nameof(HTML_BOLD_ESCAPE);
        public const string HTTP_MAILTO = nameof(HTTP_MAILTO);
        public const string HYPHEN = nameof(HYPHEN);
        public const string MAC_EPOCH_TIMESTAMP = nameof(MAC_EPOCH_TIMESTAMP);
        public const string MAILTO = nameof(MAILTO);
        public const string MAILTO_REPLACEMENT = nameof(MAILTO_REPLACEMENT);
        public const string MAIL_INFO_DETAILSSS = nameof(MAIL_INFO_DETAILSSS);
        public const string SEMICOLON = nameof(SEMICOLON);
        public const string SPACE = nameof(SPACE);
        public const string TABLE_INFO_EXTRACTION_QUERY = nameof(TABLE_INFO_EXTRACTION_QUERY);
        public const string TO_OTHER_VALUE = nameof(TO_OTHER_VALUE);
        public const string U = nameof(U);
        public const string UNDERSCORE = nameof(UNDERSCORE);
        public const string WINDOWS_NEWLINE = nameof(WINDOWS_NEWLINE);
    }
}
