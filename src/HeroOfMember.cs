/*
 * Shows one hero's head and name, and reports that hero's resKey through m_HeroClickCb when
 * clicked, if a callback is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HeroOfMember : MonoBehaviour
{

    public HeroHeadScript m_HeroHead;
    public Text m_TextHeroName;

    public UnityAction<int> m_HeroClickCb;

    /// <summary>
    /// Stays -1 until SetHero runs, so a click before then passes -1.
    /// </summary>
    int m_HeroId = -1;

    void Start()
    {

    }

    public void SetHero(HeroModel hm)
    {
        m_HeroHead.SetHero(hm);
        m_TextHeroName.text = hm.name;
        m_HeroId = hm.resKey;
    }

    public void ClickOnHero()
    {
        if (m_HeroClickCb != null)
        {
            m_HeroClickCb(m_HeroId);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
