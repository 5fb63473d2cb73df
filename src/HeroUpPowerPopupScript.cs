/*
 * Drives a popup that shows one hero's boiduong status and sends boiduong requests to the server.
 * showYourSelf creates the prefab and calls fillData, which asks for the status. The reply arrives
 * in ProcessKEvent, which fills the labels and then requests the fee for the currently selected
 * numberBd. The toggles set typeBoiduong, numberBd and togAutoIndex, and boiduong sends those
 * values with the hero id. Each server reply is matched by its event id, and an accept reply
 * starts the cycle again by calling fillData.
 */
using pbdson;
using UnityEngine;
using UnityEngine.UI;

public class HeroUpPowerPopupScript : GameStateListener {
    int idHero;

    [SerializeField]
    Text NameHero;
    [SerializeField]
    Text NameClass;



    [SerializeField]
    Image classHero;
    [SerializeField]
    Image border;
    [SerializeField]
    Image Avatar;
    [SerializeField]
    Image BorderAva;

    [SerializeField]
    Text m_TxtDamage;
    [SerializeField]
    Text m_TxtDefense;
    [SerializeField]
    Text m_TxtHp;


    [SerializeField]
    Text m_TxtTiemluc;
    [SerializeField]
    Text m_TxtNumBoiduongdan;
    [SerializeField]
    Text m_DesBoiduongdan;
    [SerializeField]
    Text m_LvlBoiduong;

    /// <summary>
    /// Selected kind: 0 for the Default choices and 1 for the Luxury ones. It is sent with every
    /// boiduong request and passed to the result popup.
    /// </summary>
    public int typeBoiduong;
    /// <summary>
    /// Count per request, 1 or 10 depending on the toggle. Every fee request also uses this value.
    /// </summary>
    public int numberBd = 1;
    /// <summary>
    /// Bonus parts of attack, defense and HP, taken from the latest status or quick reply. The base
    /// that is displayed is the total minus this bonus.
    /// </summary>
    public int atkPlus;
    public int defPlus;
    public int hpPlus;


    /// <summary>
    /// New attack, defense and HP values from the change reply, handed to the result popup
    /// alongside the totals.
    /// </summary>
    public int atkNew;
    public int defNew;
    public int hpNew;

    /// <summary>
    /// Totals from the latest status or quick reply. A change reply leaves them as they are, so the
    /// result popup receives these earlier totals.
    /// </summary>
    public int atkTotal;
    public int defTotal;
    public int hpTotal;

    public Toggle tog1;
    public Toggle tog2;
    public Toggle tog3;
    public Toggle tog4;
    public Toggle togAuto;

    /// <summary>
    /// 0 sends the normal change request and 1 sends the quick one. changeTogAuto and fillData keep
    /// this in step with togAuto.
    /// </summary>
    public int togAutoIndex;

    public HeroModel heroNow;

    /// <summary>
    /// Item-use entry whose count is overwritten when a change reply arrives.
    /// </summary>
    ItemUseModel itmBoiduongDan;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void helpClick() {
        PopupHelp.showYourself("BỒI DƯỠNG TƯỚNG",
            "+ Có thể bồi dưỡng công thủ máu cho tướng\n" +
            "+ Dùng Bồi dưỡng đan để bồi dưỡng cho tướng\n" +
            "+ Mỗi khi bồi dưỡng sẽ ngẫu nhiên tăng điểm bồi dưỡng vào 1 chỉ số và giảm 1 điểm chỉ số khác.\n" + 
            "+ Bồi dưỡng nâng cao sẽ không có điểm nào bị trừ.\n" +
            "+ Tướng ma hóa càng cao thì được bồi dưỡng càng nhiều.\n" +
            "+ Khi bồi dưỡng có thể nhận chỉ sổ hoặc không nhận chỉ số\n" +
            "+ Khi nhận chỉ số bồi dưỡng sẽ mất 1 điểm tiềm lực của tướng.");
    }
    public void boiduong() {
        // togAutoIndex picks which of the two server calls receives the same hero id, kind and
        // count.
        if (togAutoIndex == 0)
        {
            GGHttpRequest.getInstance().changeBoiduong(heroNow.id, typeBoiduong, numberBd);
        }
        else {
            GGHttpRequest.getInstance().boiduongQuick(heroNow.id, typeBoiduong, numberBd);
        }
    }
    
    public void changeTogAuto() {

        if (togAuto.isOn)
        {
            togAutoIndex = 1;
        }
        else {
            togAutoIndex = 0;
        }
    }

