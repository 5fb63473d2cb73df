/// <summary>
/// Runs an action every interval seconds of the time it is given (UpdateTimer, each frame).
/// </summary>
public class ActionRepeatTimer
{
	readonly float interval;
	readonly System.Action action;
	float elapsed;

	public ActionRepeatTimer(float interval, System.Action action)
	{
		this.interval = interval;
		this.action = action;
	}

	public void UpdateTimer(float deltaTime)
	{
		elapsed += deltaTime;
		while (interval > 0 && elapsed >= interval)
		{
			elapsed -= interval;
			action();
		}
	}
}
