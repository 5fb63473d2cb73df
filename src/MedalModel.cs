public class MedalModel
{
	public int idMedal;

	public string nameMedal;

	public string descMedal;

	// 1 the player holds it (countdown: seconds left, -1 for ever, 0 run out), 0 not yet.
	public int status;

	public long countdown;
}
