using UnityEngine.UI;

/// <summary>
/// A list pool that scrolls from top to bottom: the first item at the top.
/// </summary>
public class VerticalPoolGroup : BasePoolGroup
{
	protected override void setScrollShare(ScrollRect scroll, float share)
	{
		scroll.verticalNormalizedPosition = 1f - share;
	}
}
