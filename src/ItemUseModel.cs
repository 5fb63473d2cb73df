public class ItemUseModel : Creator
{
	public bool canUse;

	public int classId;

	/// <summary>
	/// How many the player holds.
	/// </summary>
	public int count;

	public ItemUseModel()
	{
		creatorType = 1;
	}

	/// <summary>
	/// Takes what the db_useditem entry id says of the item (id, resKey, name, desc, use, class).
	/// </summary>
	public void updateData(int id)
	{
		ItemUseModel entry = GGDataBase.getInstanse().getItemUse(id);
		this.id = id;
		resKey = id;
		name = entry.name;
		desc = entry.desc;
		canUse = entry.canUse;
		classId = entry.classId;
	}

	public ItemUseModel ShallowCopy()
	{
		return (ItemUseModel)MemberwiseClone();
	}
}
