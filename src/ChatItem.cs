/*
 * Lays out one chat row from a ChatModel: name, message, avatar and time, plus a two-avatar
 * challenge view for type 7 and a confirm button for some message types. The row keeps the model
 * and passes it to whichever of its three callbacks belongs to the pressed button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatItem : MonoBehaviour
{

    public Image icon_rank;
    public Image icon_avatar;
    public Text user_name;
    public Text time;
    public Text content;
    public GameObject btn_confirm;
    public RectTransform bgrContentPanel;
    public OnPublicDataCallback onClickCB;
    public OnPublicDataCallback ConfirmClickCB;
    public OnPublicDataCallback onViewClickCB;
    private ChatModel modelCache;
    private object data;
    public Image ava1, ava2;
    public GameObject die1, die2;
    public Text name1, name2;
    public GameObject obj_XemThachdau;
    public GameObject btn_Thachdau;
    public GameObject mask1, mask2;
    public Image img_border1, img_border2;

    private string coloruser_nameMe = "#E9A757";
    private string coloruser_nameOther = "#2B1A10";

    private string colorMsgMe = "#F0D3A9";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Forces a canvas update first so the rect reflects layout changes such as text just set by
    /// initData.
    /// </summary>
    public Vector2 contentSize
    {
        get {
            Canvas.ForceUpdateCanvases();

            var btnSize = gameObject.GetComponent<RectTransform>().rect;
            float sizeX1 = btnSize.width;
            float sizeY1 = btnSize.height;
            return new Vector2(sizeX1, sizeY1);
        }
    }


    public void initData(ChatModel model)
    {
        modelCache = model;
        data = model;
        GetComponent<Image>().sprite = Util.createSprite("Images/Common/Background/im_bgr8");

        // Every row's name uses the same colour, whoever sent it.
        user_name.text =  UIText.StringColor(model.screenName, coloruser_nameMe);

        content.text = UIText.StringColor(model.message, colorMsgMe);
        
        icon_avatar.sprite = Util.getSpriteHeroHead(model.avatarId);
        


        // Type 7 is a challenge result: the text is hidden and two named avatars are shown, so
        // lstName and lstAvaId need at least two entries each.
        if (model.type == 7)
        {

            string win = string.Empty;
            // Result 0 means the first named player lost: with lstName ["A", "B"] the text reads
            // "A khiêu chiến thua B", and the first avatar is masked, marked dead and gets border
            // 0 while the second gets border 1; any other result mirrors this.
            if (model.result == 0)
            {
                win = " thua ";
                Debug.Log("THUA");
            }
            else
            {
                win = " thắng ";
                Debug.Log("THANG");
            }
            content.text = model.lstName[0] + " khiêu chiến" + win
                         + model.lstName[1];

            name1.text = model.lstName[0];
            name2.text = model.lstName[1];

            ava1.sprite = Util.getSpriteHeroHead(model.lstAvaId[0]);
            ava2.sprite = Util.getSpriteHeroHead(model.lstAvaId[1]);

            Util.hideGo(content.gameObject);
            Util.showGo(obj_XemThachdau);
            Util.showGo(btn_Thachdau);

            if (model.result == 0)
            {
                Util.showGo(mask1);
                Util.hideGo(mask2);
                img_border1.sprite = Util.getHeroBorder(0);
                img_border2.sprite = Util.getHeroBorder(1);
                Util.showGo(die1);
                Util.hideGo(die2);
            }
            else
            {

                img_border1.sprite = Util.getHeroBorder(1);
                img_border2.sprite = Util.getHeroBorder(0);

                Util.showGo(mask2);
                Util.hideGo(mask1);

                Util.hideGo(die1);
                Util.showGo(die2);
            }
        }
        else
        {
            Util.showGo(content.gameObject);
            Util.hideGo(obj_XemThachdau);
            Util.hideGo(btn_Thachdau);
        }

        // reqTime is shown as day/month/year with a 12-hour clock.
        time.text = Timer.getTimeDisplay2(model.reqTime, "dd/MM/yyyy hh:mm tt");
        //hien thi btn confirm
        if (((model.type == 1 && UserModel.getInstance().baseInfo.id != model.userId)))
        {
            Util.showGo(btn_confirm);
        }
        else
        {
            Util.hideGo(btn_confirm);
        }

        if(model.type == 2)
        {
            Util.hideGo(btn_confirm);
        }

        if (model.type == 6 && UserModel.getInstance().baseInfo.id != model.userId)
        {
            Util.showGo(btn_confirm);
        }

        // A second canvas update so a following contentSize read sees the final content.
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Each click handler fires only when both its callback and the model are set.
    /// </summary>
    public void ItemOnClick()
    {
        if (onClickCB != null && data != null)
        {
            onClickCB(data);
        }
    }


    public void ConfirmClick()
    {

        if (ConfirmClickCB != null && data != null)
        {
            ConfirmClickCB(data);
        }
    }

    public void viewClick()
    {

        if (onViewClickCB != null && data != null)
        {
            onViewClickCB(data);
        }
    }
}
