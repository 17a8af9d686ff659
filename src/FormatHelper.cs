/// <summary>
/// Text formats for the UI labels.
/// </summary>
public class FormatHelper {
	
	/// <summary>
	/// Minutes and seconds, "mm:ss": 75.4 gives "01:15".
	/// </summary>
	public static string FormatTimeString(float seconds){
		int total = (int)seconds;
		return string.Format("{0:00}:{1:00}", total / 60, total % 60);
	}
}
