public class SkinModel : Creator
{
	public int idHero;

	public long expired;
}
