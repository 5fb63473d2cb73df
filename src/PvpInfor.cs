/*
 * Fills one side of a PvP matchup panel: the name, a rank number and icon derived from level, four
 * stat values, the hero heads and a support hero in slot 5. One overload takes hero ids and hides
 * slots whose id is zero or less. The other takes HeroModel entries and also sets the class
 * borders.
 */
using UnityEngine;
using UnityEngine.UI;
using taiwan;
using pbdson;


public class PvpInfor : GameStateListener
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Text level;
    public Text name;
    public Text atk, def, hp, anger;
    public Image[] iconHero, borderHero;
    public Image iconRank;


    public void initData(string name, int level, int[] point, int[] iconHero, int sp)
    {
        this.name.text = name;
        this.level.text = Util.getRankNumber(level) + "";
        iconRank.sprite = Util.getRankIcon(level, false); ;
        // point is read as attack, defense, hp and anger at indexes 0 to 3, so it needs four
        // entries.
        atk.text = point[0] + "";
        def.text = point[1] + "";
        hp.text = point[2] + "";
        anger.text = point[3] + "";
        for (int i = 0; i < iconHero.Length; i++)
        {
            if (iconHero[i] > 0)
            {
                this.iconHero[i].sprite = Util.getSpriteHeroHead(iconHero[i]);
            }
            else
            {
                this.iconHero[i].gameObject.SetActive(false);
            }
        }

        // Hides the slots past the given heroes but stops before the last slot, which the support
        // code below handles. With six slots and three heroes, slots 3 and 4 are hidden.
        for (int i = iconHero.Length; i < this.iconHero.Length - 1; i++)
        {
            this.iconHero[i].gameObject.SetActive(false);
        }

        // Only this branch touches slot 5, and nothing in this class switches a hidden slot back
        // on.
        if (sp > 0)
        {
            this.iconHero[5].sprite = Util.getSpriteHeroHead(sp);

        }
        else
        {
            this.iconHero[5].gameObject.SetActive(false);
        }
    }

    public void initData(string name, int level, int[] point, HeroModel[] iconHero, int sp)
    {
        this.name.text = name;
        this.level.text = Util.getRankNumber(level) + "";
        iconRank.sprite = Util.getRankIcon(level, false); ;
        atk.text = point[0] + "";
        def.text = point[1] + "";
        hp.text = point[2] + "";
        anger.text = point[3] + "";
        for (int i = 0; i < iconHero.Length; i++)
        {
            // There is no id check here, so every entry must be non-null and borderHero needs at
            // least as many slots as there are heroes.
            this.iconHero[i].sprite = Util.getSpriteHeroHead(iconHero[i].id);
            this.borderHero[i].sprite = Util.getHeroBorder(iconHero[i].classType);
        }

        for (int i = iconHero.Length; i < this.iconHero.Length - 1; i++)
        {
            this.iconHero[i].gameObject.SetActive(false);
        }

        if (sp > 0)
        {
            this.iconHero[5].sprite = Util.getSpriteHeroHead(sp);

        }
        else
        {
            this.iconHero[5].gameObject.SetActive(false);
        }
    }
}
