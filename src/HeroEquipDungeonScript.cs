/*
 * Draws one hero slot on the dungeon screens: icon, class, border, level, HP bar, a dead overlay,
 * and a mark for heroes with starOver above 0. initData decides whether to fill the slot or hide
 * it. onClick hands the stored data object to onItemClickCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroEquipDungeonScript : MonoBehaviour {
    public Image Img_IconHero;
    public Image Img_BorderHero;
    public Image Img_ClassHero;
    public Image Img_Mahoa;
    public Image Img_ProgessHp;
    public Image Img_bgr;
    public Image Img_Dead;

    public Text txt_LvlHero;
    public OnPublicDataCallback onItemClickCallback;
    public object data;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void onClick() {
        if (onItemClickCallback!=null) {
            onItemClickCallback(data);
        }
    }

    public void setLvl(int lvlHero) {
        txt_LvlHero.text = string.Empty + lvlHero;
    }

    /// <summary>
    /// The fill is the plain ratio, so 30 of 100 gives 0.3. A maxHp of 0 leaves the bar as it was
    /// instead of dividing by zero.
    /// </summary>
    public void setHp(long currentHp, long maxHp) {
        if (maxHp==0) {
            return;
        }
        Img_ProgessHp.fillAmount = (float)currentHp / (float)maxHp;
    }

    public void setDead(bool isDead) {
        if (isDead) {
            Util.showGo(Img_Dead.gameObject);
        } else {
            Util.hideGo(Img_Dead.gameObject);
        }
    }
    
    public void initData(int heroId) {
        // The sprites come from the static hero data, while the starOver mark comes from the
        // player's own copy of the hero.
        if (heroId > 0) {
            int classType = GGDataBase.getInstanse().getHero(heroId).classType;
            
            Img_IconHero.sprite = Util.getSpriteHeroCard(heroId);
            Img_ClassHero.sprite = Util.getClassType(classType);
            ((Component)Img_ClassHero).gameObject.SetActive(true);
            Img_BorderHero.sprite = Util.getHeroBorder(classType);
            HeroModel hero = UserModel.getInstance().getHero(heroId);
            if (hero.starOver>0) {
                Util.showGo(Img_Mahoa.gameObject);
            } else {
                Util.hideGo(Img_Mahoa.gameObject);
            }
        } else {
            // An id of 0 or less turns off the whole slot.
            gameObject.SetActive(false);
            ((Component)Img_ClassHero).gameObject.SetActive(false);
            Util.hideGo(Img_Mahoa.gameObject);
        }

    }



    /// <summary>
    /// Creates a slot under the popup canvas without filling it.
    /// </summary>
    public static void showYourself() {
        Object p = Util.createPrefab("Prefabs/Dungeon/HeroEquipDungeon");
        GameObject go = Instantiate(p) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
