/*
 * Runs repeated PvP fights automatically from a popup. initPopup resets the UI and loads saved
 * settings, and ActionClick checks them and moves status from Setup to Run. Update calls
 * ProcessAuto every frame: in Run it waits timeMax after lastTime, sends a find request and
 * switches to Finding. CheckCondition then either attacks the found opponent or goes back to Run
 * with a shorter wait. ShowResult logs each fight and then either schedules the next one or marks
 * the run complete.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using weldarel;
using TawGameFramework;
using pbdson;
using UnityEngine.Purchasing;

public class PopupPvpAutoMode : GameStateListener
{
    /// <summary>
    /// Delays are in DateTime ticks of 100 ns each. 10,000,000 is 1 s between fights, 5,000,000 is
    /// 0.5 s before searching again after a rejected opponent, and 30,000,000 is 3 s before a
    /// search that got no outcome is retried.
    /// </summary>
    private const long TIME_AUTO_ATTACK = 10000000;
    private const long TIME_NEXT_FIND = 5000000;
    private const long TIME_NEXT_FIND_MAX = 30000000;

    public GameObject panelSetting, panelActive;
    public GameObject obj_OptionLC;
    public Text timesCountdown, labelAction,status_txt;
    public InputField timesAttack_Input, lc_Input, cup_Input;
    public Toggle checkbox_AttackSameClan, checkbox_LimitLC;
    public VerticalPoolGroup gridReward;

    private List<object> lstRewardAuto = new List<object>();

    private AutoStatus status;

    private int timesAttackLimit, lucchienLimit, cupLimit;

    private PvpScene pvpScene;

    /// <summary>
    /// Wait used in the Run state: 1 s at init and after a fight, 0.5 s after a rejected opponent.
    /// </summary>
    private long timeMax;

    private int timesFinding = 0;

    /// <summary>
    /// Reference time for both waits, reset at init and whenever a find request is sent.
    /// </summary>
    private DateTime lastTime;

    public void initPopup()
    {
        pvpScene = FindObjectOfType<PvpScene>();
        gridReward.howToUseCellData(delegate (GameObject go, object data)
        {
            ItemRewardAutoPvp ir = go.GetComponent<ItemRewardAutoPvp>();
            ir.initItem((InfoEnemy)data);
        });
        lstRewardAuto.Clear();
        gridReward.setAdapter(lstRewardAuto,true);

        panelSetting.SetActive(true);
        panelActive.SetActive(false);
        checkbox_LimitLC.isOn = false;
        obj_OptionLC.SetActive(false);
        timesAttack_Input.text = "0";
        lc_Input.text = "0";
        cup_Input.text = "0";
        checkbox_AttackSameClan.isOn = false;
        labelAction.text = "Đánh";
        timeMax = TIME_AUTO_ATTACK;
        status = AutoStatus.Setup;
        // LoadConfig runs after the defaults so saved values overwrite them; the limit fields are
        // only parsed later, in ActionClick.
        lastTime = DateTime.Now;
        LoadConfig();
    }

   
    public void ActionClick()
    {
        if (status == AutoStatus.Setup)
        {
            // The non-short-circuit & runs all three TryParse calls, so every limit field is
            // assigned even when an earlier parse fails.
            bool parsed = int.TryParse(timesAttack_Input.text, out timesAttackLimit)
                & int.TryParse(lc_Input.text, out lucchienLimit)
                & int.TryParse(cup_Input.text, out cupLimit);
            // The fight count must be from 1 up to current strength (strength 5 accepts 1 to 5),
            // and the user must have enough silver for one search.
            if (!parsed || timesAttackLimit < 0 || lucchienLimit < 0 || cupLimit < 0)
            {
                Toast.show("Dữ liệu không hợp lệ!", 1.5f);
                return;
            }
            else if (timesAttackLimit == 0)
            {
                Toast.show("Nhập số lượt đánh!", 1.5f);
                return;
            }
            else if (timesAttackLimit > UserModel.User.baseInfo.strength)
            {
                Toast.show("Không đủ thể lực!", 1.5f);
                return;
            }
            else if (GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level) > UserModel.User.baseInfo.silver)
            {
                Toast.show("Bạn không đủ bạc để tìm đối thủ", 1.5f);
                return;
            }
            else
            {
                panelSetting.SetActive(false);
                panelActive.SetActive(true);
                timesCountdown.text = "" + timesAttackLimit;
                labelAction.text = "Dừng";
                status = AutoStatus.Run;
                // Settings are saved only when a run starts.
                SaveConfig();
            }
        }
        else if (status == AutoStatus.Run || status == AutoStatus.Finding)
        {
            // ProcessAuto does not handle Stop, so the loop pauses while the confirm popup is
            // open. One callback sets Run again; the other calls initPopup and drops the run.
            status = AutoStatus.Stop;
            PopupConfirm.showYourSelf("Bạn muốn dừng lại?", "Không", "Có", delegate (object a) {
                status = AutoStatus.Run;
            }, null, delegate (object a) {
                initPopup();
            }, null);
        }
        else if (status == AutoStatus.Complete)
        {
            initPopup();
        }
    }


    

    public void CloseClick()
    {
        // Closing during a run asks the same stop question as ActionClick instead of hiding the
        // popup.
        if (status == AutoStatus.Run || status == AutoStatus.Finding)
        {
            status = AutoStatus.Stop;
            PopupConfirm.showYourSelf("Bạn muốn dừng lại?", "Không", "Có", delegate (object a) {
                status = AutoStatus.Run;
            }, null, delegate (object a) {
                initPopup();
            }, null);
        }
        else
        {
            GetComponent<TweenPopup>().onHide(null);
        }
    }

    public void MeClick()
    {
        lc_Input.text = UserModel.getInstance().baseInfo.mLucChien + "";
    }
    public void MaxClick()
    {
        timesAttack_Input.text = UserModel.getInstance().baseInfo.strength + "";
    }
    public void HelpClick()
    {
        PopupHelp.showYourself("TỰ ĐỘNG THÁCH ĐẤU", "+ Số lượt đánh:  Số lượt đánh là số trận đánh tự động, tối đa bằng số thể lực đang có" +
                                                     "\n+ Giới hạn lực chiến : Khi tích vào cài đặt này thì sẽ chọn đối thủ có lực chiến tối đa bằng lực chiến yêu cầu" +
                                                     "\n+ Cúp nhận được : Cài đặt này yêu cầu đối thủ thách đấu có cup tối thiểu khi thắng" +
                                                     "\n+ Có đánh cùng bang : Cài đặt này sẽ tấn công cả người chơi cùng bang" +
                                                     "\n+ Tính năng Auto(treo máy). Khi thoát khỏi màn hình này hoặc offline thì auto sẽ không hoạt động");
                                                     
    }
    public void ToggleShowHideLimitLCEvent()
    {
        if (checkbox_LimitLC.isOn)
        {
            obj_OptionLC.SetActive(true);
        }
        else
        {
            obj_OptionLC.SetActive(false);
        }
    }
    private void ShowStatus()
    {
        // Setup and Stop leave the previous status text unchanged.
        if (status == AutoStatus.Run || status == AutoStatus.Finding)
        {
            status_txt.text = "Đang tìm kiếm...";
        }
        else if (status == AutoStatus.Attacking)
        {
            status_txt.text = "Đang tấn công!";
        }
        else if (status == AutoStatus.Complete)
        {
            status_txt.text = "Hoàn thành!";
        }
    }
    private void ProcessAuto()
    {
        if (status == AutoStatus.Run)
        {
            long timeWait = DateTime.Now.Ticks - lastTime.Ticks;
            // Elapsed time is measured from the last find request or from init, not from the fight
            // result, so after a long fight the next search can start on the very next frame.
            if (timeMax < timeWait)
            {
                // When silver is short, status stays Run and this check repeats on later frames.
                if (GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level) > UserModel.User.baseInfo.silver)
                {
                    Toast.show("Bạn không đủ bạc để tìm đối thủ", 1.5f);
                    return;
                }
                GGHttpRequest.getInstance().pvpFind();
                status = AutoStatus.Finding;
                lastTime = DateTime.Now;
            }
        }
        else if (status == AutoStatus.Finding)
        {
            long timeWait = DateTime.Now.Ticks - lastTime.Ticks;
            // If 3 s pass while still in Finding, find() goes back to Run. lastTime still holds
            // that older find time, so the next request follows on the next frame.
            if (TIME_NEXT_FIND_MAX < timeWait)
            {
                find();
            }
        }

        ShowStatus();

    }



    public void ShowResult(PbBattleResult result)
    {
        InfoEnemy info = new InfoEnemy();
        info.nameClan = PvpModel.getInstance().clanName;
        info.nameEnemy = PvpModel.getInstance().name;
        info.listReward = RewardModel.parseListReward(result.aBonus);
        // isWin depends only on teamWin: 1 gives false and any other value gives true.
        // ItemRewardAutoPvp picks its label and color from this flag.
        if (result.teamWin == 1)
        {
            info.isWin = false;
        }
        else
        {
            info.isWin = true;
        }
        lstRewardAuto.Add(info);
        gridReward.setAdapter(lstRewardAuto, true);
        gridReward.scrollToLast(0);

        // Each reported fight uses one count, and at 0 the run completes; a limit of 3 completes
        // on the third call.
        timesAttackLimit -= 1;

        timesCountdown.text = "" + timesAttackLimit;
        if (timesAttackLimit > 0)
        {
            timeMax = TIME_AUTO_ATTACK;
            status = AutoStatus.Run;
        }
        else
        {
            status = AutoStatus.Complete;
            labelAction.text = "Xong";
        }

    }
    public void CheckCondition()
    {
        // Kiểm tra đối thủ có thỏa mãn điều kiện (cup, lc, nhánh)
        bool isOk = true;
        PvpModel pvpModel = PvpModel.getInstance();

        // The power limit applies only while its checkbox is on, but the cup filter always
        // applies. For example, a cupLimit of 5 rejects an opponent whose troyphyAdd is 3.
        if (checkbox_LimitLC.isOn && pvpModel.lcEnemy > lucchienLimit)
        {
            isOk = false;
        }
        if (pvpModel.troyphyAdd < cupLimit)
        {
            isOk = false;
        }
        // Opponents from the same clan are skipped only when the checkbox is off and the user has
        // a clan; clans are matched by name.
        if (!checkbox_AttackSameClan.isOn && UserModel.getInstance().userClan != null && UserModel.getInstance().userClan.clanname.Equals(pvpModel.clanName))
        {
            isOk = false;
        }

        if (isOk)
        {
            timesFinding = 0;
            // Starts the fight with the scene's support toggle. ProcessAuto ignores the Attacking
            // status until ShowResult changes it.
            GGHttpRequest.getInstance().pvpBattle(1, pvpScene.togSp.isOn);
            status = AutoStatus.Attacking;
        }
        else
        {
            if (GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level) > UserModel.User.baseInfo.silver)
            {
                Toast.show("Bạn không đủ bạc để tìm đối thủ", 1.5f);
                return;
            }
            // A rejected opponent leads to another search after 0.5 s rather than 1 s.
            timeMax = TIME_NEXT_FIND;
            status = AutoStatus.Run;
        }

    }

    public void find()
    {
        status = AutoStatus.Run;
    }
    public static GameObject ShowYourself()
    {
        GameObject gobj = Util.createPrefabWithParent("Prefabs/PvpScene/PopupPvpAutoMode", Util.CanvasPopupPanel);
        gobj.GetComponent<PopupPvpAutoMode>().initPopup();
        return gobj;
    }
    public void SaveConfig()
    {
        JSONClass config = new JSONClass();
        // Số lần thách đấu

        if (timesAttackLimit > UserModel.User.baseInfo.strength)
        {
            // The saved fight count is never more than current strength.
            config.Add("number_attack", new JSONData(UserModel.User.baseInfo.strength));
        }
        else
        {
            config.Add("number_attack", new JSONData(timesAttackLimit));
        }
        // Lực chiến chủ nhân
        if (checkbox_LimitLC.isOn)
        {
            config.Add("able_limit_lc", new JSONData(1));
            config.Add("lc", new JSONData(lucchienLimit));
        }
        else
        {
            config.Add("able_limit_lc", new JSONData(0));
            // With the power limit off, lc is saved as 0, so LoadConfig later fills the input with
            // 0.
            config.Add("lc", new JSONData(0));
        }
        // Tối thiếu cup yêu cầu
        config.Add("limit_tropphy", new JSONData(cupLimit));
        // Đánh Clan cùng 
        if (checkbox_AttackSameClan.isOn)
        {
            config.Add("atk_same_clan", new JSONData(1));
        }
        else
        {
            config.Add("atk_same_clan", new JSONData(0));
        }

        Debug.Log("Config===>"+config.ToString());
        PlayerPrefs.SetString("pvp_auto_confing", config.ToString());
        PlayerPrefs.Save();
    }

    public void LoadConfig()
    {
        string configString = PlayerPrefs.GetString("pvp_auto_confing", string.Empty);
        if (!string.IsNullOrEmpty(configString))
        {
            JSONNode data = JSON.Parse(configString);
            // Only the input texts and toggles are restored here; the limit fields are set later
            // by ActionClick.
            timesAttack_Input.text = data["number_attack"].AsInt.ToString();

            lc_Input.text = data["lc"].AsInt.ToString();

            cup_Input.text = data["limit_tropphy"].AsInt.ToString();

            checkbox_AttackSameClan.isOn = data["atk_same_clan"].AsInt > 0 ? true : false;

            checkbox_LimitLC.isOn = data["able_limit_lc"].AsInt > 0 ? true : false;

        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ProcessAuto();
    }
}

/// <summary>
/// One result-log row, built by ShowResult and bound by ItemRewardAutoPvp.initItem.
/// </summary>
public class InfoEnemy
{
    public string nameEnemy, nameClan;
    public bool isWin;
    public List<RewardModel> listReward = new List<RewardModel>();
}
