/*
 * Runs the PvP screen: finding an opponent, showing both teams, starting a fight and taking in its
 * outcome. Buttons check strength, and silver for a new search, before they send a request. Server
 * replies arrive in ProcessKEvent, which fills PvpModel, BattleModel, PvpResultModel and
 * UserModel.User. contentFirst is the search panel and contentSecond the opponent panel filled by
 * fillData. While the auto-mode popup from pvpAuto is open, replies go to it instead of switching
 * panels or scenes. Update counts down the support-hero cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using System;

public class PvpScene : GameStateListener
{
	//Top
	public GameObject contentFirst;
	public GameObject contentSecond;

	public Text labelLvlMe;
	public Text labelLvlEnemy;

	public Image iconRankMe;
	public Image iconRankEnemy;

	public Text labelNameMe;
	public Text labelNameEnemy;

	public Text labelClanMe;
	public Text labelClanEnemy;

	//C Bottom
	public Image[] heroIconMe;
	public Image[] classHeroMe;
	public Image[] heroIconEnemy;
	public Image[] classHeroEnemy;
	public Image[] boderMe;
	public Image[] boderEnemy;
	public Image[] mahoaMe;
	public Image[] mahoaEnemy;

	//Reward
	public Text labelTrophyAdd;
	public Text labelSilverAdd;
	public Text labelTrophySub;

	public Text labelSilver;

	//HeroSp
	public Image heroIconSP;
	public Image borderHeroSP;
	public Toggle togSp;

	//Self
	public Text silverMe;

	public Text lbLCMe;
	public Text lbLCEnemy;

	public Text fTL;
	public Text lTL;

	public Text lbCupMe;
	public Text lbCupEnemy;

	/// <summary>
	/// Null until pvpAuto opens the auto-mode popup, and that null check decides whether replies
	/// update this scene or go to the popup.
	/// </summary>
	GameObject popupAutoPvp;

	public override void ProcessKEvent (int actionId , byte[] data)
	{
		base.ProcessKEvent (actionId, data);

		if (actionId == XConstant.ACT_TOAST) {
			CommonVector data1 = GGHttpRequest.parse<CommonVector> (data);
			string Content = data1.aString [0];
			// In auto mode a no-opponent message makes the popup search again, so auto mode keeps
			// retrying.
			if (Content.Equals ("Không tìm được đối thủ") && popupAutoPvp != null) {
				popupAutoPvp.GetComponent<PopupPvpAutoMode>().find();
			}
		}
		else if (actionId == XConstant.PVP_FIND) {
			// The old opponent is reset before the new reply is parsed into the singleton.
			PvpModel.resetData ();
			CommonVector data1 = GGHttpRequest.parse<CommonVector> (data);

			PvpModel.getInstance ().parse (data1);

			if (popupAutoPvp == null) {
				if (!contentSecond.activeSelf) {
					contentSecond.SetActive (true);
					contentFirst.SetActive (false);
				}
				fillData ();
			} else {
				popupAutoPvp.GetComponent<PopupPvpAutoMode>().CheckCondition();
			}
		} else if (actionId == XConstant.PVP_BATTLE) {
			PbBattleInfo battleInfo = GGHttpRequest.parse <PbBattleInfo> (data);

			BattleModel.resetData (true);
			BattleModel.getInstance ().parseData (battleInfo);
			BattleModel.getInstance ().backScene = "PvpScene";

			// With the toggle on, the support hero counts as used: idHero -1 hides the toggle in
			// fillData and lets Update run the cooldown display.
			if (togSp.isOn) {
				UserModel.User.heroSupport.idHero = -1;
				UserModel.User.heroSupport.ownerHero = string.Empty;
			}

			BattleModel.getInstance ().nameTeam2 = PvpModel.getInstance ().name;
			if (popupAutoPvp == null) {
				LoadScene ("BattleScene", false);
			}
		} else if (actionId == XConstant.PVP_RESULT) {
			// -1 ends the shield, so the shield warning in Start, which needs a value above 0,
			// won't show.
			UserModel.getInstance ().countDownShield = -1;
			PvpResultModel.getInstance ().isShow = true;

			// aLong by index: 0 silver, 1 trophy, 2 uydanh, 3 strength, 4 strengthCD, 5 level and
			// 6 exp for the player, then 7 to 10 silver, cup, sao and exp for the result. A reply
			// with fewer than 11 values throws.
			CommonVector data1 = GGHttpRequest.parse<CommonVector> (data);
			UserModel.User.baseInfo.silver = data1.aLong [0];
			UserModel.User.baseInfo.trophy = (int) data1.aLong [1];
			UserModel.User.baseInfo.uydanh = (int) data1.aLong [2];
			UserModel.User.baseInfo.strength = (int) data1.aLong [3];
			UserModel.User.baseInfo.strengthCD = (int) data1.aLong [4];
			UserModel.User.baseInfo.level = (int) data1.aLong [5];
			UserModel.User.baseInfo.exp = (int) data1.aLong [6];
			PvpResultModel.getInstance ().silver = (int) data1.aLong [7];
			PvpResultModel.getInstance ().cup = (int) data1.aLong [8];
			PvpResultModel.getInstance ().sao = (int) data1.aLong [9];
			PvpResultModel.getInstance ().exp = (int) data1.aLong [10];
			// attacked set to true makes Start hide the opponent panel the next time, since that
			// opponent has been fought.
			PvpModel.getInstance ().attacked = true;
			PvpModel.getInstance ().pvpType = 0;
			// isShow set above makes Start open PopupPvp when this scene is loaded again.
			if (popupAutoPvp == null) {
				LoadScene ("BattleScene", false);
			} else {
				popupAutoPvp.GetComponent<PopupPvpAutoMode>().ShowResult(BattleResultModel.getInstance().result);
				// In auto mode the scene stays loaded, so the silver label on the search panel is
				// refreshed here.
				contentFirst.GetComponent<FindBattle>().labelSilverMe.text = Util.FormatVan(UserModel.User.baseInfo.silver);
			}
		}
		else if (actionId == XConstant.SP_HERO_INFOR) {
			UserModel.User.heroSupport.userData = GGHttpRequest.parse<UserData> (data);
		}
		else if (actionId == XConstant.ITEM_UONG_RUOU) {
			CommonVector data1 = GGHttpRequest.parse<CommonVector> (data);
			Debug.Log("AAA: " + (int) data1.aLong[0]);
			Debug.Log("BBB: " + (int) data1.aLong[1]);
			// aLong[0] is the new strength and aLong[1] its cooldown. Item 8, the same id
			// showPopChienLuc uses as ruouId, then loses one from its local count.
			UserModel.getInstance().baseInfo.strength = (int)data1.aLong[0];
			UserModel.getInstance().baseInfo.strengthCD = (int) data1.aLong[1];
			Toast.show("Uống rượu thành công");
			useItemDone(8);
		}
	}

	void Start ()
	{
		// Bag items are fetched only if not yet loaded, because useItemDone and showPopChienLuc
		// read counts through getItemUse.
		if (!UserModel.getInstance().getAllItemUse) {
			GGHttpRequest.Http.getTuiDo();
		}
		// Revenge mode always opens the opponent panel. Otherwise that panel opens only for an
		// opponent found but not yet fought (attacked false and a name set); if not, it is hidden.
		if (PvpModel.getInstance ().pvpType == PvpModel.PVP_REVENGER) {
			contentSecond.SetActive (true);
			contentFirst.SetActive (false);
			fillData ();
			labelSilver.text = Util.FormatThreeDot(GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level));
		}  else {
			if (!PvpModel.getInstance ().attacked && PvpModel.getInstance ().name != null) {
				contentSecond.SetActive (true);
				contentFirst.SetActive (false);
				fillData ();
			} else {
				contentSecond.SetActive (false);
			}

			labelSilver.text = Util.FormatThreeDot(GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level));

			// The support toggle is reset here only, not in revenge mode.
			togSp.isOn = false;
		}

		// A positive countDownShield means a shield is active, and the player is warned that
		// fighting loses it.
		if (UserModel.getInstance ().countDownShield > 0) {
			PopupConfirm.showYourSelf ("Thách đấu sẽ làm mất khiên bảo vệ của bạn", "Đóng", string.Empty, null, null, null, null );
		}

		// Back from a fight whose result came (PVP_RESULT): its popup, until closed.
		if (PvpResultModel.getInstance ().isShow) {
			Util.createPrefabWithParent ("Prefabs/PvpScene/PopupPvp", Util.CanvasPopupPanel).GetComponent<PopupPvp> ().initDataPvp ();
		}
	}

	public void fillData ()
	{
		PvpModel pvpModel = PvpModel.getInstance ();

		labelLvlEnemy.text = string.Empty + Util.getRankNumber(pvpModel.level);
		iconRankEnemy.sprite = Util.getRankIcon (pvpModel.level, false);
		labelNameEnemy.text = pvpModel.name;


		labelLvlMe.text = string.Empty + Util.getRankNumber(UserModel.getInstance ().rankCup);
		iconRankMe.sprite = Util.getRankIcon (UserModel.getInstance ().rankCup, false);
		labelNameMe.text = UserModel.User.baseInfo.screenname;
		silverMe.text = Util.FormatVan (UserModel.User.baseInfo.silver);

		// Shows --- when there is no clan or no clan name. An empty but non-null name assigns
		// nothing and leaves the label's earlier text.
		if (UserModel.getInstance ().userClan == null) {
			labelClanMe.text = "Liên minh: ---";
		} else {
			if (UserModel.getInstance ().userClan.clanname == null) {
				labelClanMe.text = "Liên minh: ---";
			} else {
				if (UserModel.getInstance ().userClan != null && UserModel.getInstance ().userClan.clanname.Length > 0) {
					labelClanMe.text = "Liên minh: " + UserModel.getInstance ().userClan.clanname;
				}
			}
		}

		if (pvpModel.clanName != null && pvpModel.clanName.Length > 0) {
			labelClanEnemy.text = "Liên minh: " + pvpModel.clanName;
		} else {
			labelClanEnemy.text = "Liên minh: ---";
		}

		lbLCMe.text = "LC: " + Util.FormatThreeDot(pvpModel.lcMe);
		lbLCEnemy.text = "LC: " + Util.FormatThreeDot(pvpModel.lcEnemy);

		// An enemy LC of 0 is shown as --- instead of 0.
		if (pvpModel.lcEnemy == 0) {
			lbLCEnemy.text = "LC: ---";
		} 

		// All slots are first reset to the empty icon with class badges hidden, so unfilled slots
		// look empty. These loops index both sides with one array's length, so paired arrays must
		// be the same size.
		for (int i = 0; i < heroIconMe.Length; i++) {
			heroIconEnemy [i].sprite = Util.createSprite ("Images/Common/Icon/item_none");
			heroIconMe [i].sprite = Util.createSprite ("Images/Common/Icon/item_none");
		}

		for (int i = 0; i < classHeroEnemy.Length; i++) {
			Util.hideGo (classHeroEnemy [i].gameObject);
			Util.hideGo (classHeroMe [i].gameObject);
		}

		for (int i = 0; i < pvpModel.heroId.Length; i++) {
			// Enemy ids of 0 or below mark empty slots. Filled enemy slots always get border level
			// 0.
			if (pvpModel.heroId [i] > 0) {
				heroIconEnemy [i].sprite = Util.getSpriteHeroHead (pvpModel.heroId [i]);
				Util.showGo ( classHeroEnemy [i].gameObject);
				classHeroEnemy [i].sprite = Util.getClassType (GGDataBase.DB.getHero (pvpModel.heroId [i]).classType);
				boderEnemy [i].sprite = Util.getHeroBorder(0);
			}
		}

		List<HeroModel> heroBattle = UserModel.getInstance ().getHeroBattle (false);
		// Own heroes fill slots in team order: idSkin > 0 picks the skin head, otherwise resKey is
		// used. The border follows stone_level, and mahoaMe shows only when starOver > 0.
		for (int i = 0; i < heroBattle.Count; i++) {
			if (heroBattle [i].idSkin > 0) {
				heroIconMe [i].sprite = Util.getSpriteHeadHeroSkin(heroBattle[i].idSkin);
			} else {
				heroIconMe [i].sprite = Util.getSpriteHeroHead (heroBattle [i].resKey);
			}
			boderMe [i].sprite = Util.getHeroBorder (heroBattle [i].stone_level);

			Util.showGo (classHeroMe [i].gameObject);
			classHeroMe [i].sprite = Util.getClassType (GGDataBase.DB.getHero (heroBattle [i].resKey).classType);

			if (heroBattle [i].starOver > 0) {
				Util.showGo (mahoaMe [i].gameObject);
			} else {
				Util.hideGo (mahoaMe [i].gameObject);
			}
		}
			
		labelTrophyAdd.text = Util.FormatThreeDot(pvpModel.troyphyAdd);
		labelSilverAdd.text = Util.FormatVan(pvpModel.silverAdd);

		labelTrophySub.text = Util.FormatThreeDot(pvpModel.troyphySub);

		//SP HERO

		borderHeroSP.sprite = Util.getHeroBorder (0);

		// Below 0, e.g. -1 after use, hides the toggle, while 0 still shows it.
		if (UserModel.User.heroSupport.idHero < 0) {
			togSp.gameObject.SetActive (false);
		} else {
			togSp.gameObject.SetActive (true);
			heroIconSP.sprite = Util.getSpriteHeroHead (UserModel.User.heroSupport.idHero);
		}

		lbCupMe.text = string.Empty + pvpModel.cupPvpMe;
		lbCupEnemy.text = string.Empty + pvpModel.cupPvpEnemy;
	}

	public void useSp ()
	{
		// Only gives feedback: a toast for no clan, or for a clan with idHero <= 0, and nothing
		// otherwise.
		if (UserModel.getInstance ().userClan == null) {
			Toast.show ("Bạn hãy vào liên minh để dùng tướng hỗ trợ", 1.5f);
		} else {
			if (UserModel.User.heroSupport.idHero <= 0) {
				Toast.show ("Bạn không có tướng hỗ trợ", 1.5f);
			}
		}
	}

	public void pvpChien ()
	{
		// Strength of 0 or below opens the refill popup instead of sending the battle request.
		if (UserModel.User.baseInfo.strength <= 0) {
			showPopChienLuc ();
		} 
		else
			GGHttpRequest.getInstance().pvpBattle(1, togSp.isOn);
	}

	public void pvpDaiChien ()
	{
	}

	public void pvpHuyetChien ()
	{
	}

	public void pvpNext ()
	{
		if (UserModel.User.baseInfo.strength <= 0) {
			showPopChienLuc ();
		}
		else
			GGHttpRequest.getInstance ().pvpFind ();
	}

	public void pvpFind ()
	{
		if (UserModel.User.baseInfo.strength <= 0) {
			showPopChienLuc ();
		} else {
			// Unlike pvpNext, a new search also needs enough silver for the level's cost. The test
			// is <=, so with a cost of 500, silver of exactly 500 passes.
			if (GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level) <= UserModel.User.baseInfo.silver) {
				GGHttpRequest.getInstance ().pvpFind ();
			} else {
				Toast.show ("Bạn không đủ bạc để khiêu chiến");
			}
		}
	}

	public void pvpAuto ()
	{
		// Both are needed: vip 5 at level 70 opens the popup, but vip 5 at level 69 gets the
		// notice.
		if (UserModel.getInstance ().baseInfo.vipId >= 5 && UserModel.getInstance ().baseInfo.level >= 70) {
			popupAutoPvp = PopupPvpAutoMode.ShowYourself ();
		} else {
			PopupConfirm.showYourSelf ("Yêu cầu Vip 5 trở lên và cấp 70 trở lên mới có thể tham gia.", "Đóng", string.Empty, null, null, null, null );
		}
	}

	void Update(){
		if (fTL == null || lTL == null) {
			return;
		}

		// Runs only while the support hero is spent (idHero -1). fTL shows when it is ready and
		// lTL shows the countdown.
		if (UserModel.User.heroSupport.idHero != -1) {
			return;
		}

		if (UserModel.User.heroSupport.timeCD > 0) {
			Util.hideGo (fTL.gameObject);
			Util.showGo (lTL.gameObject);

			// Seconds reported by Timer.calculatingTimePass are subtracted and the result clamped
			// at 0, which brings back fTL. E.g. 90 s left and 30 s passed leaves 60 s, shown as
			// mm/ss.
			long secondsPass = Timer.calculatingTimePass (UserModel.User.heroSupport.timeCD.TimeNow);
			if (secondsPass > 0) {
				UserModel.User.heroSupport.timeCD -= secondsPass;
				if (UserModel.User.heroSupport.timeCD <= 0) {
					UserModel.User.heroSupport.timeCD = 0;
					Util.showGo (fTL.gameObject);
					Util.hideGo (lTL.gameObject);
				}
				lTL.text = Timer.calculatingTimeDisplay (UserModel.User.heroSupport.timeCD.Time, "mm/ss", string.Empty, string.Empty, string.Empty);
			}
		}
	}

	public void supportInfor ()
	{
		// A clan is required. With a support hero, its owner data is requested only if not cached
		// (SP_HERO_INFOR stores it). Without one, an active cooldown opens the request popup that
		// calls confirmExternSupportCallback; otherwise the request message is offered directly.
		if (UserModel.getInstance ().userClan == null || UserModel.getInstance ().userClan.clanname == null) {
			Toast.show ("Bạn phải vào liên minh để sử dụng tướng hỗ trợ", 1.5f);
		} else {
			if (UserModel.User.heroSupport.idHero > 0) {
				if (UserModel.User.heroSupport.userData == null) {
					GGHttpRequest.getInstance ().getHeroSpInfor ();
				}
			} else {
				if (UserModel.User.heroSupport.timeCD > 0) {
					GameObject popSupport = Util.createPrefabWithParent ("Prefabs/PvpScene/Clan_PopupSupportRequest", Util.CanvasPopupPanel);
					Clan_PopupConfirm clan_Popup = popSupport.GetComponent<Clan_PopupConfirm> ();
					clan_Popup.callback = confirmExternSupportCallback;
				} else {
					createInput ();
				}
			}
		}
	}

	public void createInput ()
	{
		string txt = "Giúp tôi một tướng mạnh vào nhé!";
		PopupConfirm.showYourSelf (txt, "Xác nhận", "Hủy bỏ", delegate(object data) {
			GGHttpRequest.getInstance ().sendClanMessenger (-1, 1, txt);
		}, null, null, null);
		
	}

	public void confirmExternSupportCallback ()
	{
		// Asking during the cooldown needs at least 20 gold in the local count.
		if (UserModel.User.baseInfo.gold >= 20) {
			createInput ();
		} else {
			Toast.show ("Bạn cần có " + UIText.StringColor ( "20 vàng", "yellow" ) + " để xin hỗ trợ", 1.5f);
		}
	}

	public void useItemDone (int id , int numberUsed = 1)
	{
		ItemUseModel itemUseModel = UserModel.getInstance ().getItemUse (id);
		// Lowers the cached count by numberUsed and writes the model back.
		itemUseModel.count -= numberUsed;
		UserModel.getInstance ().setItemUse (itemUseModel);
	}

	public void showPopChienLuc ()
	{
		PopupConfirm.showYourSelf ("Bạn đã hết thể lực. Dùng rượu để tăng thể lực!"
		                           , "Đồng ý", "Đóng",
		                            new OnPublicDataCallback(delegate(System.Object obj){
			                               
				                               // A fresh model for id 8 is shown, taking its count
				                               // from a shallow copy of the owned item so the
				                               // cached model stays untouched. Confirming calls
				                               // UseRuou.
				                               ItemUseModel item10 = new ItemUseModel ();
				                               int ruouId = 8;
				                               item10.updateData (ruouId);
				                               ItemUseModel huyHieu = (ItemUseModel) UserModel.getInstance ().getItemUse (ruouId).ShallowCopy ();
					Debug.Log("SO LUONG: " + huyHieu.count);
				                               item10.count = huyHieu.count;
				                               PopupItemView.ShowYourself (item10, true, huyHieu.count, delegate(object data) {
												//use
					GGHttpRequest.getInstance().UseRuou();
				} , null, "Sử dụng", "Sử dụng x10");
			}), null, null, null);
	}

	public void showHelpCup ()
	{
		GameObject popup = Util.createPrefabWithParent ("Prefabs/PvpScene/PopupHelpCup", Util.CanvasPopupPanel);
	}
}
