using UnityEngine;

/// <summary>
/// The hero equipment scene; its icon kinds are the ones the item icons take (ItemUIScript):
/// TYPE_ITEM is a usable item, as the materials and ores are.
/// </summary>
public class EquipScene : MonoBehaviour
{
	public enum EQUIP_TYPE
	{
		TYPE_ITEM = 1
	}
}
