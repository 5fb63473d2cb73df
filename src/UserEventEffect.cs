using System.Collections.Generic;

/// <summary>
/// The effects queued for the home screen to play when the player comes back to it.
/// </summary>
public class UserEventEffect
{
	public const int NEW_MAP = 1;

	public List<int> lstEvent = new List<int>();
}
