/*
 * Shows short toast messages that survive scene loads. show looks through objects tagged Toast,
 * reuses one that already shows the same message, and otherwise creates a new one. Either way,
 * fillData lays out the text, raises the toast above every existing one and plays its animation at
 * a speed scaled to the duration. animComplete destroys the toast.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public string message { get; set; }

    [SerializeField]
    private Canvas m_Canvas;
    [SerializeField]
    private LayoutElement m_LeGroup;
    [SerializeField]
    private Text m_TxtUI;
    [SerializeField]
    private Animator m_Anim;

    const float MAX_WIDTH = 580;
    private Vector2 v2_padding = new Vector2(10, 10);

    private string curClip = string.Empty;

    private int sortingOrder
    {
        get
        {
            return m_Canvas.sortingOrder;
        }
        set
        {
            m_Canvas.sortingOrder = value;
        }
    }

    // Begin Method public
    public void animComplete()
    {
        GameObject.Destroy(gameObject);
    }

    private void fillData(string message, float duration, int orderInLayer)
    {
        this.message = message;
        this.sortingOrder = orderInLayer;

        Util.showGo(this.m_TxtUI.gameObject);
        m_TxtUI.text = message;
        // Text wider than 580 wraps inside a group 580 + 10 + 10 = 600 wide and overflows
        // vertically instead.
        if (m_TxtUI.preferredWidth > MAX_WIDTH)
        {
            m_LeGroup.preferredWidth = MAX_WIDTH + v2_padding.x + v2_padding.y;
            m_TxtUI.horizontalOverflow = HorizontalWrapMode.Wrap;
            m_TxtUI.verticalOverflow = VerticalWrapMode.Overflow;
        }

        // Speed is 1 / duration, so the default 1.5 plays a one-second clip over 1.5 s; a duration
        // of 0 plays at normal speed.
        float speedAnimation = (duration == 0f) ? 1f : 1 / duration;
        // Alternates between the two state names so a reused toast enters a different state than
        // it did last time.
        curClip = curClip.Equals("play") ? "replay" : "play";

        this.m_Anim.speed = speedAnimation;
        this.m_Anim.Play(curClip);
    }

    public static void show(string message, float duration = 1.5f)
    {
        GameObject goTaostTemp = null;

        GameObject[] arrToast = GameObject.FindGameObjectsWithTag("Toast");
        List<int> lstSortingOrder = new List<int>();
        if (arrToast.Length > 0)
        {
            Toast toast;
            foreach (var goToast in arrToast)
            {
                toast = goToast.GetComponent<Toast>();
                if (toast.message.Equals(message))
                {
                    goTaostTemp = goToast;
                }
                lstSortingOrder.Add(toast.sortingOrder);
            }
        }

        if (goTaostTemp == null)
        {
            goTaostTemp = GameObject.Instantiate(Util.createPrefab("Prefabs/Common/Toast")) as GameObject;
            goTaostTemp.name = "Toast";
        }

        // The new order is one above the highest existing toast, or 10000 when there is none. A
        // reused toast counts its own old order, so it still ends up on top.
        int orderInlayer = 10000;
        if (lstSortingOrder.Count > 0)
        {
            lstSortingOrder.Sort();
            orderInlayer = lstSortingOrder.Last() + 1;
        }
        goTaostTemp.GetComponent<Toast>().fillData(message, duration, orderInlayer);
    }
    // End Method public
    
    // Unity Event Methods

    void Awake()
    {
        DontDestroyOnLoad(transform.root.gameObject);
    }

    // Use this for initialization
    void Start()
    {}

    // Update is called once per frame
    void Update(){}
}
