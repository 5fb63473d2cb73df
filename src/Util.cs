using UnityEngine;

public class Util
{
	/// <summary>
	/// The text file Resources/Database/&lt;name&gt; as a TextAsset; null when there is none.
	/// </summary>
	public static TextAsset getTextAsset(string name)
	{
		return Resources.Load<TextAsset>("Database/" + name);
	}
}
