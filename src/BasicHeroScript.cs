using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card of the first-run choice (BasicHeroScene): the starting hero ID with its name, lit
/// while it is the chosen one; a tap passes the hero id to onClickCallback.
/// </summary>
public class BasicHeroScript : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Image m_ImgHero;
	[SerializeField]
	private GameObject m_GoChoose;

	public int ID;

	public OnPublicDataCallback onClickCallback;

	public void fillName()
	{
		m_TxtName.text = GGDataBase.getInstanse().getHero(ID).name;
		m_ImgHero.sprite = Util.getSpriteHeroHead(ID);
	}

	public void onClick()
	{
		if (onClickCallback != null)
		{
			onClickCallback(ID);
		}
	}

	public void turnOn()
	{
		Util.showGo(m_GoChoose);
	}

	public void turnOff()
	{
		Util.hideGo(m_GoChoose);
	}
}
