using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fusing a hero's soul stone into the next level (from PopupStoneUpgradeScript and
/// PopupStoneUpgradeMini, on STONE_SOUL_FUSION_STATUS): one material slot a star of the stone
/// (status, 1 to 3), each the material's kind (15 stone, 16 stone soul) and level with how many
/// the player holds of how many it takes. Fusing sends STONE_SOUL_FUSION, which the stone popup
/// beneath hears.
/// </summary>
public class PopupUpgradeSoulStone : MonoBehaviour
{
	public Text m_TxtName;
	public Text m_TxtDesc;
	public Text m_TxtLevelUp;
	public ItemUIScript m_Slot1;
	public ItemUIScript m_Slot2;
	public ItemUIScript m_Slot3;

	public HeroModel curHero;

	public StoneModel curStone;

	int resKey;
	int level;
	int slotGem;
	// What each slot holds and takes; a slot without material takes nothing.
	readonly int[] have = new int[3];
	readonly int[] need = new int[3];

	/// <summary>
	/// The stone resKey at level in the hero's slot slotGem, with status material slots and the
	/// stats it gives (desc).
	/// </summary>
	public void fillData(int status, int resKey, int level, int slotGem, string desc)
	{
		this.resKey = resKey;
		this.level = level;
		this.slotGem = slotGem;
		m_TxtName.text = GGDataBase.DB.dataStone[resKey].name + " cấp " + level;
		m_TxtDesc.text = desc;
		m_Slot1.gameObject.SetActive(status >= 1);
		m_Slot2.gameObject.SetActive(status >= 2);
		m_Slot3.gameObject.SetActive(status >= 3);
	}

	/// <summary>
	/// The first slot: material type at materialLevel, need of it and have held, and the stone's
	/// highest level and the level fusing reaches.
	/// </summary>
	public void setSlotItem1(int type, int materialLevel, int need, int have, int levelMax, int levelToLvUp)
	{
		setSlot(0, m_Slot1, type, materialLevel, need, have);
		m_TxtLevelUp.text = "Cấp " + levelToLvUp + "/" + levelMax;
	}

	/// <summary>
	/// The second slot; hasMaterial 0 when this star takes nothing more.
	/// </summary>
	public void setSlotItem2(int hasMaterial, int type, int materialLevel, int need, int have)
	{
		setMaterialSlot(1, m_Slot2, hasMaterial, type, materialLevel, need, have);
	}

	public void setSlotItem3(int hasMaterial, int type, int materialLevel, int need, int have)
	{
		setMaterialSlot(2, m_Slot3, hasMaterial, type, materialLevel, need, have);
	}

	void setMaterialSlot(int index, ItemUIScript slot, int hasMaterial, int type, int materialLevel, int need, int have)
	{
		if (hasMaterial == 1)
		{
			setSlot(index, slot, type, materialLevel, need, have);
		}
		else
		{
			slot.gameObject.SetActive(false);
		}
	}

	void setSlot(int index, ItemUIScript slot, int type, int materialLevel, int need, int have)
	{
		this.need[index] = need;
		this.have[index] = have;
		slot.setStoneAllTexture(type, resKey, materialLevel);
		slot.fillTextString(have + "/" + need);
	}

	/// <summary>
	/// Fuses when every slot holds what it takes; otherwise says what is missing.
	/// </summary>
	public void fuse()
	{
		for (int i = 0; i < need.Length; i++)
		{
			if (have[i] < need[i])
			{
				Toast.show("Không đủ nguyên liệu để ghép!", 1.5f);
				return;
			}
		}
		GGHttpRequest.Http.stoneSoulFusion(resKey, level, slotGem);
		Destroy(gameObject);
	}

	public void close()
	{
		Destroy(gameObject);
	}
}
