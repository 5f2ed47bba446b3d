namespace SelroVan
{
    /// <summary>One CSV row of ExportCSVLib: every column as text, in the order of its header row.</summary>
    public class _mapiCalendarItems
    {
        /// <summary>
        /// Every column is plain text. Dates such as StartDate and EndDate hold whatever string the
        /// writer formats, and nothing here parses or checks them.
        /// </summary>
        public string SrNo { get; set; }
        public string From { get; set; }
        public string FromAddres { get; set; }
        public string SubjectPrefix { get; set; }
        public string Subject { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Attendees { get; set; }
        public string Billing { get; set; }
        public string Categories { get; set; }
        public string Recurrence_ClipStart { get; set; }
        public string Recurrence_ClipEnd { get; set; }
        public string Mileage { get; set; }
        public string Location { get; set; }
        public string KeyWords { get; set; }
        public string Companies { get; set; }
        public string StartDateTimeZone { get; set; }
        public string EndDateTimeZone { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Date { get; set; }
        public string TXTBody { get; set; }
        public string HTMLBody { get; set; }
    }
}
