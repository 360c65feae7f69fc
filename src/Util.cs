/// <summary>
/// Text helpers.
/// </summary>
public static class Util {

	/// <summary>
	/// The text cut to max characters.
	/// </summary>
	public static string GetTextCut(string text, int max){
		if(text == null || text.Length <= max) return text;
		return text.Substring(0, max);
	}
}
