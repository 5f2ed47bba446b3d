namespace dramezo
{
    public class clsTask
    {
        public string task_subject { get; set; }
        /// <summary>
        /// Start, due and reminder are strings; parse them before comparing.
        /// </summary>
        public string task_start { get; set; }
        public string task_due { get; set; }
        public string task_reminder { get; set; }
        public string task_owner { get; set; }
        public string task_category { get; set; }
    }
}
