/// <summary>
/// The blood sacrifice's figures, from the player's status (UserModel.miniHuyetTe).
/// </summary>
public static class HuyetTe
{
	/// <summary>
	/// The points a stat (type 1 attack, 2 defence, 3 health) gives at a level: the points each
	/// level adds, times the level.
	/// </summary>
	public static int getPoint(int type, int level)
	{
		return UserModel.User.miniHuyetTe.addPointHT[type - 1] * level;
	}
}
