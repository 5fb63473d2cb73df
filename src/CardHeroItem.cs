/*
 * Binds one CallHeroModel to a name, head icon and tier-0 border, showing a description line only
 * for soul entries; onClick forwards the bound model to onItemClickCallback when both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardHeroItem : GameStateListener {
	public object data;
	public OnPublicDataCallback onItemClickCallback;
	[SerializeField] private Text m_NameHero;
	[SerializeField] private Text m_Desc;
	[SerializeField] private Image m_IconHero;
	[SerializeField] private Image m_Border;

	public int heroId;

	public void onClick() {
		if(onItemClickCallback != null && data != null) {
			onItemClickCallback(data);
		}
	}

	void Start () {
	}

	void Update () {

	}

	public void fillData(CallHeroModel data) {
		this.data = data;
		HeroModel hero = data.hero;
		bool isNS = data.isSoul;

		heroId = hero.resKey;
		m_NameHero.text = hero.name;
		if(isNS) {
			// The count shown is the constant 10, not a value read from data.
			m_Desc.text = "Tàn hồn: " + 10;
			Util.showGo(m_Desc.gameObject);
		} else {
			Util.hideGo(m_Desc.gameObject);
		}
		m_IconHero.sprite = Util.getSpriteHeroHead(hero.resKey);
		m_Border.sprite = Util.getHeroBorder(0);
	}
}
