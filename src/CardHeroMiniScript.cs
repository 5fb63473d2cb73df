/*
 * Fills a small hero card. initData picks the icon, class badge, border and background from the
 * hero's class in GGDataBase. It shows Img_Mahoa only when UserModel's record of the hero has
 * starOver above zero, and a non-positive idHero hides the whole card. onClick passes the stored
 * CardMiniModel to onItemClickCallback, and setHp, setCheck and setDead update the card later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardHeroMiniScript : MonoBehaviour
{
	public Image Img_IconHero;
	public Image Img_BorderHero;
	public Image Img_ClassHero;
	public Image Img_Mahoa;
	public Image Img_ProgessHp;
	public Image Img_bgr;
	public Image Img_Check;
	public Image Img_Dead;
	private int heroId;
	public OnPublicDataCallback onItemClickCallback;
	public object data;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void onClick()
	{
		if(onItemClickCallback != null)
		{
			onItemClickCallback.Invoke(data);
		}
	}
	
	public void setHp(long currentHp, long maxHp)
	{
		// A maxHp of zero leaves the previous fill in place instead of dividing; otherwise, e.g.,
		// 30 of 120 gives 0.25.
		if(maxHp != 0)
		{
			Img_ProgessHp.fillAmount = (float)currentHp /(float)maxHp;
		}
	}
	public void setCheck(bool isCheck)
	{
		if(isCheck)
		{
			Util.showGo(Img_Check.gameObject);
		}
		else
		{
			Util.hideGo(Img_Check.gameObject);
		}
	}
	public void setDead(bool isDead)
	{
		if(isDead)
		{
			Util.showGo(Img_Dead.gameObject);
		}else
		{
			Util.hideGo(Img_Dead.gameObject);
		}
	}
	
	public void initData(CardMiniModel card)
	{
		data = card;
		int idHero = card.idHero;
		heroId = idHero;
        // Nothing in this method turns the card's GameObject back on, so a card hidden by a
        // non-positive id stays inactive even after a later call with a real hero.
        if (idHero > 0)
        {
            int classOfHero = GGDataBase.getInstanse().getHero(heroId).classType;

            Img_IconHero.sprite = Util.getSpriteHeroCard(heroId);
            Img_ClassHero.sprite = Util.getClassType(classOfHero);
            Img_ClassHero.gameObject.SetActive(true);

            
            Img_BorderHero.sprite = Util.getHeroBorder(classOfHero);
            Img_bgr.sprite = Util.getSpriteBgrClassType(classOfHero);
            var heroModel = UserModel.getInstance().getHero(heroId);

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
            this.gameObject.SetActive(false);
            Img_ClassHero.gameObject.SetActive(false);
            Util.hideGo(Img_Mahoa.gameObject);
        }
	}
}
