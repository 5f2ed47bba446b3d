namespace dramezo
{
    public class clsAttachment
    {
        /// <summary>
        /// All three fields are strings and start as null.
        /// </summary>
        public string attachment_id { get; set; }
        public string attachment_filename { get; set; }
        public string attachment_filepath { get; set; }
    }
}
