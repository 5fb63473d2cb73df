/*
 * Data for one PvP log entry: opponent, result, rewards, heroes and wanted bounty. The TYPE_
 * constants tag the log kind; ATK, implicitly 0, and DEF, 1, tag the side.
 */
using pbdson;

public class PvpLogModel
{
	public static int TYPE_NORMAL = 0;

	public static int TYPE_LOIDAI = 1;

	public static int ATK;

	public static int DEF = 1;

	public int id;

	public int logType;

	public string name;

	public long time;

	public int silver;

	public int cup;

	public int sao;

	public int[] herosId;

	public bool isRevenger;

	public bool isWin;

	public bool replay;

	public bool wanted;

	public int wantedgold;

	public int event_type;

	public long msgId;

	public int oppId = -1;

	public string clan = string.Empty;
}
