/*
 * Shows one SkillMaHoaModel skill for a hero: its icon, name and level, its description at the
 * current level and the next, and the hero's remaining starPoint. For the player's own hero
 * (isMe), the upgrade button checks the points, then sends heroUpgradeSkill and marks the request
 * pending. When a HERO_FULL_INFO event arrives while pending, the local level is raised by one and
 * fillData redraws the popup. Optional upgrade and close callbacks come from showYourSelf.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class PopupMahoaInfo : GameStateListener
{

    [SerializeField]
    Image m_ImgIcon;

    [SerializeField]
    Text m_TxtPointLeft;

    [SerializeField]
    Text m_TxtName;

    [SerializeField]
    Text m_TxtDesc1;

    [SerializeField]
    Text m_TxtUp;

    [SerializeField]
    Text m_TxtDesc2;

    [SerializeField]
    GameObject m_GoUpgrade;

    [SerializeField]
    GameObject m_GoClose;

    private OnPublicDataCallback onUpgradeCB;
    private OnPublicDataCallback onCloseCB;

    /// <summary>
    /// Has a public setter only; fillData sets it, and closing reads it to decide whether onCloseCB
    /// runs.
    /// </summary>
    public bool isMe
    {
        private get;
        set;
    }

    int idHero;

    public void onBtnClick(string type)
    {
        if (type.Equals("upgrade"))
        {
            if (mahoa == null)
                return;
            HeroModel hero = UserModel.User.getHero(idHero);
            if (hero.starPoint <= 0)
            {
                Toast.show("Tướng " + hero.name + " hiện tại không có điểm ma hóa nào!", 1.5f);
                return;
            }
            //check point skillatk or def
            int point = 0;
            // Skill ids below 101 are checked against the sum of the hero's attack skill levels,
            // others against the defense skill levels; levels 2, 3 and 1 sum to 6, and a reqPoint
            // of 8 would report 2 more points needed.
            if (mahoa.id < 101)
            {
                point = 0;
                for (int i = 0; i < hero.lstAtkSkill.Count; i++)
                {
                    point += hero.lstAtkSkill[i].level;
                }
            }
            else
            {
                point = 0;
                for (int i = 0; i < hero.lstDefSkill.Count; i++)
                {
                    point += hero.lstDefSkill[i].level;
                }
            }
            if (point >= mahoa.reqPoint)
            {
                // At max level the upgrade button is hidden instead of sending a request.
                if (mahoa.level >= mahoa.maxLevel)
                {
                    m_TxtDesc2.text = "Kỹ năng đã đạt cấp tối đa!";
                    Util.hideGo(m_GoUpgrade);
                }
                else
                {
                    if (onUpgradeCB != null)
                    {
                        // The callback gets [idHero, skill id] before the request is sent.
                        onUpgradeCB(new int[] { idHero, mahoa.id });
                    }
                    GGHttpRequest.Http.heroUpgradeSkill(idHero, mahoa.id);
                    // Marks the request pending so the next HERO_FULL_INFO applies the level-up.
                    sendUpgradeSkill = true;
                }
            }
            else
            {
                Toast.show("Yêu cầu cộng thêm " + (mahoa.reqPoint - point) + " điểm vào kĩ năng trước", 1.5f);
            }
        }
        else if (type.Equals("close"))
        {
            if (onCloseCB != null && isMe)
            {
                onCloseCB(idHero);
            }
            onCloseUI();
        }
    }

    void onCloseUI()
    {
        gameObject.GetComponent<TweenPopup>().onHide(null, null);
    }

    SkillMaHoaModel mahoa;

    bool sendUpgradeSkill = false;

    public void fillData(bool isMe, int idHero, SkillMaHoaModel mahoa)
    {
        this.isMe = isMe;
        this.idHero = idHero;
        this.mahoa = mahoa;

        // Both buttons are shown first and then hidden case by case, so a redraw after an upgrade
        // starts from the same state as a fresh open.
        Util.showGo(m_GoUpgrade);
        Util.showGo(m_GoClose);
        if (!isMe)
        {
            Util.hideGo(m_GoUpgrade);
            m_TxtPointLeft.text = string.Empty;
        }
        else
        {
            HeroModel hero = UserModel.User.getHero(idHero);
            m_TxtPointLeft.text = "Còn lại: " + UIText.StringColor(hero.starPoint + string.Empty, "yellow") + "\nđiểm ma hóa.";
            if (hero.starPoint <= 0)
            {
                Util.hideGo(m_GoUpgrade);
            }
        }
        // Cleared here so that, after a redraw, later HERO_FULL_INFO events do not raise the level
        // again.
        sendUpgradeSkill = false;

        m_ImgIcon.sprite = Util.getSpriteDevilMode(mahoa.id, true);
        m_TxtName.text = mahoa.skillName + " cấp " + mahoa.level;

        // num1 is the value at the current level and num2 the value at the next. With point 10,
        // rate 2 and level 3, num1 = 10 + 2*2 = 14 and num2 = 16, while level 0 gives num1 = 0 and
        // num2 = 10. Each replaces every @ in desc.
        float num1 = 0;
        if (mahoa.level > 0)
        {
            num1 = mahoa.point + ((mahoa.level - 1) * mahoa.rate);
        }

        float num2 = mahoa.point;
        if (mahoa.level > 0)
        {
            num2 = num1 + mahoa.rate;
        }
        m_TxtDesc1.text = Regex.Replace(mahoa.desc, "@", num1 + string.Empty);
        if (mahoa.level >= mahoa.maxLevel)
        {
            m_TxtDesc2.text = "Đã đạt cấp tối đa";
            Util.hideGo(m_GoUpgrade);
        }
        else
        {
            m_TxtDesc2.text = Regex.Replace(mahoa.desc, "@", num2 + string.Empty);

        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.HERO_FULL_INFO)
        {
            if (sendUpgradeSkill == true)
            {
                // The level is raised locally rather than read from the event data.
                mahoa.level++;
                fillData(isMe, idHero, mahoa);
                Toast.show("Nâng cấp thành công!", 1.5f);
            }
        }
    }

    public static void showYourSelf(bool isMe, int idHero, SkillMaHoaModel mahoa, OnPublicDataCallback[] onActionCallback = null)
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupMahoaInfo", Util.CanvasPopupPanel);
        PopupMahoaInfo script = go.GetComponent<PopupMahoaInfo>();
        script.fillData(isMe, idHero, mahoa);

        // Index 0 is the upgrade callback and index 1 the close callback; missing entries stay
        // null.
        if (onActionCallback != null)
        {
            if (onActionCallback.Length > 0)
                script.onUpgradeCB = onActionCallback[0];
            if (onActionCallback.Length > 1)
                script.onCloseCB = onActionCallback[1];
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
