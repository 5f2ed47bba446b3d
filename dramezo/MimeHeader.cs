namespace dramezo
{
    /// <summary>
    /// One header as a name/value pair; both start as null.
    /// </summary>
    public class MimeHeader
    {
        public string propertyName { get; set; }
        public string propertyValue { get; set; }
    }
}
