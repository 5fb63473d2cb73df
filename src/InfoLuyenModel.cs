/// <summary>
/// One tier of a gold item's refining: the tier (bac), whether the item has reached it, the stat
/// it raises (type: 0 attack, 1 defence, 2 health) and by how much (chiSo).
/// </summary>
public class InfoLuyenModel
{
	public int bac;

	public bool kichhoat;

	public int type;

	public int chiSo;
}
