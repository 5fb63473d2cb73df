/*
 * A tab button with on and off images. setData sets its id and label, turnOn and turnOff swap
 * which image is visible, and onClick passes tabId to the single callback last registered through
 * onClickCallback, doing nothing when none is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabScript : MonoBehaviour
{
    public int tabId;
    public string tabName;

    // Begin Field SerializeField
    [SerializeField]
    private Image m_ImgOn;
    [SerializeField]
    private Image m_ImgOff;
    [SerializeField]
    private Text m_TxtName;
    // End Field SerializeField

    private OnPublicDataCallback onClickCB;

    // Use this for initialization
    void Start()
    {
        // Reapplies tabName, so a name set in the inspector or by setData before Start ends up on
        // the label.
        m_TxtName.text = tabName;
    }

    // Update is called once per frame
    void Update()
    {}

    // begin public method
    public void onClick()
    {
        if (onClickCB != null)
        {
            onClickCB(tabId);
        }
    }

    public void onClickCallback(OnPublicDataCallback func)
    {
        onClickCB = func;
    }

    public void setData(int id, string name)
    {
        tabId = id;
        tabName = name;
        m_TxtName.text = name;
    }

    public void reloadTabName()
    {
        m_TxtName.text = tabName;
    }

    public void setSprite(Sprite _on, Sprite _off)
    {
        m_ImgOn.sprite = _on;
        m_ImgOff.sprite = _off;
    }

    public void turnOff()
    {
        Util.showGo(m_ImgOff.gameObject);
        Util.hideGo(m_ImgOn.gameObject);
    }

    public void turnOn()
    {
        Util.showGo(m_ImgOn.gameObject);
        Util.hideGo(m_ImgOff.gameObject);
    }
    // end public method
}
