using UnityEngine;

/// <summary>
/// Short forms of the iTween calls the panels make.
/// </summary>
public class iTweenHelper
{
	/// <summary>
	/// Slides the object to that local position over time seconds.
	/// </summary>
	public static void MoveGameObject(GameObject go, Vector2 position, float time, iTween.EaseType easeType)
	{
		iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "easetype", easeType, "islocal", true));
	}
}
