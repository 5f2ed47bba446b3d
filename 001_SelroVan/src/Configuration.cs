namespace SelroVan
{
    public static class Configuration
    {
        public const string ADD_ROOT_MAILBOX_FOLDER = nameof(ADD_ROOT_MAILBOX_FOLDER);
        public const string TABLE_GETFOLDERPROPERTIES = nameof(TABLE_GETFOLDERPROPERTIES);
        public const string TABLE_GETPROPERTIESLIST = nameof(TABLE_GETPROPERTIESLIST);
        public const string TABLE_MAILBOX_ACCOUNT_INPROPERTY07 = nameof(TABLE_MAILBOX_ACCOUNT_INPROPERTY07);
        public const string TABLE_PRIVATE_MAILBOX_FOLDER_INFORMATION = nameof(TABLE_PRIVATE_MAILBOX_FOLDER_INFORMATION);
        public const string TABLE_PUBLIC_MAILBOX_FOLDER_INFORMATION = nameof(TABLE_PUBLIC_MAILBOX_FOLDER_INFORMATION);
    }
}
