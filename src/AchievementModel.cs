public class AchievementModel
{
	public int id;

	public string name;

	public string[] listDesc;

	public int[] required;

	public AchievementAward[] listAward;
}
