using System;

/// <summary>
/// Runs an action once every interval seconds; its owner drives it from Update with the frame's
/// time through UpdateCaller.
/// </summary>
public class ActionUpdateCaller
{
	Action action;

	float interval;

	float elapsed;

	public ActionUpdateCaller(Action action, float interval)
	{
		this.action = action;
		this.interval = interval;
	}

	public void UpdateCaller(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed >= interval)
		{
			elapsed = 0f;
			if (action != null)
			{
				action();
			}
		}
	}
}
