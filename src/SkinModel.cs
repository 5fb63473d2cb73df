public class SkinModel : Creator
{
	public int idHero;

	public long expired;

	// 1 for the skin the hero wears.
	public int indexUsed;

	// The pieces of this skin the player holds (a piece entry, creatorType 23).
	public int number;

	public SkinModel ShallowCopy()
	{
		return (SkinModel)MemberwiseClone();
	}
}
