public class SkinModel : Creator
{
	public int idHero;

	public long expired;

	// 1 for the skin the hero wears.
	public int indexUsed;
}
