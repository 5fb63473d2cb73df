/// <summary>
/// Helpers for the rich text of the UI.
/// </summary>
public class UIText
{
	public static string StringColor(string text, string color)
	{
		return "<color=" + color + ">" + text + "</color>";
	}
}
