/*
 * Drives a single daily-mission panel through the states kept in currentStauts. Start calls
 * missionDailyStatus. A MISSION_DAILY_STATUS payload supplies the description and the first two
 * longs, status and skip cost. What remains is kept in common for onReward, and initData redraws
 * the button. onAction then picks the call for the current state: get a mission, confirm a
 * gold-priced skip, or collect the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementFormDaily : GameStateListener {

    public Text labelDesc;
    public GameObject buttonReward;
    public Text labelButton;

    /// <summary>
    /// Status codes as read from aLong[0]: 0 none, 1 in progress, 2 reward ready. Any other value
    /// matches no branch, so initData and onAction do nothing for it.
    /// </summary>
    int STATUS_DOING = 1;
    int STATUS_REWARD = 2;

    int currentStauts;

    int STATUS_NONE = 0;
    int goldNext;

    pbdson.CommonVector common;

    // Use this for initialization
    void Start () {
        GGHttpRequest.getInstance().missionDailyStatus();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void initData()
    {
        if(currentStauts == STATUS_NONE)
        {
            buttonReward.SetActive(false);
            labelButton.text = "Nhận nhiệm vụ";
        }
        else if(currentStauts == STATUS_DOING)
        {
            buttonReward.SetActive(true);
            labelButton.text = "Hủy nhiệm vụ";
        }
        else if(currentStauts == STATUS_REWARD)
        {
            buttonReward.SetActive(false);
            labelButton.text = "Nhận thưởng";
        }
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.MISSION_DAILY_STATUS)
        {
            common = GGHttpRequest.parse<pbdson.CommonVector>(data);
            labelDesc.text = common.aString[0];
            // Consumed fields are removed so common holds only the rest of the payload, which
            // onReward passes to PopupGif. Example: aLong [1, 500, x, y] gives status 1 and
            // goldNext 500, and leaves [x, y].
            common.aString.RemoveAt(0);
            currentStauts = (int)common.aLong[0];
            goldNext = (int)common.aLong[1];
            common.aLong.RemoveAt(0);
            common.aLong.RemoveAt(0);
            initData();
        }
        else if(actionId == XConstant.MISSION_DAILY_REWARD)
        {
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            PopupGif.ShowYourself(commonVector);
        }
    }

    public void onReward()
    {
        PopupGif.ShowYourself(common, true, null);
    }

    public void nextMission()
    {
        GGHttpRequest.getInstance().missionDailyNext();
    }

    public void onAction()
    {
        if(currentStauts == STATUS_NONE)
        {
            GGHttpRequest.getInstance().missionDailyGet();
        }
        else if(currentStauts == STATUS_DOING)
        {
            // The gold check runs only after the player confirms and uses the locally cached gold.
            // With too little gold a toast is shown and missionDailyNext is not called.
            PopupConfirm.showYourSelf("Bạn muốn bỏ qua nhiệm vụ này với " + UIText.StringColor(goldNext + " vàng", "yellow") + " không?", "Đồng ý", "Hủy", delegate(object data1)
            {
                if (UserModel.User.baseInfo.gold >= goldNext)
                {
                    nextMission();
                }
                else
                {
                    Toast.show("Không đủ Vàng để hủy nhiệm vụ!", 1.5f);
                }
            });
        }
        else if(currentStauts == STATUS_REWARD)
        {
            GGHttpRequest.getInstance().missionDailyReward();
        }
    }
}
