namespace Vsoft_API
{
    /// <summary>Imported statically by libesedb, which calls none of its members.</summary>
    public static class ESEDatabaseView
    {
    }
}
