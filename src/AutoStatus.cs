/// <summary>
/// The steps of the auto PvP (PopupPvpAutoMode): the settings shown, waiting to search, a search
/// sent, a fight sent, paused while the player is asked, and all the fights done.
/// </summary>
public enum AutoStatus
{
	Setup,
	Run,
	Finding,
	Attacking,
	Stop,
	Complete
}
