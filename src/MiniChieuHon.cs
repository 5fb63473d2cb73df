/// <summary>
/// Mini-game cache holding two timers and two gold values.
/// </summary>
public class MiniChieuHon : MiniGame
{
	public TimeStruct time1;

	public TimeStruct time3;

	public long gold1;

	public long gold3;
}
