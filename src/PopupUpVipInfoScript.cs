/*
 * Shows a VIP popup: showYourself instantiates the prefab under the popup panel and calls
 * fillData, which writes the title and VIP label from the user's current vipId and sets the given
 * content. Start plays the show tween and fills placeholders only when fillData never ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupUpVipInfoScript : GameStateListener
{
    private bool m_HasFillData;
    [SerializeField]
    private Text m_vip;
    [SerializeField]
    private Text m_Title;
    [SerializeField]
    private Text m_content;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<TweenPopup>().onShow();

        // fillData runs before Start, since it is called right after Instantiate.
        if (!m_HasFillData)
        {
            m_Title.text = "--";
            m_content.text = "--";
            m_vip.text = "--";
        }
    }

    // Update is called once per frame
    void Update()
    {}

    public void closeClick()
    {
        GameObject.Destroy(gameObject);
    }

    private void fillData(string content)
    {
        this.m_HasFillData = true;
        m_Title.text = "CHÚC MỪNG BẠN ĐÃ LÊN VIP " + UserModel.User.baseInfo.vipId;
        m_content.text = content;
        m_vip.text = "VIP " + UserModel.User.baseInfo.vipId;
    }

    public static void showYourself(string content)
    {
        GameObject popup = (GameObject)GameObject.Instantiate(Util.createPrefab("Prefabs/Common/PopupUpVipInfo"));
        popup.transform.SetParent(Util.CanvasPopupPanel);

        PopupUpVipInfoScript script = popup.GetComponent<PopupUpVipInfoScript>();
        script.fillData(content);
    }
}
