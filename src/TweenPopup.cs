/*
 * Animates a popup's content in and out, either by position or by scale. onShow snaps the content
 * to the first entry of pos or scale and tweens it to the second with a BackOut ease. onHide
 * tweens to the third with BackIn, then either hands off to the given callback or destroys the
 * popup. When the chosen type is neither, nothing happens.
 */
using UnityEngine;

public class TweenPopup : MonoBehaviour
{
    // Begin Field SerializeField
    [SerializeField]
    private RectTransform m_RectContent;
    [SerializeField]
    private TweenEnum1 m_TypeShow;
    [SerializeField]
    private TweenEnum1 m_TypeHide;
    [SerializeField]
    private bool m_ShowOnStart;
    // End field SerializeField

    public Vector3[] pos = new Vector3[] { Vector3.up * 1136f, Vector3.zero, Vector3.up * 1136f };
    /// <summary>
    /// Like pos, entry 0 is the show start, 1 the shown state and 2 the hide end, so a scale popup
    /// grows from nothing and shrinks back to nothing, while a position popup starts and ends 1136
    /// units above the origin.
    /// </summary>
    public Vector3[] scale = new Vector3[] { Vector3.zero, Vector3.one, Vector3.zero };

    public Vector2 anchoredPosition
    {
        get
        {
            return m_RectContent.anchoredPosition;
        }
    }

    public float duration = 0.3f;

    // Begin Public Method
    public void onShow(OnPublicDataCallback tweenCompleteCallback = null, object data = null)
    {
        if (m_TypeShow == TweenEnum1.Pos)
        {
            m_RectContent.anchoredPosition = pos[0];
            Util.tweenLocalPosition(m_RectContent, pos[1], duration, GoEaseType.BackOut, tweenCompleteCallback, data);
        }
        else if (m_TypeShow == TweenEnum1.Scale)
        {
            m_RectContent.localScale = scale[0];
            Util.tweenScale(m_RectContent, scale[1], duration, GoEaseType.BackOut, tweenCompleteCallback, data);
        }
    }

    public void onHide(OnPublicDataCallback tweenCompleteCallback = null, object data = null)
    {
        if (m_TypeHide == TweenEnum1.Pos)
        {
            Util.tweenLocalPosition(m_RectContent, pos[2], duration, GoEaseType.BackIn, (object data1) =>
            {
                // A supplied callback replaces the default destroy, so that caller must remove the
                // object itself.
                if (tweenCompleteCallback != null)
                {
                    tweenCompleteCallback(data1);
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }
            }, data);
        }
        else if (m_TypeHide == TweenEnum1.Scale)
        {
            Util.tweenScale(m_RectContent, scale[2], duration, GoEaseType.BackIn, (object data1) =>
            {
                if (tweenCompleteCallback != null)
                {
                    tweenCompleteCallback(data1);
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }
            }, data);
        }
    }
    public void onCloseUI()
    {
        this.onHide();
    }
    // End Public Method

    void Start()
    {
        // With m_ShowOnStart set, the popup runs its show tween when Start runs; otherwise a
        // caller must call onShow.
        if (m_ShowOnStart)
        {
            onShow();
        }
    }

    void Update()
    {}
}
