public class AchievementModel
{
	public int id;

	public string name;

	public string[] listDesc;

	public int[] required;

	public AchievementAward[] listAward;

	// The player's progress, from MISSION_GET_STATUS: the level reached (1-based), the count
	// towards its requirement, and whether every level is done.
	public int currentLevel;
	public int status;
	public bool isDone;

	public AchievementModel ShallowCopy()
	{
		return (AchievementModel)MemberwiseClone();
	}
}
