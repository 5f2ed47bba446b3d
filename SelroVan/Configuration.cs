namespace SelroVan
{
    /// <summary>
    /// Three of these constants are all "Folder"; TABLE_GETPROPERTIESLIST differs by a trailing
    /// underscore.
    /// </summary>
    public static class Configuration
    {
        public const string ADD_ROOT_MAILBOX_FOLDER = nameof(ADD_ROOT_MAILBOX_FOLDER);
        public const string TABLE_GETFOLDERPROPERTIES = "Folder";
        public const string TABLE_GETPROPERTIESLIST = "Folder_";
        public const string TABLE_MAILBOX_ACCOUNT_INPROPERTY07 = "Mailbox";
        public const string TABLE_PRIVATE_MAILBOX_FOLDER_INFORMATION = "Folder";
        public const string TABLE_PUBLIC_MAILBOX_FOLDER_INFORMATION = "Folder";
    }
}
