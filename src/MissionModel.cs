/// <summary>
/// Plain data for one mission: ids, progress counts, status and text.
/// </summary>
public class MissionModel
{
	public int title;

	public int idIcon;

	public int id;

	public int curNumber;

	public int number;

	public int status;

	public string strTitle;

	public string strContent;
}
