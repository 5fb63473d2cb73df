using UnityEngine.UI;

/// <summary>
/// A list pool that scrolls from left to right: the first item at the left.
/// </summary>
public class HorizontalPoolGroup : BasePoolGroup
{
	protected override void setScrollShare(ScrollRect scroll, float share)
	{
		scroll.horizontalNormalizedPosition = share;
	}
}
