/// <summary>
/// Helpers for the rich text of the UI.
/// </summary>
public class UIText
{
	public static string StringColor(string text, string color)
	{
		return "<color=" + color + ">" + text + "</color>";
	}

	/// <summary>
	/// The text without its tags: "<b>hi</b> <color=red>all</color>" gives "hi all".
	/// </summary>
	public static string StripHTMLTags(string text)
	{
		return System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty);
	}
}
