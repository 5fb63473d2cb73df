public class ScrollFragmentModel : Creator
{
	// How many fragments of this scroll the player holds (GIAMDINH_LIST_SCROLL_ITEM).
	public int number;

	public ScrollFragmentModel()
	{
		creatorType = 18;
	}

	public ScrollFragmentModel ShallowCopy()
	{
		return (ScrollFragmentModel)MemberwiseClone();
	}
}
