/*
 * Fills one hero card slot on the PvP screens from a hero id, or hides the card for ids of zero or
 * less. initHeroCard reads the player's owned hero for its skin and starOver, and the game
 * database for the class type. initHeroSp reads only database data. Both keep the id so showInfor
 * can later open an info popup for that hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardPvp : MonoBehaviour
{
    public Image iconHero;
    public Image bgr;
    public Image classType;

    public Image mahoa;

    /// <summary>
    /// Zero until an init call runs, and showInfor does nothing while it is zero or less.
    /// </summary>
    private int heroId = 0;
    // Use this for initialization
    void Start()
    {
    }

    public void initHeroCard(int idHero)
    {
        heroId = idHero;
        if (idHero > 0)
        {
            HeroModel hm = UserModel.getInstance().getHero(heroId);

            int HeroType = GGDataBase.getInstanse().getHero(heroId).classType;
            // A skin id above zero replaces the default card art, so the card shows the hero's
            // equipped skin.
            if (hm.idSkin > 0)
                iconHero.sprite = Util.getSpriteHeroSkin(hm.idSkin);
            else
                iconHero.sprite = Util.getSpriteHeroCard(heroId);

            bgr.sprite = Util.getSpriteBgrClassType(HeroType);
            classType.sprite = Util.getClassType(HeroType);
            classType.gameObject.SetActive(true);
            // The card must be switched back on here because the else branch hides it when an
            // earlier call was given an empty slot.
            gameObject.SetActive(true);

            // Kiểm tra kim phượng điệp
            if (hm.starOver > 0)
            {
                Util.showGo(mahoa.gameObject);
            }
            else
            {
                Util.hideGo(mahoa.gameObject);
            }
        }
        else
        {
            gameObject.SetActive(false);
            classType.gameObject.SetActive(false);
            Util.hideGo(mahoa.gameObject);
        }
    }

    /// <summary>
    /// Unlike initHeroCard, this never reads the player's owned hero, never applies a skin, and
    /// never changes the active state of the card or of mahoa.
    /// </summary>
    public void initHeroSp(int idHero)
    {
        heroId = idHero;
        if (idHero > 0)
        {
            int HeroType = GGDataBase.getInstanse().getHero(heroId).classType;
            iconHero.sprite = Util.getSpriteHeroCard(heroId);
            bgr.sprite = Util.getSpriteBgrClassType(HeroType);
            classType.sprite = Util.getClassType(HeroType);

        }
        else
        {
            classType.gameObject.SetActive(false);
        }
    }

    public void showInfor()
    {
        if (heroId > 0)
        {
            GameObject go = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);

            HeroInfoPopupScript heroInfoPopupScript = go.GetComponent<HeroInfoPopupScript>();
            heroInfoPopupScript.fillData(UserModel.getInstance().getHero(heroId), -1);

        }
    }
}
