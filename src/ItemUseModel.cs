public class ItemUseModel : Creator
{
	public bool canUse;

	public int classId;
}
