namespace dramezo
{
    /// <summary>
    /// A flat set of contact fields, all strings and null until set; nothing here checks or formats
    /// them.
    /// </summary>
    public class clsContact
    {
        public string subject { get; set; }
        public string fullname { get; set; }
        public string first_name { get; set; }
        public string middle_name { get; set; }
        public string last_name { get; set; }
        public string title_nick_name { get; set; }
        public string suffix { get; set; }
        public string initials { get; set; }
        public string nickname { get; set; }
        /// <summary>
        /// display_as, display_as2 and displayas3 are three separate fields; nothing keeps them in
        /// step.
        /// </summary>
        public string display_as { get; set; }
        public string display_as2 { get; set; }
        public string displayas3 { get; set; }
        public string file_as1 { get; set; }
        public string file_as2 { get; set; }
        public string company_name { get; set; }
        public string department { get; set; }
        public string job_title { get; set; }
        public string profession { get; set; }
        public string office_location { get; set; }
        /// <summary>
        /// Up to three e-mail addresses, each free text with no format check.
        /// </summary>
        public string email1 { get; set; }
        public string email2 { get; set; }
        public string email3 { get; set; }
        public string business_phone { get; set; }
        public string business_phone2 { get; set; }
        public string business_fax_number { get; set; }
        public string home_phone { get; set; }
        public string homephone2 { get; set; }
        public string mobile_no { get; set; }
        public string otherphoneno { get; set; }
        public string otherfaxno { get; set; }
        /// <summary>
        /// business_address sits beside its split parts; nothing keeps the whole and the parts
        /// consistent.
        /// </summary>
        public string business_address { get; set; }
        public string business_street { get; set; }
        public string business_city { get; set; }
        public string business_state { get; set; }
        public string business_postal_code { get; set; }
        public string business_country { get; set; }
        public string business_homepage { get; set; }
        public string home_address { get; set; }
        public string home_address_street { get; set; }
        public string home_address_city { get; set; }
        public string home_address_state { get; set; }
        public string home_address_postal_code { get; set; }
        public string home_address_country { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
        public string personal_homepage { get; set; }
        /// <summary>
        /// Dates are plain strings; parse them before comparing.
        /// </summary>
        public string birthday { get; set; }
        public string anniversary { get; set; }
        public string categories { get; set; }
        public string fallowupflag { get; set; }
    }
}
