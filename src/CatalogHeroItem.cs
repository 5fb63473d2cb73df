/*
 * Draws one hero cell with its class border, head sprite and label, and reports clicks with the
 * bound HeroModel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatalogHeroItem : MonoBehaviour {
    [SerializeField]
    private Image border;
    [SerializeField]
    private Image hero;
    [SerializeField]
    private Text heroName;
    public OnPublicDataCallback onItemClickCallback;
    private object data;
    public void initDataHero(HeroModel Hero)
    {
        int resKey = Hero.resKey;
        bool isHas = false;
        isHas = true;
        if (isHas)
        {
            data = Hero;
            border.sprite = Util.getHeroBorder(Hero.classType);
            hero.sprite = Util.getSpriteHeroHead(resKey);
            // For example, id 7 with name "Archer" gives the label "7- Archer".
            heroName.text = Hero.id+"- "+Hero.name;
        }
        else
        {
            border.sprite = Util.getHeroBorder(0);
            hero.sprite = Util.createSprite("Images/Common/Icon/item_none");
        }
    }

    public void onClick()
    {
        // Clicks before initDataHero has stored a hero, or with no callback assigned, are ignored.
        if (data != null && onItemClickCallback != null)
        {
            onItemClickCallback(data);
        }
    }
}
