/*
 * Renders one hero row in three modes over the same set of UI references. fillData shows combat
 * stats, a skin-aware avatar, the battle flag and a five-image star bar. fillDataSoul and
 * fillDataSoulNotCallHero hide stats and stars and show the soul count instead, differing only in
 * the call button. Each mode stores the model in data and its resKey in heroId, which onClick and
 * callHero later use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardHeroItemScript : GameStateListener {
	public object data;
	public OnPublicDataCallback onItemClickCallback;
	public OnPublicDataCallback onCallHeroCallBack;
	[SerializeField] private Text NameHero;
	[SerializeField] private Text Attack;
	[SerializeField] private Text Defend;
	[SerializeField] private Text Hp;
	[SerializeField] private Text Mana;
	[SerializeField] private Image Atk;
	[SerializeField] private Image Def;
	[SerializeField] private Image Hps;
	[SerializeField] private Image Manas;
	[SerializeField] private Image Avatar;
	[SerializeField] private Image classHero;
	[SerializeField] private Image border;
	[SerializeField] private Image SupStar;
	[SerializeField] private Text SuperStar;
	[SerializeField] private Image star1;
	[SerializeField] private Image star2;
	[SerializeField] private Image star3;
	[SerializeField] private Image star4;
	[SerializeField] private Image star5;

	[SerializeField] private Text Soul;
	[SerializeField] private Image bgr;
	[SerializeField] private Button btnCall;
	public int heroId;

	[SerializeField] private Image m_flagActive;

	/// <summary>
	/// Forwards whatever is in data, null included, whenever a callback is set.
	/// </summary>
	public void onClick() {
		if(onItemClickCallback != null) {
			onItemClickCallback(data);
		}
	}

	/// <summary>
	/// Sends the soul-call request for heroId, then passes heroId to whichever view is present: the
	/// PieceSoul form if it is found under the main canvas, otherwise the PopupListHeroScript under
	/// the popup canvas.
	/// </summary>
	public void callHero() {
		GGHttpRequest.getInstance ().soulCallHero (heroId);
		Transform pieceSoul = Util.CanvasPanel.Find("Panel/PanelCenter/Form/PieceSoul");
		if (pieceSoul != null) {
			Util.showGo(pieceSoul.gameObject);
			CardSoulFormScript script = pieceSoul.GetComponent<CardSoulFormScript>();
			script.heroId = heroId;
			Debug.Log("Call Hero" + heroId);
		} else {
			Transform opListHero = Util.CanvasPopupPanel;
			PopupListHeroScript script = opListHero.GetComponentInChildren<PopupListHeroScript>();
			script.heroCall = heroId;
		}
	}

	public void fillDataSoul(HeroModel data, int index) {
		this.data = data;
		heroId = data.resKey;
		NameHero.text = data.name;
		Attack.gameObject.SetActive(false);
		Defend.gameObject.SetActive(false);
		Hp.gameObject.SetActive(false);
		Mana.gameObject.SetActive(false);
		star1.gameObject.SetActive(false);
		star2.gameObject.SetActive(false);
		star3.gameObject.SetActive(false);
		star4.gameObject.SetActive(false);
		star5.gameObject.SetActive(false);
		Soul.gameObject.SetActive(true);
		Soul.text = "Tàn hồn: " + data.soul + "";
		Atk.gameObject.SetActive(false);
		Def.gameObject.SetActive(false);
		Hps.gameObject.SetActive(false);
		Manas.gameObject.SetActive(false);
		int typeClass = data.classType;
		classHero.sprite = Util.getClassType(typeClass);
		// Border tier comes from the user's own record for this resKey (its stone_level), not from
		// the row's model.
		border.sprite = Util.getHeroBorder(UserModel.User.getHero(data.resKey).stone_level);
		Avatar.sprite = Util.getSpriteHeroHead(data.resKey);
		if (data.starOver == 0) {
			SupStar.gameObject.SetActive(false);
		} else {
			SupStar.gameObject.SetActive(true);
		}
		// Odd indexes get im_bgr3 and even ones get im_bgr2, striping the list; in C# a negative
		// index such as -1 gives -1 % 2 == -1, so it falls to im_bgr2.
		if (index % 2 == 1) {
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr3");
		}else{
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr2");
		}

		int temp = data.soul;
		int temp2 = data.resKey;
		// The button shows only with at least 10 soul and the hero not yet owned: soul 12 unowned
		// shows it, while soul 12 owned or soul 9 hides it.
		if(temp >= 10 && !UserModel.User.hasHero(temp2)){
			btnCall.gameObject.SetActive(true);
		}else{
			btnCall.gameObject.SetActive(false);
		}
	}

	public void fillDataSoulNotCallHero(HeroModel data, int index) {
		this.data = data;
		heroId = data.resKey;
		NameHero.text = data.name;
		Attack.gameObject.SetActive(false);
		Defend.gameObject.SetActive(false);
		Hp.gameObject.SetActive(false);
		Mana.gameObject.SetActive(false);
		star1.gameObject.SetActive(false);
		star2.gameObject.SetActive(false);
		star3.gameObject.SetActive(false);
		star4.gameObject.SetActive(false);
		star5.gameObject.SetActive(false);
		Soul.gameObject.SetActive(true);
		Soul.text = "Tàn hồn: " + data.soul + "";
		Atk.gameObject.SetActive(false);
		Def.gameObject.SetActive(false);
		Hps.gameObject.SetActive(false);
		Manas.gameObject.SetActive(false);
		int typeClass = data.classType;
		classHero.sprite = Util.getClassType(typeClass);
		border.sprite = Util.getHeroBorder(UserModel.User.getHero(data.resKey).stone_level);
		Avatar.sprite = Util.getSpriteHeroHead(data.resKey);
		if (data.starOver == 0) {
			SupStar.gameObject.SetActive(false);
		} else {
			SupStar.gameObject.SetActive(true);
		}
		if (index % 2 == 1) {
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr3");
		}else{
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr2");
		}
		
		int temp = data.soul;
		int temp2 = data.resKey;
		// Both branches hide btnCall, so rows bound here never offer the call action, whatever the
		// soul count.
		if(temp >= 10 && !UserModel.User.hasHero(temp2)){
			btnCall.gameObject.SetActive(false);
		}else{
			btnCall.gameObject.SetActive(false);
		}
	}



	public void fillData(HeroModel data, int index) {
		this.data = data;
		heroId = data.resKey;
		NameHero.text = data.name;
		// Attack, defense and HP strings are computed for the hero's current level_hero; Mana
		// shows the raw anger value.
		Attack.text = (data.getStrAtkPoint (data.level_hero)) + "";
		Defend.text = (data.getStrDefPoint (data.level_hero)) + "";
		Hp.text = (data.getStrHpPoint (data.level_hero)) + "";
		Mana.text = "" + (data.anger);
		Soul.gameObject.SetActive(false);
		int typeClass = data.classType;
		string pathStar = "Images/Common/Icon/";
		classHero.sprite = Util.getClassType(typeClass);
		border.sprite = Util.getHeroBorder(UserModel.User.getHero(data.resKey).stone_level);
		// A positive idSkin swaps the avatar for the skin's head; zero or a negative value uses
		// the base hero head.
		if (data.idSkin > 0) {
			Avatar.sprite = Util.getSpriteHeadHeroSkin(data.idSkin);
		} else {
			Avatar.sprite = Util.getSpriteHeroHead(data.resKey);
		}
		// The SupStar badge is visible exactly when starOver is non-zero; SuperStar below shows
		// that number.
		if (data.starOver == 0) {
			SupStar.gameObject.SetActive(false);
		} else {
			SupStar.gameObject.SetActive(true);
		}

		// battle flag
		if(data.isBattle) {
			Util.showGo(m_flagActive.gameObject);
		} else {
			Util.hideGo(m_flagActive.gameObject);
		}

		// data.star must lie in 0..5 because ilStar holds five images; with star 3, star1 to star3
		// get star_on and star4 to star5 get star_off.
		List<Image> ilStar = new List<Image> ();
		ilStar.Add (star1);
		ilStar.Add (star2);
		ilStar.Add (star3);
		ilStar.Add (star4);
		ilStar.Add (star5);
		int STAR_NUM = data.star;
		for (int i = 0; i < STAR_NUM; i ++) {
			Image im = ilStar [i];
			im.sprite = Util.createSprite(pathStar + "star_on");
		}
		for (int i = STAR_NUM; i < 5; i ++) {
			Image im = ilStar [i];
			im.sprite = Util.createSprite(pathStar + "star_off");
		}
		SuperStar.text = data.starOver + "";
		if (index % 2 == 1) {
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr3");
		}else{
			bgr.sprite = Util.createSprite("Images/Common/Background/im_bgr2");
		}
	}

	void Start () {

	}

	void Update () {

	}
}
