using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero of a saved team in the save-team popup: head, name, level and stars.
/// </summary>
public class ElementTeamController : MonoBehaviour
{
	public Image imgHead;
	public Text txtName;
	public Text txtLevel;
	public StarSCript stars;

	public void InitData(HeroModel hero)
	{
		imgHead.sprite = Util.getSpriteHeroHead(hero.id);
		txtName.text = hero.name;
		txtLevel.text = "Lv." + hero.level_hero;
		stars.init(hero.star);
	}
}
