using UnityEngine;

/// <summary>
/// The recurring-quest tab of AchievementScene ("TUẦN HOÀN"), opened by InitInbox when the tab is
/// shown.
/// </summary>
public class Quest_Daily2 : MonoBehaviour
{
	public void InitInbox()
	{
	}
}
