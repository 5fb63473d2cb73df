/// <summary>
/// Mini-game data holding two fees and four arrays of levels and points.
/// </summary>
public class MiniHuyetTe : MiniGame
{
	public int feeHero;

	public int feeSoul;

	public int[] levelHT;

	public int[] pointHT;

	public int[] addPointHT;

	public int[] requirePointHT;
}