    public void closePopup() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Every toggle is checked, not only the first one that is on. Each toggle that is on sends its
    /// own fee request, and the last one decides the fields. With tog1 and tog3 both on, two fee
    /// requests go out (count 1, then 10), and the fields end as kind 0, count 10.
    /// </summary>
    public void changeTog() {
        if (tog1.isOn)
        {
            typeBoiduong = 0;
            numberBd = 1;
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);
        }
        if (tog2.isOn)
        {
            typeBoiduong = 1;
            numberBd = 1;
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);
        }
        if (tog3.isOn)
        {
            typeBoiduong = 0;
            numberBd = 10;
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);
        }
        if (tog4.isOn)
        {
            typeBoiduong = 1;
            numberBd = 10;
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);
        }
        Debug.Log("TOG: " + typeBoiduong + "|" + numberBd);
    }
    //chọn bồi dưỡng loại thường 1 lần
    public void choose_One_Default() {
        // Unlike changeTog, these setters request no fee. The fee label keeps its old text until
        // the next status or quick reply asks again.
        typeBoiduong = 0;
        numberBd = 1;
    }
    //chọn bồi dưỡng loại thường 10 lần
    public void choose_Ten_Default() {
        typeBoiduong = 0;
        numberBd = 10;
    }
    //chọn bồi dưỡng loại cao cấp 1 lần
    public void choose_One_Luxury() {
        typeBoiduong = 1;
        numberBd = 1;
    }
    //chọn bồi dưỡng loại cao cấp 10 lần
    public void choose_Ten_Luxury() {
        typeBoiduong = 1;
        numberBd = 10;
    }

    public static void showYourSelf(HeroModel hero)
    {

        // The popup is placed under the shared popup canvas. Its labels keep the prefab's values
        // until the status event arrives.
        GameObject a = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroUpPowerPopup", Util.CanvasPopupPanel);
        HeroUpPowerPopupScript script = a.GetComponent<HeroUpPowerPopupScript>();
        script.fillData(hero);
    }

    public void fillData(HeroModel data)
    {
        
        heroNow = data;
        // Pushes the stored mode onto the toggle. togAutoIndex starts at 0, so a fresh popup opens
        // with togAuto off.
        if (togAutoIndex == 0)
        {
            togAuto.isOn = false;
        }
        else {
            togAuto.isOn = true;
        }
        // The labels are filled only when the BOIDUONG_STATUS event reaches ProcessKEvent.
        GGHttpRequest.getInstance().getStatusBoiduong(data.id);
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Status layout of aLong: 0 level, 1 tiemluc, 2-4 attack/defense/HP bonus, 5 Boiduongdan
        // count, 6-8 attack/defense/HP totals. The array needs at least nine entries.
        if (eventId == XConstant.BOIDUONG_STATUS) {
            CommonVector res = GGHttpRequest.parse<CommonVector>(data);
            int lvlBd =(int) res.aLong[0];
            int tiemluc = (int)res.aLong[1];
            atkPlus = (int)res.aLong[2];
            defPlus = (int)res.aLong[3];
            hpPlus = (int)res.aLong[4];
            int numBoiduongdan = (int)res.aLong[5];
            atkTotal = (int)res.aLong[6];
            defTotal = (int)res.aLong[7];
            hpTotal = (int)res.aLong[8];
            m_LvlBoiduong.text = "Lvl bồi dưỡng: " + lvlBd;
            // The fee is requested here with the currently selected count, after heroNow has been
            // set by fillData.
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);


            NameHero.text = heroNow.name;
            int classTy = heroNow.classType;
            NameClass.text = Util.getTextClassHero(classTy);
            classHero.sprite = Util.getClassType(classTy);
            BorderAva.sprite = Util.getSpriteBgrClassType(classTy);

            // An idSkin above zero picks the skin sprite; zero or less falls back to the card
            // sprite from resKey.
            if (heroNow.idSkin > 0)
            {
                         
                Avatar.sprite = Util.getSpriteHeroSkin(heroNow.idSkin);
            }
            else
            {
                Avatar.sprite = Util.getSpriteHeroCard(heroNow.resKey);

            }

            int numint = UserModel.User.baseInfo.level;
            int totalvang = numint;

            m_TxtTiemluc.text = string.Empty + tiemluc;
            m_TxtNumBoiduongdan.text = string.Empty + numBoiduongdan;

            // Each stat is shown as base plus a green bonus. Example: atkTotal 500 and atkPlus 30
            // display 470+30. A bonus of zero or below shows only the base; with a zero bonus, the
            // base equals the total.
            int totalAtkHeroo = atkTotal - atkPlus;
            int finalAtk = totalAtkHeroo;
            if (atkPlus > 0)
            {
                m_TxtDamage.text = finalAtk + "+" + UIText.StringColor(atkPlus + string.Empty, "green");
            }
            else
            {
                m_TxtDamage.text = finalAtk + string.Empty;
            }


            int defaultDef = defTotal - defPlus;
            int finalDef = defaultDef;
            if (defPlus > 0)
            {
                m_TxtDefense.text = finalDef + "+" + UIText.StringColor(defPlus + string.Empty, "green");
            }
            else
            {
                m_TxtDefense.text = finalDef + string.Empty;
            }



            int defaultHp = hpTotal - hpPlus;
            int finalHp = defaultHp;

            if (hpPlus > 0)
            {
                m_TxtHp.text = finalHp + "+" + UIText.StringColor(hpPlus + string.Empty, "green");
            }
            else
            {
                m_TxtHp.text = finalHp + string.Empty;
            }

            heroNow.getFullInfo();
        }
        else if (eventId == XConstant.BOIDUONG_ACCEPT)
        {
            // This branch reads nothing from the payload. It refreshes by running fillData again,
            // which requests a new status.
            fillData(heroNow);
        }
        else if (eventId == XConstant.BOIDUONG_CHANGE)
        {
            // Change reply: slots 2-4 hold the new attack/defense/HP values and slot 5 holds the
            // remaining Boiduongdan count.
            CommonVector res = GGHttpRequest.parse<CommonVector>(data);
            int numBoiduongdan = (int)res.aLong[5];
            atkNew = (int)res.aLong[2];
            defNew = (int)res.aLong[3];
            hpNew = (int)res.aLong[4];

            int tiemluc = (int)res.aLong[1];

            m_TxtNumBoiduongdan.text = string.Empty + numBoiduongdan;
            // Writes the remaining count into the locally held item-use entry with id 108, then
            // clears the getAllItemUse flag.
            itmBoiduongDan = UserModel.getInstance().getItemUse(108);
            itmBoiduongDan.count = numBoiduongdan;
            UserModel.getInstance().getAllItemUse = false;

            Debug.Log("ATK: " + atkPlus + " | " + atkNew);
            Debug.Log("DEF: " + defPlus + " | " + defNew);
            Debug.Log("HP: " + hpPlus + " | " + hpNew);
            // The result popup gets the new values next to the totals from the last status or
            // quick reply.
            HeroUpPowerDoneScript.showYourSelf(heroNow, typeBoiduong, numberBd, atkNew, defNew, hpNew,atkTotal,defTotal,hpTotal);
        }
        else if (eventId == XConstant.BOIDUONG_FEE)
        {
            CommonVector res = GGHttpRequest.parse<CommonVector>(data);
            // Fee reply: slot 0 is the number of Boiduongdan that the selected count requires.
            int numBoiduongdan = (int)res.aLong[0];
            
            m_DesBoiduongdan.text = "Yêu cầu " + numBoiduongdan + " bồi dưỡng đan!";
        }
        else if (eventId == XConstant.BOIDUONG_QUICK) {
            // The quick reply uses a different order from the status reply: 0 level, 1 tiemluc,
            // 2-4 bonuses, 5-7 totals, 8 Boiduongdan count. The display code below is the same as
            // in the status branch.
            CommonVector res = GGHttpRequest.parse<CommonVector>(data);
            int lvlBd = (int)res.aLong[0];
            int tiemluc = (int)res.aLong[1];
            atkPlus = (int)res.aLong[2];
            defPlus = (int)res.aLong[3];
            hpPlus = (int)res.aLong[4];
            atkTotal = (int)res.aLong[5];
            defTotal = (int)res.aLong[6];
            hpTotal = (int)res.aLong[7];
            int numBoiduongdan = (int)res.aLong[8];
            m_LvlBoiduong.text = "Lvl bồi dưỡng: " + lvlBd;
            GGHttpRequest.getInstance().getBoiduongFee(heroNow.id, numberBd);


            NameHero.text = heroNow.name;
            int classTy = heroNow.classType;
            NameClass.text = Util.getTextClassHero(classTy);
            classHero.sprite = Util.getClassType(classTy);
            BorderAva.sprite = Util.getSpriteBgrClassType(classTy);

            if (heroNow.idSkin > 0)
            {

                Avatar.sprite = Util.getSpriteHeroSkin(heroNow.idSkin);
            }
            else
            {
                Avatar.sprite = Util.getSpriteHeroCard(heroNow.resKey);

            }

            int numint = UserModel.User.baseInfo.level;
            int totalvang = numint;

            m_TxtTiemluc.text = string.Empty + tiemluc;
            m_TxtNumBoiduongdan.text = string.Empty + numBoiduongdan;

            int totalAtkHeroo = atkTotal - atkPlus;
            int finalAtk = totalAtkHeroo;
            if (atkPlus > 0)
            {
                m_TxtDamage.text = finalAtk + "+" + UIText.StringColor(atkPlus + string.Empty, "green");
            }
            else
            {
                m_TxtDamage.text = finalAtk + string.Empty;
            }




            int defaultDef = defTotal - defPlus;
            int finalDef = defaultDef;
            if (defPlus > 0)
            {
                m_TxtDefense.text = finalDef + "+" + UIText.StringColor(defPlus + string.Empty, "green");
            }
            else
            {
                m_TxtDefense.text = finalDef + string.Empty;
            }



            int defaultHp = hpTotal - hpPlus;
            int finalHp = defaultHp;

            if (hpPlus > 0)
            {
                m_TxtHp.text = finalHp + "+" + UIText.StringColor(hpPlus + string.Empty, "green");
            }
            else
            {
                m_TxtHp.text = finalHp + string.Empty;
            }

            heroNow.getFullInfo();


        }
    }
}
