namespace SelroVan
{
    /// <summary>One CSV row of ExportCSVLib: every column as text, in the order of its header row.</summary>
    public class _mapiMailItems
    {
        public string SrNo { get; set; }
        public string From { get; set; }
        public string FromAddres { get; set; }
        public string SubjectPrefix { get; set; }
        public string Subject { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Date { get; set; }
        public string TXTBody { get; set; }
        public string HTMLBody { get; set; }
    }
}
