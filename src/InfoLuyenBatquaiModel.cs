/// <summary>
/// One tier of the eight-trigram formation's upgrade: the tier (bac), whether the formation has
/// reached it, and the attack, defence and health it adds (chiSo1, chiSo2, chiSo3).
/// </summary>
public class InfoLuyenBatquaiModel
{
	public int bac;

	public bool kichhoat;

	public int chiSo1;

	public int chiSo2;

	public int chiSo3;
}
