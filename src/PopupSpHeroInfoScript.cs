/*
 * Shows the support hero's details in a popup. showYourself instantiates the prefab and calls
 * fillData straight away. fillData reads UserModel.User.heroSupport and fills the icon, name,
 * class, owner name, star row and over-star badge. Start then plays the show tween and puts
 * placeholder text in the labels only when fillData never ran.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupSpHeroInfoScript : GameStateListener
{
    private bool m_HasFillData;

    [SerializeField]
    private HeroUIScript m_heroSp;
    [SerializeField]
    private Text m_heroName;
    [SerializeField]
    private Text m_userSp;
    [SerializeField]
    private Text m_lucchien;
    [SerializeField]
    private List<Image> m_lstStar;
    [SerializeField]
    private Image m_evil;
    [SerializeField]
    private Text m_txt_evil;
    [SerializeField]
    private Image m_class;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<TweenPopup>().onShow();

        // fillData runs right after Instantiate, before Unity calls Start, so this flag keeps the
        // placeholders from overwriting the real data.
        if (!m_HasFillData)
        {
            m_txt_evil.text = "0";
            m_heroName.text = "--";
            m_userSp.text = "--";
            m_lucchien.text = "--";
            m_evil.gameObject.SetActive(false);
        }
    }

    public void closeClick()
    {
        GameObject.Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {}

    private void fillData()
    {
        this.m_HasFillData = true;
        // Icon, name and class come from the database entry for the support hero's id, while star
        // values come from the owner's own hero list below.
        HeroModel mHero = GGDataBase.getInstanse().getHero(UserModel.User.heroSupport.idHero);
        m_heroSp.setItemAllTexture(6, mHero.id);
        m_heroName.text = mHero.name;
        m_class.sprite = Util.getClassType(mHero.classType);
        pbdson.UserData userLastPvpData = UserModel.User.heroSupport.userData;
        List<HeroModel> lstHero = new List<HeroModel>();
        for (int i = 0; i < userLastPvpData.aHero.Count; i++)
        {
            pbdson.PbHero hero = userLastPvpData.aHero[i];
            HeroModel mHerotmp = HeroModel.parse(hero);
            lstHero.Add(mHerotmp);
        }
        string userName = userLastPvpData.name;
        Debug.Log("USERDATA: "+ lstHero.Count);
        m_userSp.text = "" + userName;

        HeroModel mHeroLuc = new HeroModel();
        // Keeps the last hero whose id matches; when none matches, the empty HeroModel made above
        // is used.
        for(int i = 0; i < lstHero.Count; i++)
        {
            if(lstHero[i].id == UserModel.User.heroSupport.idHero)
                mHeroLuc = lstHero[i];
        }
        Debug.Log("SCREEN NAME: " + userLastPvpData);
        m_lucchien.text = "LC: " + mHeroLuc.getLucChien();

        int numStarOn = mHeroLuc.star;
        // Resets all five stars to off, then lights the first star count of them; for example,
        // star 3 lights entries 0 to 2 and leaves 3 and 4 off. m_lstStar needs at least five
        // entries and star must not exceed five.
        for (int i = 0; i < 5; i++)
        {
            m_lstStar[i].sprite = Util.createSprite("Images/Common/Icon/star_off");
        }
        for (int i = 0; i < numStarOn; i++)
        {
            m_lstStar[i].sprite = Util.createSprite("Images/Common/Icon/star_on");
        }
        int starOver = mHeroLuc.starOver;
        // A starOver of 0 hides the badge; any other value shows it with the number.
        if (starOver == 0)
            m_evil.gameObject.SetActive(false);
        else
        {
            m_evil.gameObject.SetActive(true);
            m_txt_evil.text = "" + starOver;
        }
    }

    public static void showYourself()
    {
        GameObject popup = (GameObject)GameObject.Instantiate(Util.createPrefab("Prefabs/Common/PopupSpHeroInfo"));
        popup.transform.SetParent(Util.CanvasPopupPanel);

        PopupSpHeroInfoScript script = popup.GetComponent<PopupSpHeroInfoScript>();
        script.fillData();
    }
}
