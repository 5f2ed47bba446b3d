namespace vsoftware_comman_api
{
    /// <summary>The licence the main window hands to the IMAP migrator; neither reads a member of it.</summary>
    public class Lisense
    {
    }
}
