namespace SelroVan
{
    /// <summary>
    /// Several names share one value. PR_FOLDERID and PR_MAPPING_SIGNATURE are both "FolderId",
    /// PR_PARENT_FOLDERID and PR_PARENT_FOLID are both "ParentFolderId", and the RESERVED entries
    /// repeat DisplayName, MailboxNumber and ContainerClass. Changing one entry leaves its twin as
    /// it was.
    /// </summary>
    public static class ColumnsInformation
    {
        /// <summary>
        /// Entries built with nameof hold their own name as text; for example, BODYUTILS is
        /// "BODYUTILS".
        /// </summary>
        public const string BODYUTILS = nameof(BODYUTILS);
        public const string CONFLICTS = nameof(CONFLICTS);
        public const string DEFERRED_ERROR = nameof(DEFERRED_ERROR);
        public const string DEPEND = nameof(DEPEND);
        public const string FOLDERS = nameof(FOLDERS);
        public const string JUNK_EMAIL = nameof(JUNK_EMAIL);
        public const string LOCAL_FAILURES = nameof(LOCAL_FAILURES);
        public const string MAILBOX_NAME_1 = nameof(MAILBOX_NAME_1);
        public const string PR_CONTAINER_CLASS = "ContainerClass";
        public const string PR_CONTENT_COUNT = "MessageCount";
        public const string PR_DISPLAYNAME = "DisplayName";
        public const string PR_FOLDERID = "FolderId";
        public const string PR_MAILBOX_NUM = "MailboxNumber";
        public const string PR_MAPPING_SIGNATURE = "FolderId";
        public const string PR_PARENT_FOLDERID = "ParentFolderId";
        public const string PR_PARENT_FOLID = "ParentFolderId";
        public const string PR_PUBLICFOLDER_ROOT = nameof(PR_PUBLICFOLDER_ROOT);
        public const string PR_TOM_INFO = nameof(PR_TOM_INFO);
        public const string RESERVED1 = "DisplayName";
        public const string RESERVED11 = "MailboxNumber";
        public const string RESERVED3 = "ContainerClass";
        public const string ROOT_PUBLIC_DATABASE = nameof(ROOT_PUBLIC_DATABASE);
        public const string RSS_SUBSCRIPTIONS = nameof(RSS_SUBSCRIPTIONS);
        public const string SERVER_FAILURES = nameof(SERVER_FAILURES);
        public const string SYNC_ISSUES = nameof(SYNC_ISSUES);
        /// <summary>
        /// Control character U+0001 followed by one or two U+FFFD replacement characters.
        /// </summary>
        public const string _01EFBF_BD = "\u0001\uFFFD";
        public const string _01EFBF_BDEFBF_BD = "\u0001\uFFFD\uFFFD";
        public const string _01PublicFolderRoot = nameof(_01PublicFolderRoot);
        public const string _01VfB_18 = nameof(_01VfB_18);
        public const string _01_18 = "\u0001\u0018";
        public const string _3 = nameof(_3);
        public const string _95PublicFolder_95 = nameof(_95PublicFolder_95);
    }
}
