/// <summary>
/// Spin mini-game data; the constructor sets the free-roll count and the roll fee.
/// </summary>
public class MiniQuay : MiniGame
{
	public int rollFree = -1;

	public long rollFee = -1L;

	public MiniQuay(int rollFree, long rollFee)
	{
		this.rollFree = rollFree;
		this.rollFee = rollFee;
	}
}
