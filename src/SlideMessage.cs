/*
 * Runs a persistent scrolling ticker that slides queued messages leftward across a mask.
 * showYourSelf reuses the live instance found by name, or creates and resets one, then appends the
 * messages. FixedUpdate feeds two Text slides from the queue, moves them so a gap stays between
 * them, and clears each slide once it has fully passed the mask. When both slides are empty and
 * the queue is drained, the ticker destroys itself. A periodic check hides the content in some
 * scenes, and new messages are dropped while it is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SlideMessage : MonoBehaviour
{
    // Begin Field SerializeField
    [SerializeField]
    private Canvas m_Canvas;
    [SerializeField]
    private RectTransform m_Mask;
    [SerializeField]
    private Text m_TxtSlide1;
    [SerializeField]
    private Text m_TxtSlide2;
    [SerializeField]
    private GameObject m_GoContent;
    // End Field SerializeField

    private float speed;
    private List<string> lstMsg = new List<string>();
    private bool isTurnOn;

    private ActionUpdateCaller m_CheckSceneUpdate;

    // Begin Method Private
    private void turnOff()
    {
        GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// Empties the queue, puts both slides at the origin with no text, and sets the speed that lets
    /// FixedUpdate run.
    /// </summary>
    private void turnOn()
    {
        isTurnOn = false;
        
        lstMsg.Clear();
        speed = 0;
        m_TxtSlide1.text = string.Empty;
        m_TxtSlide1.rectTransform.anchoredPosition = Vector2.zero;
        m_TxtSlide2.text = string.Empty;
        m_TxtSlide2.rectTransform.anchoredPosition = Vector2.zero;
        speed = 75f;
    }
    private void setMessage(List<string> lst)
    {
        // While the content is hidden, incoming messages are discarded rather than queued.
        if (m_GoContent != null && !m_GoContent.activeSelf)
        {
            return;
        }
        lstMsg.AddRange(lst);
    }
    private void setTextToSlide(Text slide)
    {
        // A slide takes the next queued message only once it is empty, so each message is shown
        // once, in order.
        if (string.IsNullOrEmpty(slide.text) && lstMsg.Count > 0)
        {
            slide.text = lstMsg[0];
            lstMsg.RemoveAt(0);
        }
    }
    private float moveXAxisSlide(float offset, Text slide)
    {
        // Empty slides stay put and report 0, which is also their reset position.
        if (!string.IsNullOrEmpty(slide.text))
        {
            var tempPos = slide.rectTransform.anchoredPosition;
            tempPos.x -= offset;
            slide.rectTransform.anchoredPosition = tempPos;
            return tempPos.x;
        }
        return 0f;
    }
    private bool checkResetSlide(Text slide)
    {
        if (string.IsNullOrEmpty(slide.text))
        {
            slide.rectTransform.anchoredPosition = Vector2.zero;
            return true;
        }
        else if (!string.IsNullOrEmpty(slide.text))
        {
            // This is the text's right edge. The slide is done once that edge lies more than a
            // mask width left of the origin; for example, with a 600-wide mask and a 400-wide
            // text, once x drops below -1000.
            float currPos = slide.rectTransform.anchoredPosition.x + slide.preferredWidth;
            float maxPos = m_Mask.rect.width * -1f;
            if (currPos < maxPos)
            {
                slide.text = string.Empty;
                slide.rectTransform.anchoredPosition = Vector2.zero;
                return true;
            }
        }
        return false;
    }
    // End Method Private

    // Begin Method Public
    public static void showYourSelf(List<string> lstMsg)
    {
        // The instance is located by name, so the rename below is what lets later calls append to
        // the same ticker instead of creating another.
        GameObject goSlideMessage = GameObject.Find("SlideMessage");
        if (goSlideMessage == null)
        {
            goSlideMessage = (GameObject)GameObject.Instantiate(Util.createPrefab("Prefabs/Common/SlideMessage"));
            goSlideMessage.name = "SlideMessage";
            goSlideMessage.GetComponent<SlideMessage>().turnOn();
        }

        goSlideMessage.GetComponent<SlideMessage>().setMessage(lstMsg);
    }
    // End Method Public
    
    void Awake()
    {
        Debug.Log("-------- Awake slide message");
        // Keeps the whole root across scene loads, so the ticker keeps running after a scene
        // change.
        DontDestroyOnLoad(transform.root.gameObject);
        if (m_Canvas.worldCamera == null)
        {
            m_Canvas.worldCamera = CameraManager.Cam.main;
        }
    }

    // Use this for initialization
    void Start()
    {
        // ActionUpdateCaller receives this check together with 0.3, and Update feeds it the frame
        // time.
        m_CheckSceneUpdate = new ActionUpdateCaller(() =>
        {
            string sceneName = SceneManager.GetActiveScene().name;
            if (string.Equals(sceneName, "EquipScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "BattleScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "SortHeroCard", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "ClanChienScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "EditorClanScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "BattlegroundScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "ShopScene", StringComparison.CurrentCultureIgnoreCase) ||
                string.Equals(sceneName, "KingdomWarScene", StringComparison.CurrentCultureIgnoreCase))
            {
                if (m_GoContent.activeSelf)
                {
                    Util.hideGo(m_GoContent);
                }
            }
            else if (!m_GoContent.activeSelf)
            {
                Util.showGo(m_GoContent);
            }
        }, 0.3f);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_CheckSceneUpdate != null)
        {
            m_CheckSceneUpdate.UpdateCaller(Time.deltaTime);
        }
    }

    void FixedUpdate()
    {
        if (speed > 0)
        {
            setTextToSlide(m_TxtSlide1);
            setTextToSlide(m_TxtSlide2);

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so at the default 0.02 s
            // each step moves 1.5 units.
            float offset = (speed * Time.deltaTime);

            float xAxis01 = m_TxtSlide1.rectTransform.anchoredPosition.x;
            float xAxis02 = m_TxtSlide2.rectTransform.anchoredPosition.x;
            // The slide further left leads and always moves. The other moves only once the gap
            // from the leader's right edge to its own x is at least 320. Both start at 0, so slide
            // 1 leads first and slide 2 waits until slide 1 reaches -(width + 320).
            if (xAxis01 <= xAxis02)
            {
                xAxis01 = moveXAxisSlide(offset, m_TxtSlide1);
                float xPos01 = xAxis01 + m_TxtSlide1.preferredWidth;
                if (xAxis02 - xPos01 >= 320f)
                {
                    xAxis02 = moveXAxisSlide(offset, m_TxtSlide2);
                }
            }
            else if (xAxis02 < xAxis01)
            {
                xAxis02 = moveXAxisSlide(offset, m_TxtSlide2);
                float xPos02 = xAxis02 + m_TxtSlide2.preferredWidth;
                if (xAxis01 - xPos02 >= 320f)
                {
                    xAxis01 = moveXAxisSlide(offset, m_TxtSlide1);
                }
            }

            bool reset1 = checkResetSlide(m_TxtSlide1);
            bool reset2 = checkResetSlide(m_TxtSlide2);
            // Destroying the object ends the ticker; the next showYourSelf creates a new one.
            if (reset1 && reset2 && lstMsg.Count <= 0)
            {
                speed = 0;
                turnOff();
            }
        }
    }
}
