/*
 * Shows a hero star upgrade: the hero's head, class icon and border in the current, target and NL
 * slots. It draws a row of five stars for the current star count and one for the count plus one,
 * and shows the hero's soul count against GGDataBase.getStar for the current star. upgradeSao
 * sends upgradeHeroNew for the hero and closes the popup at once, without waiting for a reply.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSaoUpgrade : GameStateListener
{
    [SerializeField]
    Image Avatar1;

    [SerializeField]
    Image Avatar2;

    [SerializeField]
    Image classHero1;

    [SerializeField]
    Image classHero2;

    [SerializeField]
    Image border1;

    [SerializeField]
    Image border2;

    [SerializeField]
    Image AvatarNL;

    [SerializeField]
    Image classHeroNL;

    [SerializeField]
    Image borderNL;
    //stars texture
    [SerializeField]
    Image star1;

    [SerializeField]
    Image star2;

    [SerializeField]
    Image star3;

    [SerializeField]
    Image star4;

    [SerializeField]
    Image star5;
    //target stars
    [SerializeField]
    Image x_star1;

    [SerializeField]
    Image x_star2;

    [SerializeField]
    Image x_star3;

    [SerializeField]
    Image x_star4;

    [SerializeField]
    Image x_star5;

    [SerializeField]
    Text number_Hon;

    public int IdHero = 0;

    HeroModel heroNow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void fillData(HeroModel data)
    {
        heroNow = data;
        Avatar1.sprite = Util.getSpriteHeroHead(heroNow.resKey);
        Avatar2.sprite = Util.getSpriteHeroHead(heroNow.resKey);
        AvatarNL.sprite = Util.getSpriteHeroHead(heroNow.resKey);
        classHero1.sprite = Util.getClassType(heroNow.classType);
        classHero2.sprite = Util.getClassType(heroNow.classType);
        border1.sprite = Util.getHeroBorder(heroNow.classType);
        border2.sprite = Util.getHeroBorder(heroNow.classType);
        borderNL.sprite = Util.getHeroBorder(heroNow.classType);

        //show current hero's star
        System.Collections.Generic.List<Image> starList1 = new System.Collections.Generic.List<Image>();
        starList1.Add(star1);
        starList1.Add(star2);
        starList1.Add(star3);
        starList1.Add(star4);
        starList1.Add(star5);
        int starNum1 = heroNow.star;

        // All five stars are reset to off before the first starNum1 are turned on, so a hero with
        // 3 stars shows 3 on and 2 off, and the target row then shows 4 on.
        for(int i = 0; i < 5; i++)
            starList1[i].sprite = Util.createSprite("Images/Common/Icon/star_off");

        for (int i = 0; i < starNum1; i++)
            starList1[i].sprite = Util.createSprite("Images/Common/Icon/star_on");

        //show target hero's star
        System.Collections.Generic.List<Image> starList2 = new System.Collections.Generic.List<Image>();
        starList2.Add(x_star1);
        starList2.Add(x_star2);
        starList2.Add(x_star3);
        starList2.Add(x_star4);
        starList2.Add(x_star5);
        int starNum2 = heroNow.star + 1;

        for (int i = 0; i < 5; i++)
            starList2[i].sprite = Util.createSprite("Images/Common/Icon/star_off");

        for (int i = 0; i < starNum2; i++)
            starList2[i].sprite = Util.createSprite("Images/Common/Icon/star_on");

        //show number hon kho thuc
        int val1 = UserModel.getInstance().getHeroSoul(heroNow.resKey).soul;
        int val2 = GGDataBase.getInstanse().getStar(heroNow.star);
        number_Hon.text = string.Empty + val1 + "/" + val2;
    }

    public void upgradeSao()
    {
        GGHttpRequest.getInstance().upgradeHeroNew(heroNow.id);
        Destroy(gameObject);
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
