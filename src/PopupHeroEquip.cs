using UnityEngine;

/// <summary>
/// The hero equipment screen's shared state: the hero it opens on (IdHeroBegin) and the equip
/// info that the line-up screens keep between a tap and the server's HERO_EQUIP reply.
/// </summary>
public class PopupHeroEquip : MonoBehaviour
{
	public static int IdHeroBegin;

	/// <summary>
	/// What an equip request is about: type (0 a hero into an empty slot, 1 a hero in place of
	/// another; -1 none), the line-up index the hero takes (slotIndex), its slot number
	/// (slotNumber) and the hero it replaces (idTarget; -1 none).
	/// </summary>
	public struct HeroEquipStruct
	{
		public int slotIndex;

		public int slotNumber;

		public int type;

		public int idTarget;

		/// <summary>
		/// The string value is ignored ("default" as the callers write it): the result is the
		/// empty equip info, every field -1.
		/// </summary>
		public static implicit operator HeroEquipStruct(string val)
		{
			HeroEquipStruct result = default(HeroEquipStruct);
			result.slotIndex = -1;
			result.slotNumber = -1;
			result.type = -1;
			result.idTarget = -1;
			return result;
		}
	}
}
