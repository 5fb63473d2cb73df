/*
 * Wanted mini-game cache holding one CommonVector, with a refresh window of 7.
 */
using pbdson;

public class MiniWanted : MiniGame
{
	public CommonVector comm;

	public override bool expiredTimeCache()
	{
		timeCache = 7L;
		return base.expiredTimeCache();
	}
}
