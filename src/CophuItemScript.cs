using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A talisman tile drawn from its usable item (the refining talismans, items 33 to 41 of
/// db_useditem, one a type and level): its icon, its name and, when asked, how many. A tap hands
/// the item id to onAllClickCallback.
/// </summary>
public class CophuItemScript : MonoBehaviour
{
	public Image iconItem;
	public Text labelName;
	public Text labelNumber;

	public OnPublicDataCallback onAllClickCallback;

	int itemId;

	public void fillData(int itemId, int number, bool showNumber)
	{
		this.itemId = itemId;
		iconItem.sprite = Util.createSpriteItemUse(itemId);
		labelName.text = GGDataBase.getInstanse().getItemUse(itemId).name;
		labelNumber.text = "x" + number;
		if (showNumber)
		{
			Util.showGo(labelNumber.gameObject);
		}
		else
		{
			Util.hideGo(labelNumber.gameObject);
		}
	}

	public void onClick()
	{
		if (onAllClickCallback != null)
		{
			onAllClickCallback(itemId);
		}
	}
}
