/*
 * Fills one quest row from a QuestModel and forwards its two buttons. InitItem stores the model,
 * sets the title and calls ShowMail. ShowMail sets the progress text and fill, builds reward icons
 * into panelReward through PopupGif.initGift2, and shows the button set for the received state.
 * ReceiveClick passes the whole model and ChangeClick passes only idItem, each to a callback set
 * by the owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemQuestController : MonoBehaviour
{
    public Text m_numberNv;
    public Image m_fullnv;
    public Text title_txt;
    public Text content_txt;
    public GameObject btn_received;
    public GameObject btn_close;
    public GameObject rewardLayout;
    public GameObject notify;
    public Transform panelReward;
    public GameObject btn_received_hv;
    public GameObject txt_hoanthanh;

    public OnPublicDataCallback receiveClick;
    public OnPublicDataCallback changeClick;

    public GameObject obj_Progess;
    /// <summary>
    /// Set by InitItem. Both click handlers read it, so InitItem must run before a click is
    /// forwarded.
    /// </summary>
    private QuestModel data;

    public void InitItem(QuestModel datas, bool isQuestDay)
    {
        data = datas;
        Debug.Log("AAAAAAAA" + isQuestDay);
        title_txt.text = data.title;
        ShowMail(isQuestDay);

        if (data.received == 0 || data.received == 2)
        {
        }
        else if (data.received == 1)
        {
        }
    }

    public void ReceiveClick()
    {
        if (receiveClick != null)
        {
            receiveClick.Invoke(data);
        }
    }

    public void ChangeClick()
    {
        if (changeClick != null)
        {
            changeClick.Invoke(data.idItem);
        }
    }

    void ShowMail(bool isQuest7Day)
    {
        m_numberNv.text = data.pointCurr + "/" + data.pointMax;
        // The float casts avoid integer division: 3 of 10 gives a fill of 0.3 instead of 0.
        m_fullnv.fillAmount = (float)data.pointCurr / (float)data.pointMax;
        // With no rewards, none of the buttons, labels or progress objects are touched, so they
        // keep their previous state.
        if (data.listReward.Count > 0)
        {
            PopupGif.initGift2(RewardModel.parseListReward(data.listReward), panelReward, "");
            Debug.Log("RECEIVE: " + data.received);
            #region setactive button nhận và đánh dấu chẩm
            if (data.received == 1)//Chưa nhận được thưởng và tưởng đủ điều kiện để nhận
            {
                Util.showGo(btn_received);
                Util.hideGo(btn_received_hv);
                Util.hideGo(txt_hoanthanh);
                Util.showGo(obj_Progess);
                if (isQuest7Day)
                {
                    Util.hideGo(btn_close.gameObject);
                }
                else
                {
                    Util.showGo(btn_close.gameObject);
                }
            }
            else if (data.received == 0)//Chưa nhận được thưởng và thưởng chưa đủ điều kiện
            {
                Util.hideGo(btn_received);
                Util.showGo(btn_received_hv);
                Util.hideGo(txt_hoanthanh);
                Util.showGo(obj_Progess);
                if (isQuest7Day)
                {
                    Util.hideGo(btn_close.gameObject);
                }
                else
                {
                    Util.showGo(btn_close.gameObject);
                }
            }
            else if (data.received == 2)//Đã nhận được thưởng
            {
                Util.hideGo(btn_received);
                Util.hideGo(btn_received_hv);
                // The same txt_hoanthanh object is reused with different text for the claimed and
                // cancelled states.
                txt_hoanthanh.gameObject.GetComponent<Text>().text = "Hoàn thành";
                Util.showGo(txt_hoanthanh);
                Util.hideGo(btn_close);
                Util.showGo(obj_Progess);
            }
            else if (data.received == 3)//Đã hủy
            {
                Util.hideGo(btn_received);
                Util.hideGo(btn_received_hv);
                txt_hoanthanh.gameObject.GetComponent<Text>().text = "Đã hủy";
                Util.showGo(txt_hoanthanh);
                Util.hideGo(btn_close);
                Util.hideGo(obj_Progess);
            }
            #endregion
        }
        else
        {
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

    /// <summary>
    /// Reads the RectTransform rect on every access, so it reports the row's size under the current
    /// layout.
    /// </summary>
    public Vector2 contentSize
    {
        get
        {
            Rect rect = base.gameObject.GetComponent<RectTransform>().rect;
            return new Vector2(rect.width, rect.height);
        }
    }
}
