using pbdson;

/// <summary>
/// One player of a leaderboard: his id, name, avatar and place, the figure the board ranks by,
/// his medal (text and icon name) and the icon of that figure (empty for none).
/// </summary>
public class TopPlayerModel
{
	public int playerId;

	public string screen_name = string.Empty;

	public int rank;

	public int avatarId;

	public long detail;

	public string medalInfo = string.Empty;

	public string iconMedal = string.Empty;

	public string iconInfo = string.Empty;

	/// <summary>
	/// A player of the older reply, whose groups carry no icon.
	/// </summary>
	public void updateData(PbTopUserInfo user)
	{
		updateDataNew(user, string.Empty);
	}

	/// <summary>
	/// A player of a tab's group, with the icon of the figure the group ranks by.
	/// </summary>
	public void updateDataNew(PbTopUserInfo user, string icon)
	{
		playerId = user.id;
		screen_name = user.name ?? string.Empty;
		avatarId = user.avatarId;
		detail = user.detail;
		medalInfo = user.medalInfo ?? string.Empty;
		iconMedal = user.iconMedal ?? string.Empty;
		iconInfo = icon ?? string.Empty;
	}
}
