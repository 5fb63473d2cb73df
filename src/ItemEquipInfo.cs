/// <summary>
/// Holds which item sits in which equipment slot, and for which hero; the two-argument constructor
/// leaves the hero id at -1.
/// </summary>
public class ItemEquipInfo
{
    public int m_SlotIndex = -1;
    public int m_ItemId = -1;
    public int m_HeroId = -1;

    public ItemEquipInfo(int heroId, int slotIdx, int itemId)
    {
        m_HeroId = heroId;
        m_SlotIndex = slotIdx;
        m_ItemId = itemId;
    }

    public ItemEquipInfo(int slotIdx, int itemId)
    {
        m_HeroId = -1;
        m_SlotIndex = slotIdx;
        m_ItemId = itemId;
    }
}
