/// <summary>
/// How a town defence ends early: RECEIVE gives it up, with its reward.
/// </summary>
public enum DEFEND_CANCEL_TYPE
{
	RECEIVE = 1
}
