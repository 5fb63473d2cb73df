public class ScrollModel : Creator
{
	public int m_RequireFragment;

	// How many of these scrolls the player holds (GIAMDINH_LIST_SCROLL_ITEM).
	public int number;

	public ScrollModel()
	{
		creatorType = 17;
	}

	public ScrollModel ShallowCopy()
	{
		return (ScrollModel)MemberwiseClone();
	}
}
