/*
 * Fills a hero detail popup from a HeroModel: name, class art, avatar, stat bars, stat texts, two
 * skill rows and five bond slots. fillData builds the bond strings through initStrDP and then sets
 * each slot's icon, border and hover. Whether a slot is active is decided by
 * checkHeroFireTogether, checkItemInList and checkKungfuInList, and the slot click handlers reuse
 * the flags they leave behind. Clicking a slot swaps the shown bond title and description and
 * moves the highlighted border. The buttons open the catalogue or upgrade scene, using the
 * ownership that fillData recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HeroInfoPopupScript : MonoBehaviour
{

    private int idHero;
    [SerializeField]
    private Text NameHero;
    [SerializeField]
    private Text NameClass;
    [SerializeField]
    private Image classHero;
    [SerializeField]
    private Image border;
    [SerializeField]
    private Image Avatar;
    [SerializeField]
    private Image BorderAva;
    [SerializeField]
    private Text m_TxtDamage;
    [SerializeField]
    private Text m_TxtDefense;
    [SerializeField]
    private Text m_TxtHp;
    [SerializeField]
    private Text m_TxtRage;
    [SerializeField]
    private Text m_TxtBaoKich;
    [SerializeField]
    private Text m_TxtNetranh;
    [SerializeField]
    private Text m_TxtChinhXac;
    [SerializeField]
    private Text m_TxtPhongBao;
    [SerializeField]
    private Transform m_TfContentScrollSkill;

    [SerializeField]
    private GameObject obj_Tienhoa;

    [SerializeField]
    private Image Fate1;
    [SerializeField]
    private Image Fate2;
    [SerializeField]
    private Image Fate3;
    [SerializeField]
    private Image Fate4;
    [SerializeField]
    private Image Fate5;
    [SerializeField]
    private Text NameFate;
    [SerializeField]
    private Text DesFate;
    [SerializeField]
    private Image progessAtk;
    [SerializeField]
    private Image progessDef;
    [SerializeField]
    private Image progessHp;
    [SerializeField]
    private Image progessMana;

    [SerializeField]
    private Image dp_1;
    [SerializeField]
    private Image dp_2;
    [SerializeField]
    private Image dp_3;
    [SerializeField]
    private Image dp_4;
    [SerializeField]
    private Image dp_5;

    [SerializeField]
    private Image hv_1;
    [SerializeField]
    private Image hv_2;
    [SerializeField]
    private Image hv_3;
    [SerializeField]
    private Image hv_4;
    [SerializeField]
    private Image hv_5;
    [SerializeField]
    private Text upgrade;
    /// <summary>
    /// Set by fillData only when the user's own copy of this hero has a positive id; upgradeHero
    /// refuses to proceed without it.
    /// </summary>
    public bool isCheckHero;
    /// <summary>
    /// Id of the owned hero. It is written together with isCheckHero and passed to
    /// UserModel.currentHeroId by upgradeHero.
    /// </summary>
    private int heroID;
    /// <summary>
    /// Bond activity flags that are set in fillData and read again by the slot click handlers.
    /// </summary>
    public bool isHFT1;
    public bool isHFT4;
    /// <summary>
    /// Once these become true they stay true, because checkItemInList and checkKungfuInList only
    /// ever set them and never clear them.
    /// </summary>
    public bool isItemInList;
    public bool isKungfuInList;
    /// <summary>
    /// Title and description pairs for the five bond slots, filled by initStrDP. Slots 2 to 4 stay
    /// empty when the hero has no item, kungfu or second fate, and their click handlers test for
    /// that emptiness.
    /// </summary>
    string dp1_desc_noitai = string.Empty;
    string dp1_title_noitai = string.Empty;
    string dp2_desc_noitai = string.Empty;
    string dp2_title_noitai = string.Empty;
    string dp3_desc_noitai = string.Empty;
    string dp3_title_noitai = string.Empty;
    string dp4_desc_noitai = string.Empty;
    string dp4_title_noitai = string.Empty;
    string dp5_desc_noitai = string.Empty;
    string dp5_title_noitai = string.Empty;
    public void fillData(HeroModel data, int userLevel = -1)
    {
        // Whatever the caller passes, userLevel is replaced by the logged-in user's level before
        // any stat text is built.
        userLevel = UserModel.User.baseInfo.level;
        NameHero.text = data.name;
        int classType = data.classType;
        classHero.sprite = Util.getClassType(classType);
        BorderAva.sprite = Util.getSpriteBgrClassType(classType);
        if (data.idSkin > 0) {
			Avatar.sprite = Util.getSpriteHeroSkin (data.idSkin);
		} else {
			Avatar.sprite = Util.getSpriteHeroCard (data.resKey);
		}
        NameClass.text = Util.getTextClassHero(classType);
        // Each bar is the stat divided by a fixed ceiling; for example, sAtk 27 gives 27 / 54 =
        // 0.5. Image clamps fillAmount to 0..1, so a stat above its ceiling shows a full bar.
        progessAtk.fillAmount = (float)data.sAtk / 54f;
        progessDef.fillAmount = (float)data.sDef / 18f;
        progessHp.fillAmount = (float)data.sHp / 180f;
        progessMana.fillAmount = (float)data.anger / 100f;
        // Looks up the user's own copy by id, and a positive id is taken as ownership.
        HeroModel hero = UserModel.getInstance().getHero(data.id);
        if (hero.id > 0)
        {
            heroID = data.id;
            isCheckHero = true;
        }
        // Must run before the slot setup below, which copies the dp1 strings into the text fields.
        initStrDP(data);


        // Slot 1 is always shown and starts as the selected slot with the on border. Its hover is
        // hidden when the hero and its fate partner are both in battle, or when the fate passes
        // checkFateBatQuai.
        isHFT1 = checkHeroFireTogether(data.id, data.fate);
        DesFate.text = dp1_desc_noitai;
        NameFate.text = dp1_title_noitai;
        showHover(hv_1, isHFT1);
        showBorder(dp_1, true);
        setTextColor(isHFT1);
        Fate1.sprite = Util.getSpriteHeroHead(data.fate);
        // Slots 2 to 4 are set only when the matching id is positive; otherwise their icon, hover
        // and border keep the prefab's state.
        if (data.item > 0)
        {
            Debug.Log("ITEM: " + data.name + " | " + data.item);
            Fate2.sprite = Util.getSpriteItem(data.item);
            showHover(hv_2, checkItemInList(data));
            showBorder(dp_2, false);
        }
        if (data.kungfu > 0)
        {
            Fate3.sprite = Util.getSpriteKungfu(data.kungfu);
            showHover(hv_3, checkKungfuInList(data));
            showBorder(dp_3, false);
        }
        if (data.newfate > 0)
        {
            // isHFT4 is assigned only here, so without a second fate it stays false and slot 5
            // cannot unlock.
            isHFT4 = checkHeroFireTogether(data.id, data.newfate);
            Fate4.sprite = Util.getSpriteHeroHead(data.newfate);
            showHover(hv_4, isHFT4);
            showBorder(dp_4, false);
        }
        // Slot 5 uses the same icon in both branches. Only its hover differs: it is removed when
        // the user is level 100 or higher and all four earlier bonds are active.
        if(UserModel.User.baseInfo.level >= 100 && isHFT4 && checkKungfuInList(data) && checkItemInList(data) && isHFT1)
        {
            Fate5.sprite = Util.createSprite("Images/Common/Icon/duyen_phan_100");
            showHover(hv_5, true);
            showBorder(dp_5, false);
        }else{
            Fate5.sprite = Util.createSprite("Images/Common/Icon/duyen_phan_100");
            showHover(hv_5, false);
            showBorder(dp_5, false);
        }
        // At 5 stars or more the evolve object is hidden and the button text changes.
        if(data.star >= 5)
        {
            upgrade.text = "Ma hóa";
            Util.hideGo(obj_Tienhoa);
        }else{
            upgrade.text = "Tiến hóa";
        }
        int num = userLevel;
        // For heroes in battle, each stat shows its base value followed by the excess in green;
        // for example, atk 120 with base 100 gives 100+20. When the excess is zero or negative,
        // only the base is shown.
        if (data.isBattle)
        {
            int baseAtk = data.getBaseAtk(num);
            int num2 = data.atk - baseAtk;
            if (num2 > 0)
            {
                m_TxtDamage.text = baseAtk + "+" + UIText.StringColor(num2 + (string.Empty), "green");
            }
            else
            {
                m_TxtDamage.text = baseAtk + (string.Empty);
            }
            int baseDef = data.getBaseDef(num);
            int num3 = data.def - baseDef;
            if (num3 > 0)
            {
                m_TxtDefense.text = baseDef + "+" + UIText.StringColor(num3 + (string.Empty), "green");
            }
            else
            {
                m_TxtDefense.text = baseDef + (string.Empty);
            }
            int baseHp = data.getBaseHp(num);
            int num4 = data.hp - baseHp;
            if (num4 > 0)
            {
                m_TxtHp.text = baseHp + "+" + UIText.StringColor(num4 + (string.Empty), "green");
            }
            else
            {
                m_TxtHp.text = baseHp + (string.Empty);
            }
        }
        else
        {
            // Heroes not in battle take these texts straight from the model's formatted point
            // strings.
            m_TxtDamage.text = data.getStrAtkPoint(num);
            m_TxtDefense.text = data.getStrDefPoint(num);
            m_TxtHp.text = data.getStrHpPoint(num);
        }
        m_TxtRage.text = data.getStrAngerPoint(num);
        m_TxtBaoKich.text = data.getStrBaoPoint(num);
        m_TxtNetranh.text = data.getStrNeTranhPoint(num);
        m_TxtChinhXac.text = data.getStrChinhXacPoint(num);
        m_TxtPhongBao.text = data.getStrPhongBaoPoint(num);
        List<HeroSkill> list = new List<HeroSkill>
        {
            data.normalAtk,
            data.activeSkill
        };
        // Each call adds two cells, normal attack and then active skill, under the scroll content;
        // existing children are not removed.
        foreach (HeroSkill current in list)
        {
            GameObject gameObject = Util.createPrefabWithParent("Prefabs/EquipScene/CellHeroSkill", m_TfContentScrollSkill);
            CellHeroSkillScript component = gameObject.GetComponent<CellHeroSkillScript>();
            Sprite spriteSkill = Util.createSpriteSkill(current.skillImage);
            string skillName = current.name;
            string skillDesc = current.desc;
            component.SetSkillInfo(spriteSkill, skillName, skillDesc);
        }
    }

    /// <summary>
    /// Scans the hero's kungfu list for an entry whose resKey equals the equipped kungfu id. It
    /// returns the isKungfuInList flag, so once that flag is true it is returned even when nothing
    /// matches now.
    /// </summary>
    public bool checkKungfuInList(HeroModel mHero)
    {
        foreach (KungFuModel kungfu in mHero.listKungfu)
        {
            if (kungfu.resKey == mHero.kungfu)
            {
                isKungfuInList = true;
                break;
            }
        }
        return isKungfuInList;
    }

    /// <summary>
    /// Runs the same scan as checkKungfuInList, but against listItems and the equipped item id, and
    /// returns the isItemInList flag.
    /// </summary>
    public bool checkItemInList(HeroModel mHero)
    {
        foreach (ItemModel item in mHero.listItems)
        {
            if (item.resKey == mHero.item)
            {
                isItemInList = true;
                break;
            }
        }
        return isItemInList;
    }

    public void onCancel()
    {
        this.destroyPopup();
    }


    public void onSearch()
    {
        // From BasicHeroScene only a toast is shown and the popup stays open. Elsewhere the
        // catalogue scene is loaded unless it is already active, its back target is set, and the
        // popup is destroyed.
        if(Game.Instance.netControl.isSameScene("BasicHeroScene")){
            Toast.show("Bạn chưa sở hữu tướng này", 1.5f);
            return;
        }
        if(!Game.Instance.netControl.isSameScene("CatalougeScene"))
		{
			Game.Instance.netControl.loadScene("CatalougeScene",true);
		}
        CatalougeSceneScript.back_Scene = "HeroTab";
        Destroy(gameObject);
    }

    public void destroyPopup()
    {
        Destroy(this.gameObject);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void setTextColor(bool check)
    {

    }

    public void showHover(Image hover, bool check)
    {
        // The hover overlay is visible while the bond is inactive and hidden once it is active.
        bool active = !check;
        hover.gameObject.SetActive(active);
    }

    public void showBorder(Image border, bool isActive)
    {
        // Activates the border object first and then picks the on or off sprite, so every border
        // passed here becomes visible.
        border.gameObject.SetActive(true);
        if (isActive)
        {
            border.sprite = Util.createSprite("Images/Common/Border/dp_border_on");
        }
        else
        {
            border.sprite = Util.createSprite("Images/Common/Border/dp_border_off");
        }
    }
    public void duyenPhanClick(){
        
    }
    /// <summary>
    /// The slot 1 and slot 5 handlers always switch; the handlers for slots 2 to 4 switch only when
    /// initStrDP filled both of their strings.
    /// </summary>
    public void duyenPhan1Click()
    {
        DesFate.text = dp1_desc_noitai;
        NameFate.text = dp1_title_noitai;
        setTextColor(isHFT1);
        showBorder(dp_1, true);
        showBorder(dp_2, false);
        showBorder(dp_3, false);
        showBorder(dp_4, false);
        showBorder(dp_5, false);
    }

    public void duyenPhan2Click()
    {
        // Both strings are empty when the hero has no item, so the click is ignored.
        if (!dp2_desc_noitai.Equals(string.Empty) && !dp2_title_noitai.Equals(string.Empty))
        {
            DesFate.text = dp2_desc_noitai;
            NameFate.text = dp2_title_noitai;
            setTextColor(isItemInList);
            showBorder(dp_1, false);
            showBorder(dp_2, true);
            showBorder(dp_3, false);
            showBorder(dp_4, false);
            showBorder(dp_5, false);
        }
    }

    public void duyenPhan3Click()
    {
        if (!dp3_desc_noitai.Equals(string.Empty) && !dp3_title_noitai.Equals(string.Empty))
        {
            DesFate.text = dp3_desc_noitai;
            NameFate.text = dp3_title_noitai;
            setTextColor(isKungfuInList);
            showBorder(dp_1, false);
            showBorder(dp_2, false);
            showBorder(dp_3, true);
            showBorder(dp_4, false);
            showBorder(dp_5, false);
        }
    }

    public void duyenphan4Click()
    {
        if (!dp4_desc_noitai.Equals(string.Empty) && !dp4_title_noitai.Equals(string.Empty))
        {
            DesFate.text = dp4_desc_noitai;
            NameFate.text = dp4_title_noitai;
            setTextColor(isHFT4);
            showBorder(dp_1, false);
            showBorder(dp_2, false);
            showBorder(dp_3, false);
            showBorder(dp_4, true);
            showBorder(dp_5, false);
        }
    }

    public void duyenphan5Click()
    {
        DesFate.text = dp5_desc_noitai;
        NameFate.text = dp5_title_noitai;
        showBorder(dp_1, false);
        showBorder(dp_2, false);
        showBorder(dp_3, false);
        showBorder(dp_5, true);
        showBorder(dp_4, false);
    }

    public void upgradeHero()
    {
        // From BasicHeroScene a toast is shown. If UpgradeHeroScene is already active, nothing
        // happens. Otherwise only an owned hero (isCheckHero) opens the upgrade scene, after the
        // current scene name is saved as the return target and heroID as currentHeroId.
        if(Game.Instance.netControl.isSameScene("BasicHeroScene")){
            Toast.show("Bạn không sở hữu tướng này", 1.5f);
            return;
        }
        if (!Game.Instance.netControl.isSameScene("UpgradeHeroScene"))
        {
            if (isCheckHero)
            {
                UpgradeHeroScene.back_Scene = Application.loadedLevelName;
                UserModel.getInstance().currentHeroId = heroID;
				if(!Game.Instance.netControl.isSameScene("UpgradeHeroScene"))
				{
					Game.Instance.netControl.loadScene("UpgradeHeroScene",true);
				}
                Destroy(this.gameObject);
            }
            else
            {
                Toast.show("Bạn không sở hữu tướng này!!!!", 1.5f);
            }
        }
    }


    /// <summary>
    /// Adds one to num if the hero appears in the battle list from getHeroBattle(false) and one if
    /// its fate partner does; a count of 2 means active. For example, with battle ids {3, 7},
    /// heroId 3 and fate 7 give 2 and true, while fate 9 gives 1 and falls through to
    /// Util.checkFateBatQuai(fate). If heroId equals fate, one entry satisfies both loops.
    /// </summary>
    public bool checkHeroFireTogether(int heroId, int fate)
    {
        int num = 0;
        List<HeroModel> heroBattle = UserModel.User.getHeroBattle(false);
        foreach (HeroModel current in heroBattle)
        {
            if (current.id == heroId)
            {
                num++;
                break;
            }
        }
        foreach (HeroModel current2 in heroBattle)
        {
            if (current2.id == fate)
            {
                num++;
                break;
            }
        }
        if (num > 1)
        {
            return true;
        }
        if (Util.checkFateBatQuai(fate))
        {
            return true;
        }
        return false;
    }

    public string getTypeItem(int item)
    {
        // Maps the item's pointType 0, 1 or 2 to a stat label; any other value gives an empty
        // label.
        int pointType = GGDataBase.getInstanse().getItem(item).pointType;
        string tyText = string.Empty;
        switch (pointType)
        {
            case 0:
                tyText = "công";
                break;
            case 1:
                tyText = "thủ";
                break;
            case 2:
                tyText = "máu";
                break;
            default:
                break;
        }
        return tyText;
    }

    public string getTypeKungFu(int kungfu)
    {
        // Works like getTypeItem, with an extra label for point_type 6.
        int point_type = GGDataBase.getInstanse().getKungFu(kungfu).point_type;
        string tyText = string.Empty;
        switch (point_type)
        {
            case 0:
                tyText = "công";
                break;
            case 1:
                tyText = "thủ";
                break;
            case 2:
                tyText = "máu";
                break;
			case 6:
				tyText = "né tránh";
			break;
            default:
                break;
        }
        return tyText;
    }

    public void initStrDP(HeroModel mHero)
    {
        // Slot 1 always gets strings, taken from pskilldesc and the fate hero's name.
        dp1_desc_noitai = mHero.pskilldesc;
        dp1_title_noitai = "Ra trận cùng " + GGDataBase.getInstanse().getHero(mHero.fate).name;
        if (mHero.item > 0)
        {
            // With itemBonus 10 this gives the literal prefix, then 10, a percent sign and the
            // item's stat label.
            dp2_desc_noitai = " Được " + mHero.itemBonus + "% " + getTypeItem(mHero.item);
            dp2_title_noitai = "Trang bị " + GGDataBase.getInstanse().getItem(mHero.item).name;
        }
        if (mHero.kungfu > 0)
        {
            dp3_desc_noitai = " Được " + mHero.kungfuBonus + "% " + getTypeKungFu(mHero.kungfu);
            dp3_title_noitai = "Tu luyện " + GGDataBase.getInstanse().getKungFu(mHero.kungfu).name;
        }
        if (mHero.newfate > 0)
        {
            dp4_desc_noitai = mHero.newfatedesc;
            dp4_title_noitai = "Ra trận cùng " + GGDataBase.getInstanse().getHero(mHero.newfate).name;
        }
		// Slot 5 text is fixed and does not depend on the hero.
		dp5_desc_noitai = "Tăng 15% công, thủ, máu";
        dp5_title_noitai = "Yêu cầu cấp 100 và kích hoạt toàn bộ liên kết trước!";
    }

    /// <summary>
    /// Creates the popup under the popup canvas and fills it; userLevel is forwarded, but fillData
    /// replaces it with the user's level.
    /// </summary>
    public static void showYourSelf(HeroModel hero, int userLevel = -1)
    {
        GameObject gameObject = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
        HeroInfoPopupScript component = gameObject.GetComponent<HeroInfoPopupScript>();
        component.fillData(hero, userLevel);
    }
}
