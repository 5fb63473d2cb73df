/// <summary>
/// Shared PvP result holder; getInstance creates it on first use, and resetData drops it so a fresh
/// zeroed one follows.
/// </summary>
public class PvpResultModel
{
	public static PvpResultModel instance;

	public bool isShow;

	public int silver;

	public int sao;

	public int cup;

	public int exp;

	public static PvpResultModel getInstance()
	{
		if (instance == null)
		{
			instance = new PvpResultModel();
		}
		return instance;
	}

	public static void resetData()
	{
		instance = null;
	}
}
