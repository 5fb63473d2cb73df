using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of a thing with its number: the pictures drawn by its kind (BaseItemUI), and a count
/// or a text under it.
/// </summary>
public class ItemUIScript : BaseItemUI
{
	[SerializeField]
	private Text m_TxtNum;

	// The player's own thing the icon stands for (its id, not its resKey).
	public int idItem;

	public void setIdItem(int id)
	{
		idItem = id;
	}

	public void setItemAllTexture(int type, int resKey, int level = -1, int typeMaterial = -1, bool isSoul = false)
	{
		ItemTexture texture = parseFromType(type, resKey, level, typeMaterial, isSoul);
		m_ImgItem.sprite = texture.iconSprite;
		m_ImgBorder.sprite = texture.borderSprite;
		m_ImgMask.sprite = texture.maskSprite;
		Util.showGo(m_ImgMask.gameObject);
		if (texture.maskSprite == null)
		{
			Util.hideGo(m_ImgMask.gameObject);
		}
	}

	/// <summary>
	/// A stone (type 15 or 16) at its level: the border is the level's.
	/// </summary>
	public void setStoneAllTexture(int type, int resKey, int level)
	{
		setItemAllTexture(type, resKey, level);
	}

	/// <summary>
	/// The count under the icon; a count below zero shows none.
	/// </summary>
	public void fillTextNum(long number)
	{
		fillTextString(number < 0 ? string.Empty : number.ToString());
	}

	public void fillTextString(string text)
	{
		m_TxtNum.text = text;
	}
}
