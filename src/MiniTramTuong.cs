/// <summary>
/// Mini-game cache with a status and a refresh window of 5.
/// </summary>
public class MiniTramTuong : MiniGame
{
	public int status;

	public override bool expiredTimeCache()
	{
		timeCache = 5L;
		return base.expiredTimeCache();
	}
}
