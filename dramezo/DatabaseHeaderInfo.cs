namespace dramezo
{
    /// <summary>
    /// Every member is a const, so its value is copied into any assembly that uses it at compile
    /// time, and a change here needs those assemblies rebuilt.
    /// </summary>
    public class DatabaseHeaderInfo
    {
        /// <summary>
        /// Each nameof constant's value is its own identifier, so renaming the constant also
        /// changes the string it holds.
        /// </summary>
        public const string ATTACHMENT_20032007_COLUMN = nameof(ATTACHMENT_20032007_COLUMN);
        public const string ATTACHMENT_20032007_COLUMN_FHI_FILENAME = nameof(ATTACHMENT_20032007_COLUMN_FHI_FILENAME);
        public const string ATTACHMENT_20032007_COLUMN_FHI_ID = nameof(ATTACHMENT_20032007_COLUMN_FHI_ID);
        public const string ATTACHMENT_20032007_COLUMN_FHI_PARTBODY = nameof(ATTACHMENT_20032007_COLUMN_FHI_PARTBODY);
        public const string ATTACHMENT_20032007_COLUMN_ID = nameof(ATTACHMENT_20032007_COLUMN_ID);
        /// <summary>
        /// Comma-separated column list, with the entries in this order. The three single-column
        /// constants below name its entries and must match them exactly.
        /// </summary>
        public const string ATTACHMENT_2013_2016_2019_COLUMN = "AttachmentId,Name,Content";
        public const string ATTACHMENT_2013_2016_2019_COLUMN_CONTENT = "Content";
        public const string ATTACHMENT_2013_2016_2019_COLUMN_FILENAME = "Name";
        public const string ATTACHMENT_2013_2016_2019_COLUMN_ID = "AttachmentId";
        public const string EX = nameof(EX);
        /// <summary>
        /// These two constants hold identical text, so a comparison against either one matches the
        /// same value.
        /// </summary>
        public const string EXCHANGE_DATABASE_VERSION_20003 = "Exchange 2000/2003";
        public const string EXCHANGE_DATABASE_VERSION_2003 = "Exchange 2000/2003";
        public const string EXCHANGE_DATABASE_VERSION_2007 = "Exchange 2007";
        public const string EXCHANGE_DATABASE_VERSION_2010 = "2010";
        public const string EXCHANGE_DATABASE_VERSION_2013 = "Exchange 2010/2013/2016";
        public const string EXCHANGE_DATABASE_VERSION_2016 = "Exchange 2019";
        public const string EXCHANGE_DATABASE_VERSION_FOLDER_ID_HEADER_2003_2007 = nameof(EXCHANGE_DATABASE_VERSION_FOLDER_ID_HEADER_2003_2007);
        public const string FOLDER_20032007_COLUMN = nameof(FOLDER_20032007_COLUMN);
        /// <summary>
        /// The six single-column constants below each name one entry of this list, so a rename must
        /// change both places.
        /// </summary>
        public const string FOLDER_2013_2016_2019_COLUMN = "FolderId,ParentFolderId,MailboxNumber,DisplayName,ContainerClass,MessageCount";
        public const string FOLDER_2013_2016_2019_COLUMN_FOLDER_CLASS = "ContainerClass";
        public const string FOLDER_2013_2016_2019_COLUMN_FOLDER_ID = "FolderId";
        public const string FOLDER_2013_2016_2019_COLUMN_FOLDER_NAME = "DisplayName";
        public const string FOLDER_2013_2016_2019_COLUMN_MAILBOX_ID = "MailboxNumber";
        public const string FOLDER_2013_2016_2019_COLUMN_Message_Count = "MessageCount";
        public const string FOLDER_2013_2016_2019_COLUMN_PARENT_FOLDER_ID = "ParentFolderId";
        public const string HEADER_2003_2007_COLUMN = nameof(HEADER_2003_2007_COLUMN);
        public const string HEADER_2003_2007_COLUMN_CLASS = nameof(HEADER_2003_2007_COLUMN_CLASS);
        public const string HEADER_2003_2007_COLUMN_CREATIONTIME = nameof(HEADER_2003_2007_COLUMN_CREATIONTIME);
        public const string HEADER_2003_2007_COLUMN_DELIVERYTIME = nameof(HEADER_2003_2007_COLUMN_DELIVERYTIME);
        public const string HEADER_2003_2007_COLUMN_DISPLAY_TO = nameof(HEADER_2003_2007_COLUMN_DISPLAY_TO);
        public const string HEADER_2003_2007_COLUMN_FHI_ID = nameof(HEADER_2003_2007_COLUMN_FHI_ID);
        public const string HEADER_2003_2007_COLUMN_FHI_TO = nameof(HEADER_2003_2007_COLUMN_FHI_TO);
        public const string HEADER_2003_2007_COLUMN_FHI_recipients = nameof(HEADER_2003_2007_COLUMN_FHI_recipients);
        public const string HEADER_2003_2007_COLUMN_FHI_subject = nameof(HEADER_2003_2007_COLUMN_FHI_subject);
        public const string HEADER_2003_2007_COLUMN_FOLDER_TYPE = nameof(HEADER_2003_2007_COLUMN_FOLDER_TYPE);
        public const string HEADER_2003_2007_COLUMN_HASATTACHMENT = nameof(HEADER_2003_2007_COLUMN_HASATTACHMENT);
        public const string HEADER_2003_2007_COLUMN_LASTMODIFIEDTIME = nameof(HEADER_2003_2007_COLUMN_LASTMODIFIEDTIME);
        public const string HEADER_2003_2007_COLUMN_LIST_ADDRESS_HEADER = nameof(HEADER_2003_2007_COLUMN_LIST_ADDRESS_HEADER);
        public const string HEADER_2003_2007_COLUMN_MESSAGE_RECEIVED_ADDRESS = nameof(HEADER_2003_2007_COLUMN_MESSAGE_RECEIVED_ADDRESS);
        public const string HEADER_2003_2007_COLUMN_RECEIVEDTIME = nameof(HEADER_2003_2007_COLUMN_RECEIVEDTIME);
        public const string HEADER_2003_2007_COLUMN_SENTTIME = nameof(HEADER_2003_2007_COLUMN_SENTTIME);
        public const string HEADER_2003_2007_COLUMN_SHORT_BODY = nameof(HEADER_2003_2007_COLUMN_SHORT_BODY);
        public const string HEADER_2003_2007_COLUMN_SUBJECT_PREFIX = nameof(HEADER_2003_2007_COLUMN_SUBJECT_PREFIX);
        /// <summary>
        /// This list and the next share FolderId, MessageDocumentId, MessageClass, HasAttachments
        /// and the three dates. The next list has DeliveryInfo, SubjectPrefix, RecipientList and
        /// PropertyBlob in place of the sender, display and subject columns.
        /// </summary>
        public const string HEADER_2010_COLUMN = "FolderId,MessageDocumentId,MessageClass,HasAttachments,SenderName,ReplyTo,DisplayTo,DisplayCc,SenderAddress,Subject,NormalizedSubject,ConversationTopic,PreviewBody,DateSent,DateReceived,DateCreated";
        public const string HEADER_2013_COLUMN = "FolderId,MessageDocumentId,MessageClass,HasAttachments,DeliveryInfo,SubjectPrefix,RecipientList,PropertyBlob,DateSent,DateReceived,DateCreated";
        public const string H_DATABASE_FILE_VERSION_MESSAGE_TYPE_2003_2007 = nameof(H_DATABASE_FILE_VERSION_MESSAGE_TYPE_2003_2007);
        public const string MAILBOX_20032007_COLUMN = nameof(MAILBOX_20032007_COLUMN);
        /// <summary>
        /// MailboxNumber, DisplayName and MessageCount are the same column names used in the folder
        /// list.
        /// </summary>
        public const string MAILBOX_2013_2016_2019_COLUMN = "MailboxNumber,DisplayName,MessageCount";
        public const string MESSAGE_20032007_COLUMN = nameof(MESSAGE_20032007_COLUMN);
        public const string MESSAGE_20032007_COLUMN_APPOINTMENT = nameof(MESSAGE_20032007_COLUMN_APPOINTMENT);
        public const string MESSAGE_20032007_COLUMN_CONTACT = nameof(MESSAGE_20032007_COLUMN_CONTACT);
        public const string MESSAGE_20032007_COLUMN_TASK = nameof(MESSAGE_20032007_COLUMN_TASK);
        public const string MYOBJECT_COLUMNS = nameof(MYOBJECT_COLUMNS);
        /// <summary>
        /// Page sizes are kept as text, so they compare as strings and must be parsed before any
        /// arithmetic.
        /// </summary>
        public const string PageSizeHeader_32768 = "32768";
        public const string PageSizeHeader_4096 = "4096";
        public const string PageSizeHeader_8192 = "8192";
    }
}
