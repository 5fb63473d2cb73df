/// <summary>
/// Mini-game cache with one countdown built from a long and a refresh window of 5.
/// </summary>
public class MiniHontran : MiniGame
{
	public TimeStruct countDown;

	public override bool expiredTimeCache()
	{
		timeCache = 5L;
		return base.expiredTimeCache();
	}

	public void initData(long count)
	{
		countDown = (TimeStruct)count;
	}
}
