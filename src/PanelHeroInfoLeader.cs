/*
 * Shows the stats of the hero last selected on the formation board and lets the user delete that
 * hero. SetHero records the hero id, fills the labels and shows the delete button; Reset puts
 * placeholders back and hides it. Deleting removes the card with that id from PanelFormationLeader
 * and then resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroInfoLeader : MonoBehaviour
{

    public Text labelAtk;
    public Text labelHp;
    public Text labelDef;
    public Text labelAnger;
    public Text labelChinhXac;
    public Text labelNeTranh;
    public Text labelBaoKich;
    public Text labelPhongBao;
    public Text labelHeroName;
    public Text labelLucChien;
    public HeroHeadScript m_HeroHead;
    public PanelFormationLeader m_PanelFormation;
    public GameObject m_GoButtonDelete;

    /// <summary>
    /// Stays -1 while nothing is shown; ButtonDeleteClick acts only on a non-negative id.
    /// </summary>
    [HideInInspector]
    public int m_HeroId = -1;

    public void SetHero(HeroModel mHero)
    {
        m_HeroId = mHero.resKey;

        labelHeroName.text = mHero.name;
        m_HeroHead.SetHero(mHero.resKey);
        labelLucChien.text = "LC: " + mHero.getLucChien();

        labelAtk.text = string.Empty + mHero.atk;
        labelHp.text = string.Empty + mHero.hp;
        labelDef.text = string.Empty + mHero.def;
        labelAnger.text = string.Empty + mHero.anger;
        labelChinhXac.text = string.Empty + mHero.accurate;
        labelNeTranh.text = string.Empty + mHero.flee;
        labelBaoKich.text = string.Empty + mHero.crit;
        labelPhongBao.text = string.Empty + mHero.block;
        m_GoButtonDelete.SetActive(true);
    }

    public void Reset()
    {
        m_HeroId = -1;
        labelHeroName.text = "--";
        m_HeroHead.SetHero(null);
        labelLucChien.text = "LC: --";
        labelAtk.text = "0";
        labelHp.text = "0";
        labelDef.text = "0";
        labelAnger.text = "0";
        labelChinhXac.text = "0";
        labelNeTranh.text = "0";
        labelBaoKich.text = "0";
        labelPhongBao.text = "0";
        m_GoButtonDelete.SetActive(false);
    }

    void Start()
    {
        Reset();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonDeleteClick()
    {
        if (m_HeroId >= 0)
        {
            m_PanelFormation.RemoveHero(m_HeroId);
            Reset();
        }
    }
}
