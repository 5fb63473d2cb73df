/*
 * Popup for rank levels, filled from server replies. initData requests the player's status. The
 * CIVIL_MILITARY_STATUS reply stores the current level, honor and claim status, then asks for the
 * view of that level. The CIVIL_MILITARY_STATUS_VIEW reply fills the texts and reward items for
 * the level it names. nextButton and previewButton request neighbouring levels, and receiveBongloc
 * asks for the reward. The CIVIL_MILITARY_RECEIVE reply shows the reward popup and restarts the
 * whole request chain.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupArchiveScript : GameStateListener
{
    private int currentLevel;
    /// <summary>
    /// Changes only when a VIEW reply arrives, so repeated next/previous clicks before a reply all
    /// compute from the same shown level.
    /// </summary>
    private int levelShow;
    private int levelSendSv;
    private int curHonor;

    public Text txt_Chucquan;
    public Text txt_ChisoCong;
    public Text txt_ChisoThu;
    public Text txt_ChisoMau;
    public Text txt_DiemChienTich;
    [SerializeField]
    private Transform m_TfBonus;
    public Button btn_Nhan;

    private int status = 0;    // 0: chua dat
                               // 1: Co the dat
                               // 2: Da dat

    // Use this for initialization
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void nextButton()
    {
        levelSendSv = levelShow + 1;
        GGHttpRequest.getInstance().getStatusChientichView(levelSendSv);
    }

    public void previewButton()
    {
        levelSendSv = levelShow - 1;
        // Previous stops at level 1; nothing is sent for 0 or below.
        if (levelSendSv > 0)
        {
            GGHttpRequest.getInstance().getStatusChientichView(levelSendSv);
        }
    }

    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
    {
        // All existing reward items are hidden first. Inactive ones are then reused in child
        // order, and a new prefab is made only when none is free. Example: 3 existing items and 5
        // rewards reuse 3 and create 2. Extra items stay hidden.
        foreach (Transform tf in m_TfBonus)
        {
            Util.hideGo(tf.gameObject);
        }

        for (int i = 0; i < m_LstRewardModel.Count; i++)
        {
            GameObject goItemReward = null;
            foreach (Transform tf in m_TfBonus)
            {
                if (tf.gameObject.activeSelf == false)
                {
                    goItemReward = tf.gameObject;
                    break;
                }
            }

            if (goItemReward == null)
            {
                goItemReward = Util.createPrefabWithParent("Prefabs/Common/ItemReward", m_TfBonus);
            }

            Util.showGo(goItemReward);
            ItemRewardController _ItemReward = goItemReward.GetComponent<ItemRewardController>();

            _ItemReward.InitData(m_LstRewardModel[i], false);
        }
    }


    /// <summary>
    /// khoi tao data
    /// </summary>
    public void initData()
    {        
        GGHttpRequest.getInstance().getStatusChientich();
    }

    public void receiveBongloc()
    {
        // Only status 0 blocks the request; 1 and 2 both send it.
        if (status == 0)
        {
            return;
        }
        GGHttpRequest.getInstance().receiveBongloc();
    }

    public static void showYourself()
    {
        GameObject gPopup = Util.createPrefabWithParent("Prefabs/KingdomWar/PopupArchiveKingofWar", Util.CanvasPopupPanel);
        PopupArchiveScript instance = gPopup.GetComponent<PopupArchiveScript>();
        // Sends the first request; the rest of the chain runs through ProcessKEvent.
        instance.initData();
    }

    public void closeClick()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Fil du lieu len giao dien
    /// </summary>
    public void fillData(string chucQuan, int perBuff, int quality, int curHonor, int requestHonor)
    {
        // Levels above the player's own are shown in grey, the current level and lower in green.
        // Example: currentLevel 3 with levelShow 5 is grey.
        if (currentLevel < levelShow)
        {
            txt_Chucquan.text = UIText.StringColor(chucQuan, "#CCCCCC");
            txt_ChisoMau.text = UIText.StringColor("Tăng " + perBuff + "%", "#CCCCCC");
            txt_ChisoCong.text = UIText.StringColor("Tăng " + perBuff + "%", "#CCCCCC");
            txt_ChisoThu.text = UIText.StringColor("Tăng " + perBuff + "%", "#CCCCCC");
        }
        else
        {
            txt_Chucquan.text = UIText.StringColor(chucQuan, "#00FF00");
            txt_ChisoMau.text = UIText.StringColor("Tăng " + perBuff + "%", "#00FF00");
            txt_ChisoCong.text = UIText.StringColor("Tăng " + perBuff + "%", "#00FF00");
            txt_ChisoThu.text = UIText.StringColor("Tăng " + perBuff + "%", "#00FF00");
        }
        // cua nguoi choi
        txt_DiemChienTich.text = curHonor + "/" + requestHonor;
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.CIVIL_MILITARY_STATUS)
        {
            pbdson.ListCommonVector cRes = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
            Debug.Log(cRes.aVector.Count);
            // Only the first vector is used. Its longs are read as level, honor, quality, required
            // honor, buff percent and status, in index order 0–5.
            pbdson.CommonVector cMyChar = cRes.aVector[0];

            currentLevel = (int)cMyChar.aLong[0];
            curHonor = (int)cMyChar.aLong[1];
            int quality = (int)cMyChar.aLong[2];
            int requestHonor = (int)cMyChar.aLong[3];
            int perBuff = (int)cMyChar.aLong[4];
            string chucQuan = cMyChar.aString[0];
            status = (int)cMyChar.aLong[5];
            // Resets the display to the player's own level.
            levelShow = currentLevel;
            // fill data len giao dien
            fillData(chucQuan, perBuff, quality, curHonor, requestHonor);

            // gui len server cap de lay phan thuong tuong ung
            GGHttpRequest.getInstance().getStatusChientichView(currentLevel);
        }

        else if (eventId == XConstant.CIVIL_MILITARY_STATUS_VIEW)
        {
            pbdson.CommonVector cRes = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // The longs are read as shown level, quality, required honor and buff percent; reward
            // data follows them.
            levelShow = (int)cRes.aLong[0];            
            int quality = (int)cRes.aLong[1];
            int requestHonor = (int)cRes.aLong[2];
            int perBuff = (int)cRes.aLong[3];
            string chucQuan = cRes.aString[0];
            fillData(chucQuan, perBuff, quality, curHonor, requestHonor);

            // Removes the first four longs so only reward values reach parseListReward.
            cRes.aLong.RemoveAt(0);
            cRes.aLong.RemoveAt(0);
            cRes.aLong.RemoveAt(0);
            cRes.aLong.RemoveAt(0);
            // init phan`thuong
            List<RewardModel> m_LstRewardModel = RewardModel.parseListReward(cRes.aLong, true);
            initPhanthuong(m_LstRewardModel);
        }
        else if (eventId == XConstant.CIVIL_MILITARY_RECEIVE)
        {
            pbdson.CommonVector cRes = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // show popup phan thuong giong nhu su kien
            PopupGif.ShowYourself(cRes, false, null);

            // refresh data
            initData();
        }
    }
}
