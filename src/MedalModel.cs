public class MedalModel
{
	public int idMedal;

	public string nameMedal;

	public string descMedal;
}
