namespace SelroVan
{
    public static class ColumnsInformation
    {
        public const string BODYUTILS = nameof(BODYUTILS);
        public const string CONFLICTS = nameof(CONFLICTS);
        public const string DEFERRED_ERROR = nameof(DEFERRED_ERROR);
        public const string DEPEND = nameof(DEPEND);
        public const string FOLDERS = nameof(FOLDERS);
        public const string JUNK_EMAIL = nameof(JUNK_EMAIL);
        public const string LOCAL_FAILURES = nameof(LOCAL_FAILURES);
        public const string MAILBOX_NAME_1 = nameof(MAILBOX_NAME_1);
        public const string PR_CONTAINER_CLASS = nameof(PR_CONTAINER_CLASS);
        public const string PR_CONTENT_COUNT = nameof(PR_CONTENT_COUNT);
        public const string PR_DISPLAYNAME = nameof(PR_DISPLAYNAME);
        public const string PR_FOLDERID = nameof(PR_FOLDERID);
        public const string PR_MAILBOX_NUM = nameof(PR_MAILBOX_NUM);
        public const string PR_MAPPING_SIGNATURE = nameof(PR_MAPPING_SIGNATURE);
        public const string PR_PARENT_FOLDERID = nameof(PR_PARENT_FOLDERID);
        public const string PR_PARENT_FOLID = nameof(PR_PARENT_FOLID);
        public const string PR_PUBLICFOLDER_ROOT = nameof(PR_PUBLICFOLDER_ROOT);
        public const string PR_TOM_INFO = nameof(PR_TOM_INFO);
        public const string RESERVED1 = nameof(RESERVED1);
        public const string RESERVED11 = nameof(RESERVED11);
        public const string RESERVED3 = nameof(RESERVED3);
        public const string ROOT_PUBLIC_DATABASE = nameof(ROOT_PUBLIC_DATABASE);
        public const string RSS_SUBSCRIPTIONS = nameof(RSS_SUBSCRIPTIONS);
        public const string SERVER_FAILURES = nameof(SERVER_FAILURES);
        public const string SYNC_ISSUES = nameof(SYNC_ISSUES);
        public const string _01EFBF_BD = nameof(_01EFBF_BD);
        public const string _01EFBF_BDEFBF_BD = nameof(_01EFBF_BDEFBF_BD);
        public const string _01PublicFolderRoot = nameof(_01PublicFolderRoot);
        public const string _01VfB_18 = nameof(_01VfB_18);
        public const string _01_18 = nameof(_01_18);
        public const string _3 = nameof(_3);
        public const string _95PublicFolder_95 = nameof(_95PublicFolder_95);
    }
}
