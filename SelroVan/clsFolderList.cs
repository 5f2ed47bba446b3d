namespace SelroVan
{
    /// <summary>An entry of the main window's folder list, which it creates and empties but never fills.</summary>
    public class clsFolderList
    {
    }
}
