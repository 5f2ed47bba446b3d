namespace dramezo
{
    public class clsAppointment
    {
        public string appointment_subject { get; set; }
        public string appointment_location { get; set; }
        /// <summary>
        /// Start and end are strings, so ordering or duration checks need parsing first.
        /// </summary>
        public string appointment_start { get; set; }
        public string appointment_end { get; set; }
        public string appointment_showas { get; set; }
        public string appointment_timezone { get; set; }
        public string appointment_importance { get; set; }
        public string appointment_status { get; set; }
    }
}
