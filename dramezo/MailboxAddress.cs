namespace dramezo
{
    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }

        /// <summary>
        /// A null or empty name gives the bare address; name "N" and address "A" give "N
        /// &lt;A&gt;".
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? EmailAddress : DisplayName + " <" + EmailAddress + ">";
        }
    }
}
