/*
 * Reward panel with two daily slots, left and right. Each slot shows its time window, a claim
 * button or a claimed label. State comes from UserModel.User.miniUongRuou, whose index encodes
 * both slots. initData reuses that state while its cache is valid and otherwise asks the server;
 * the status and receive replies arrive through ProcessKEvent. onUpdateStatus also sets
 * m_IsnoteHoatdong to whether a claim is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class PanelMG_1 : BasePanel
{

    [System.Flags]
    enum Side
    {
        Left = 0,
        Right = 1
    }

    [SerializeField]
    private Text m_TxtTimeLeft;

    [SerializeField]
    private Text m_TxtTimeRight;

    [SerializeField]
    private GameObject m_GoGetLeft;

    [SerializeField]
    private GameObject m_GoGetRight;


    /// <summary>
    /// Whichever button is pressed, the same receive request with argument 0 is sent, and the
    /// result comes back as MG_FOOD_RECEIVE.
    /// </summary>
    public void onClickBtn(string type)
    {
        if (type.Equals("left"))
        {
            
        }
        else if (type.Equals("right"))
        {
            
        }
        GGHttpRequest.Http.getMGFoodReceive(0);
    }

    public void onRefreshData()
    {
        int index = UserModel.User.miniUongRuou.index;
        // 0 leaves both slots waiting. 1 or -1 sets the left slot and 2 or -2 the right one, with
        // the other slot set to 0; for example, -2 shows the left time text and the right slot as
        // claimed. Other values change nothing.
        switch (index)
        {
            case 0:
                onUpdateStatus(0, Side.Left);
                onUpdateStatus(0, Side.Right);
                break;
            case -1:
            case 1:
                onUpdateStatus(0, Side.Right);
                onUpdateStatus(index, Side.Left);
                break;
            case -2:
            case 2:
                onUpdateStatus(0, Side.Left);
                onUpdateStatus(index, Side.Right);
                break;
        }
    }


    private void onUpdateStatus(int index, Side iSide)
    {
        Text text = iSide == Side.Left ? m_TxtTimeLeft : m_TxtTimeRight;
        GameObject go = iSide == Side.Left ? m_GoGetLeft : m_GoGetRight;

        string time = iSide == Side.Left ? "12h00 - 13h00" : "18h00 - 19h00";

        // Both parts start hidden and only the one matching the state is shown, so an index
        // outside the cases leaves the slot empty.
        Util.hideGo(text.gameObject);
        Util.hideGo(go);

        switch (index)
        {
            case 0:
                UserModel.User.m_IsnoteHoatdong = false;
                Util.showGo(text.gameObject);
                text.text = "Nhận vào lúc " + UIText.StringColor(time, "#a5cc25");
                break;
            case 1:
            case 2:
                UserModel.User.m_IsnoteHoatdong = true;
                Util.showGo(go);
                break;
            case -2:
            case -1:
                UserModel.User.m_IsnoteHoatdong = false;
                Util.showGo(text.gameObject);
                text.text = "Đã nhận";
                break;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.MG_FOOD_STATUS)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            // aLong[0] is the index. The request time is stamped so expiredTimeCache can decide
            // when to fetch again.
            UserModel.User.miniUongRuou = new MiniUongRuou((int)comm.aLong[0]);
            UserModel.User.miniUongRuou.setLastRequestTime();
            onRefreshData();
        }
        else if (eventId == XConstant.MG_FOOD_RECEIVE)
        {

            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);

            int check = (int)comm.aLong[0];

            // The index is read before the cached state is cleared; the clearing makes the next
            // initData fetch fresh status.
            int index = UserModel.User.miniUongRuou.index;
            UserModel.User.miniUongRuou = null;

            switch (check)
            {
                // 0 reports that the claim window has passed and resets both slots to their time
                // text.
                case 0:
                    Toast.show("Đã hết hạn nhận thưởng!", 1.5f);
                    onUpdateStatus(0, Side.Left);
                    onUpdateStatus(0, Side.Right);
                    break;
                case 1:
                    // aLong[2] is the new strength and aLong[3] its cooldown; both are applied to
                    // baseInfo before the claimed slot is marked.
                    int strength = (int)comm.aLong[2];
                    long lStrengthCD = comm.aLong[3];
                    UserModel.User.baseInfo.strength = strength;
                    UserModel.User.baseInfo.strengthCD = (TimeStruct)lStrengthCD;
                    if (index == -1 || index == 1)
                    {
                        onUpdateStatus(-1, Side.Left);
                        onUpdateStatus(0, Side.Right);
                    }
                    else if (index == -2 || index == 2)
                    {
                        onUpdateStatus(0, Side.Left);
                        onUpdateStatus(-2, Side.Right);
                    }
                    PopupConfirm.showYourSelf("Chúc mừng bạn đã uống rượu thành công\nThể lực : " + UIText.StringColor("" + strength, "red") +" Điểm", "Nhận", string.Empty);
                    break;
            }
        }
    }

    public override void initData(int idTab)
    {
        base.initData(idTab);
        if (UserModel.User.miniUongRuou == null || UserModel.User.miniUongRuou.expiredTimeCache())
        {
            GGHttpRequest.Http.getMGFoodStatus();
        }
        else
        {
            onRefreshData();
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
