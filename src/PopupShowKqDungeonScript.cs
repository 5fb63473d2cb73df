/*
 * Shows the result of one dungeon fight: the player's hero card and the opponent's hero, each with
 * an HP bar and a dead overlay, plus a win or lose image. showYourself sets both hero ids before
 * calling initPopup, because initPopup reads them. It stores the close callback afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupShowKqDungeonScript : MonoBehaviour {
    public CardHeroAttackScript cardMe;
    public Image Img_winlose;
    public Image classOpp;
    public Image heroOpp;
    public Image progessOpp;
    public int idHero;
    public int idHeroOpp;
    public OnPublicNoDataCallback onClosePopupCB;
    public Image dieMe;
    public Image dieOpp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void initPopup(int winorlose, int perHP,int perHpOpp) {
        var card = new CardMiniModel();
        card.idHero = idHero;
        // HP arrives as a percent, so maxHp is fixed at 100.
        card.Hp = perHP;
        card.maxHp = 100;
        cardMe.initData2(card);
        cardMe.setHp(card.Hp, card.maxHp);
        if (perHP == 0) {
            Util.showGo(dieMe.gameObject);
        } else { 
            Util.hideGo(dieMe.gameObject);
        }

        var heroData = GGDataBase.getInstanse().getHero(idHeroOpp);
        heroOpp.sprite = Util.getSpriteHeroCard(heroData.id);
        int classtype = heroData.classType;


        // For example, 45 gives a fill of 0.45, and exactly 0 also shows the dead overlay.
        progessOpp.fillAmount = perHpOpp / 100f;
        if (perHpOpp == 0) {
            Util.showGo(dieOpp.gameObject);
        } else {
            Util.hideGo(dieOpp.gameObject);
        }
        // A class type of 0 or less keeps the prefab's class sprite.
        if (classtype > 0) {
            classOpp.sprite = Util.getClassType(classtype);
        }
      
        // Only 0 means a loss, and any other value shows the win image.
        if (winorlose == 0) {
            Img_winlose.sprite = Util.createSprite("Images/battle/battle_lose");
        } else {
            Img_winlose.sprite = Util.createSprite("Images/battle/battle_win");
        }
    }

    public static void showYourself(int winlose, int IdHeroMe,int perHp,
        int IdHeroOpp, int perOppHp,OnPublicNoDataCallback onCloseClickCallback=null) {
        Object p = Util.createPrefab("Prefabs/Dungeon/PopupShowKQDungeon");
        GameObject go = Instantiate(p) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupShowKqDungeonScript>().idHero = IdHeroMe;
        go.GetComponent<PopupShowKqDungeonScript>().idHeroOpp = IdHeroOpp;
        go.GetComponent<PopupShowKqDungeonScript>().initPopup(winlose, perHp, perOppHp);
        go.GetComponent<PopupShowKqDungeonScript>().onClosePopupCB = onCloseClickCallback;
    }

    public void closePopup() {
        Destroy(gameObject);
    }
    /// <summary>
    /// Without a callback this does nothing and the popup stays open, while closePopup always
    /// destroys it.
    /// </summary>
    public void onClosePopup() {
        if (onClosePopupCB!=null) {
            onClosePopupCB();
            Destroy(gameObject);
        }
    }
}
