/*
 * Holds the boss mini-game state: status, a countdown snapshot, boss damage and HP percentage, and
 * rank and reward payloads.
 */
using pbdson;

public class MiniBoss : MiniGame
{
	public static int STATUS_REWARD = 1;

	public static int STATUS_PLAYING = 2;

	/// <summary>
	/// Never assigned, so it stays 0.
	/// </summary>
	public static int STATUS_NONE;

	public int status;

	public float countDownHs;

	public System.DateTime timeNowHs;

	public int feeRevice;

	public string timeGame;

	public string userLastHit;

	public int bossId;

	public long atkDame;

	public float percentHp;

	public bool lastHit;

	public CommonVector listRank;

	public CommonVector reward;

	public bool showPoint = true;
}
