/*
 * Lets a new player pick a starting hero and type a screen name, then sends both to the server.
 * Start clears the choice and hooks every hero button to onHeroClick, which records heroId and
 * lights only the matching button. onConfirm checks the choice and sends it, and the
 * UPDATE_SCREEN_NAME reply saves the name and avatar, adds that hero, puts it in battle slot 1 and
 * loads HomeScene.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;


public class BasicHeroScene : GameStateListener
{    
	[SerializeField]
	private BasicHeroScript[] m_Heroes;
	[SerializeField]
	private Image m_ImgHero;
	[SerializeField]
	private InputField m_IfName;

	public int heroId;
	public string name;


	public void onHelp()
	{
		// heroId stays 0 until a hero is clicked, so help does nothing before a choice is made.
		if (this.heroId > 0)
		{
			HeroInfoPopupScript.showYourSelf(GGDataBase.getInstanse().getHero(this.heroId), -1);
		}
	}

	public void onConfirm()
	{
		name = UIText.StripHTMLTags(m_IfName.text);
		// The hero is checked before the name, so with neither set only the hero toast shows.
		if (heroId == 0)
		{
			Toast.show("Bạn hãy chọn tướng đầu tiên!");
			return;
		}
		if (string.IsNullOrEmpty(name))
		{
			Toast.show("Bạn hãy nhập tên!");
			return;
		}

		GGHttpRequest.getInstance().updateScreenName(heroId, name);
	}

	public void onHeroClick(object data)
	{
		this.heroId = (int) data;
		foreach (var hero in m_Heroes)
		{
			hero.turnOff();
			
			if (hero.ID == heroId)
			{
				hero.turnOn();
			}
		}

		Util.showGo(m_ImgHero.gameObject);
		m_ImgHero.sprite = Util.getSpriteHeroCard(heroId);
	}

	// Event
	public override void ProcessKEvent(int eventId ,byte[] data)
	{
		base.ProcessKEvent (eventId, data);

		if (eventId == XConstant.UPDATE_SCREEN_NAME)
		{
			// This saves the name and heroId held when the reply arrives, which are the values set
			// by the last onConfirm unless they changed in between.
			UserModel.User.baseInfo.screenname = this.name;
			UserModel.User.baseInfo.idAvatar = this.heroId;

			HeroModel hero = UserModel.User.addHero(this.heroId);
			UserModel.User.setHeroToBattle(hero, 1);
			LoadScene("HomeScene", false);
		}
	}

	void Start()
	{

	    heroId = 0;
		name = string.Empty;
	
		foreach (var hero in m_Heroes)
		{
			hero.turnOff();
			hero.fillName();
			hero.onClickCallback = onHeroClick;
		}
		Util.hideGo(m_ImgHero.gameObject);
	}

	void Update ()
	{
	}
}
