/*
 * Fills one hero card on an attack screen. initData reads the hero's name and class from
 * GGDataBase to pick the icon, class badge and background. It shows Img_Mahoa only when
 * UserModel's record of the hero has starOver above zero, and it hides the whole card when idHero
 * is not positive. resetCardMe returns the card to a placeholder state with hidden labels;
 * initData shows them again, while initData2 fills the same sprites and name without showing
 * anything again. setHp, setDead and setChiso update the card afterwards, and onClickHero toggles
 * the stats panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardHeroAttackScript : MonoBehaviour
{
	public Image Img_IconHero;
	public Image Img_ClassHero;
    public Image Img_Mahoa;
	public Image Img_ProgessHp;
	public Image Img_bgr;
    public Image Img_Dead;
	private int heroId;
    public Text name;
    public OnPublicDataCallback onItemClickCallback;
    public object data;

    public GameObject obj_InfoHero;
    [SerializeField]
    private UnityEngine.UI.Text m_TextCong;

    [SerializeField]
    private UnityEngine.UI.Text m_TextThu;

    [SerializeField]
    private UnityEngine.UI.Text m_TextMau;

    [SerializeField]
    private UnityEngine.UI.Text m_TextNo;

    [SerializeField]
    private UnityEngine.UI.Text m_TextBao;

    [SerializeField]
    private UnityEngine.UI.Text m_TextPhongbao;

    [SerializeField]
    private UnityEngine.UI.Text m_TextChinhxac;

    [SerializeField]
    private UnityEngine.UI.Text m_TextNetranh;
    /// <summary>
    /// Tracks whether panelInfo is shown; onClickHero flips it together with the panel, and
    /// initData and initData2 hide the panel without changing this flag.
    /// </summary>
    public bool showInfo = false;
    public GameObject panelInfo;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    public void onClickHero()
    {
        if (showInfo)
        {
            Util.hideGo(panelInfo);
            showInfo = false;
        }
        else
        {
            Util.showGo(panelInfo);
            showInfo = true;
        }

    }
	/// <summary>
	/// Fill is currentHp divided by maxHp as floats, e.g. 250 of 1000 gives 0.25.
	/// </summary>
	public void setHp(long currentHp, long maxHp)
	{
		Img_ProgessHp.fillAmount = (float)currentHp /(float)maxHp;
	}
    public void setDead(bool isDead)
    {
        if (isDead)
        {
            Util.showGo(Img_Dead.gameObject);
        }else
        {
            Util.hideGo(Img_Dead.gameObject);
        }
    }
    /// <summary>
    /// Placeholder sprites come from fixed paths. The fill is zeroed and the class badge,
    /// Img_Mahoa, name and stats panel are hidden, so a later initData2 leaves those hidden.
    /// </summary>
    public void resetCardMe()
    {
        Img_IconHero.sprite = Util.createSprite("Images/PvpScene/hero_sp");
        Img_bgr.sprite = Util.createSprite("Images/Common/Background/card_bgr_6");
        Img_ClassHero.gameObject.SetActive(false);
        Util.hideGo(Img_ClassHero.gameObject);
        Util.hideGo(Img_Mahoa.gameObject);
        Img_ProgessHp.fillAmount =0;
        Util.hideGo(name.gameObject);
        Util.hideGo(panelInfo);
    }

    /// <summary>
    /// Each value is written as its decimal text into the matching label, in parameter order.
    /// </summary>
    public void setChiso(long atk , long def , long hp , long no , long bao , long phongbao , long chinhxac , long netranh)
    {
        m_TextCong.text = "" + atk;
        m_TextThu.text = "" + def;
        m_TextMau.text = "" + hp;
        m_TextNo.text = "" + no;
        m_TextBao.text = "" + bao;
        m_TextPhongbao.text = "" + phongbao;
        m_TextChinhxac.text = "" + chinhxac;
        m_TextNetranh.text = "" + netranh;
    }
	/// <summary>
	/// Unlike initData, nothing hidden by resetCardMe is shown again here and starOver is not
	/// checked, so Img_Mahoa keeps whatever state it had.
	/// </summary>
	public void initData2(CardMiniModel card)
	{
        data = card;
		int idHero = card.idHero;
		heroId = idHero;
		if(idHero > 0)
		{
		    int classOfHero = GGDataBase.getInstanse().getHero(heroId).classType;

		    name.text = GGDataBase.getInstanse().getHero(heroId).name;
		    Img_IconHero.sprite = Util.getSpriteHeroCard(heroId);
		    Img_ClassHero.sprite = Util.getClassType(classOfHero);
            Img_bgr.sprite = Util.getSpriteBgrClassType(classOfHero);
		    var heroModel = UserModel.getInstance().getHero(heroId);
		    // Both branches hide panelInfo, so a freshly filled card always starts with its stats
		    // panel closed.
		    if (showInfo)
            {
                Util.hideGo(panelInfo);
            }
            else
            {
                Util.hideGo(panelInfo);
            }
		}
		else
		{
			this.gameObject.SetActive(false);
			Img_ClassHero.gameObject.SetActive(false);
			Util.hideGo(Img_Mahoa.gameObject);
		}
	}

    public void initData(CardMiniModel card)
    {
        data = card;
        int idHero = card.idHero;
        heroId = idHero;
        if (idHero > 0)
        {
            // These objects may have been hidden by resetCardMe, so they are shown again before
            // being filled.
            Img_ClassHero.gameObject.SetActive(true);
            Util.showGo(Img_ClassHero.gameObject);
            Util.showGo(Img_Mahoa.gameObject);
            Util.showGo(name.gameObject);
            int classOfHero = GGDataBase.getInstanse().getHero(heroId).classType;

            name.text = GGDataBase.getInstanse().getHero(heroId).name;
            Img_IconHero.sprite = Util.getSpriteHeroCard(heroId);
            Img_ClassHero.sprite = Util.getClassType(classOfHero);
            Img_ClassHero.gameObject.SetActive(true);
            Img_bgr.sprite = Util.getSpriteBgrClassType(classOfHero);
            var heroModel = UserModel.getInstance().getHero(heroId);
            if (showInfo)
            {
                Util.hideGo(panelInfo);
            }
            else
            {
                Util.hideGo(panelInfo);
            }

            // starOver comes from UserModel's record of the hero rather than from GGDataBase.
            if (heroModel.starOver > 0)
            {
                Util.showGo(Img_Mahoa.gameObject);
            }
            else
            {
                Util.hideGo(Img_Mahoa.gameObject);
            }
        }
        else
        {
            // A card with no hero, meaning idHero 0 or below, is switched off entirely, along with
            // its class badge and Img_Mahoa.
            this.gameObject.SetActive(false);
            Img_ClassHero.gameObject.SetActive(false);
            Util.hideGo(Img_Mahoa.gameObject);
        }
    }
}
