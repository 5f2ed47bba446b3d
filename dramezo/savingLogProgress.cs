/*
 * Holds a folder path and two long counters, all publicly settable.
 */
namespace dramezo
{
	public class savingLogProgress
	{
		 public string folder_path { get; set; }
		 
		 public long founditems { get; set; }
		 
		 public long saved_message_count { get; set; }
	}

}
