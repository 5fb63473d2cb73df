/*
 * Shows a hero's stats before and after a training result and lets the player accept or cancel it.
 * showYourSelf instantiates the popup prefab, writes the result values into static fields and then
 * calls fillData. fillData reads those statics, so they must be written first. Accept sends a
 * request for heroNow, and the BOIDUONG_ACCEPT server event then closes the popup; cancel and
 * close destroy it directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUpPowerDoneScript : GameStateListener
{

    private int idHero;
    [SerializeField]
    private Text NameHero;
    [SerializeField]
    private Text NameClass;
    [SerializeField]
    private Image classHero;
    [SerializeField]
    private Image border;
    [SerializeField]
    private Image Avatar;
    [SerializeField]
    private Image BorderAva;
    [SerializeField]
    private Text m_TxtDamage;
    [SerializeField]
    private Text m_TxtDefense;
    [SerializeField]
    private Text m_TxtHp;
    [SerializeField]
    private Text m_TxtDamageNew;
    [SerializeField]
    private Text m_TxtDefenseNew;
    [SerializeField]
    private Text m_TxtHpNew;
	/// <summary>
	/// Static state shared by every instance, which showYourSelf overwrites on each show. atkOld,
	/// defOld and hpOld are not assigned in this class.
	/// </summary>
	public static int numberBd = 1;
	public HeroModel heroNow;
	public static int typeBoiduong;
	public static int hpOld;
	public static int defOld;
	public static int atkOld;
	public static int hpNew;
	public static int defNew;
	public static int atkNew;
	public static int totalAtk;
	public static int totalDef;
	public static int totalHp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void acceptBoiDuong()
    {
        // heroNow is set by fillData, so this relies on the popup having been filled first.
        GGHttpRequest.getInstance().acceptBoiduong(heroNow.id);
    }

    public void cancelBoiduong()
    {
        Destroy(gameObject);
    }

    public void closePopup()
    {
        Destroy(gameObject);
    }


    public static void showYourSelf(HeroModel hero, int type, int number, int newAtk, int newDef, int newHp, int totalAtk1, int totalDef1, int totalHp1)
    {
        GameObject gameObject = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroUpPowerDonePopup", Util.CanvasPopupPanel);
        typeBoiduong = type;
		numberBd = number;
        hpNew = newHp;
        defNew = newDef;
        atkNew = newAtk;
        totalAtk = totalAtk1;
        totalDef = totalDef1;
        totalHp = totalHp1;
		Debug.Log("HP: "+totalHp);
        HeroUpPowerDoneScript component = gameObject.GetComponent<HeroUpPowerDoneScript>();
        component.fillData(hero);
    }

    public void fillData(HeroModel data)
    {
        heroNow = data;
        NameHero.text = heroNow.name;
        int classType = heroNow.classType;
        NameClass.text = Util.getTextClassHero(classType);
        classHero.sprite = Util.getClassType(classType);
        BorderAva.sprite = Util.getSpriteBgrClassType(classType);
        if (heroNow.idSkin > 0)
        {
			Avatar.sprite = Util.getSpriteHeroSkin(heroNow.idSkin);
		} else
        {
			Avatar.sprite = Util.getSpriteHeroCard(heroNow.resKey);

		}
        // ex1 + atkOld cancels back to totalAtk, so the shown base equals the total whatever
        // atkOld holds. For example, totalAtk 500 and atkOld 450 give ex1 50 and a base of 500.
        int ex1 = totalAtk - atkOld;
        int ex2 = totalDef - defOld;
        int ex3 = totalHp - hpOld;
        int totalAtkBase = ex1 + atkOld;
        int totalDefBase = ex2 + defOld;
        int totalHpBase = ex3 + hpOld;
		m_TxtDamage.text = totalAtkBase + (string.Empty);
        // The new value shows the base together with the change: atkNew 20 gives 500+20 in green,
        // 0 gives 500, and -15 gives 500-15 with 15 in red. Defense and HP below follow the same
        // pattern.
        if(atkNew > 0)
        {
            m_TxtDamageNew.text = totalAtkBase + "+" + UIText.StringColor(atkNew + (string.Empty), "green");
        }else if(atkNew == 0){
            m_TxtDamageNew.text = totalAtkBase + (string.Empty);
        }else{
            m_TxtDamageNew.text = totalAtkBase + "-" + UIText.StringColor(-atkNew + (string.Empty), "red");
        }
		m_TxtDefense.text = totalDefBase + (string.Empty);
        if (defNew > 0)
        {
            m_TxtDefenseNew.text = totalDefBase + "+" + UIText.StringColor(defNew + (string.Empty), "green");
        }else if(defNew == 0){
            m_TxtDefenseNew.text = totalDefBase + (string.Empty);
        }else{
            m_TxtDefenseNew.text = totalDefBase + "-" + UIText.StringColor(-defNew + (string.Empty), "red");
        }
		m_TxtHp.text = totalHpBase + (string.Empty);
        if (hpNew > 0)
        {
            m_TxtHpNew.text = totalHpBase + "+" + UIText.StringColor(hpNew + (string.Empty), "green");
        }else if(hpNew == 0){
            m_TxtHpNew.text = totalHpBase + (string.Empty);
        }else{
            m_TxtHpNew.text = totalHpBase + "-" + UIText.StringColor(-hpNew + (string.Empty), "red");
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Closes the popup once the server confirms acceptance.
        if (eventId == XConstant.BOIDUONG_ACCEPT)
        {
            closePopup();
        }
    }
}
