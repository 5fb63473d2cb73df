/*
 * Drives the home screen's battle-hero slots and the support-hero panel from the shared
 * UserModel.User state. fillData sets up each HeroEquipScript slot, matches skins to each battle
 * hero, wires the click callbacks and then redraws the support panel; other scripts call it, and
 * it runs again after some server replies. Clicks send requests through GGHttpRequest, and the
 * replies return as events in ProcessKEvent, which updates the model and refills the view. The
 * equipInfo field carries the chosen slot from the add-slot click, through the hero picker
 * callback, to the HERO_EQUIP reply. Update counts the support cooldown down each frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using pbdson;

public class HSHeroesScript : GameStateListener {

	[SerializeField]
	private HeroEquipScript[] m_HeroEquip;

	void Start () {
	}

	[SerializeField] private HeroUIScript m_HeroSPUI;
	[SerializeField] private GameObject m_GoAdd;
	[SerializeField] private UnityEngine.UI.Text m_TxtSp;
	[SerializeField] private UnityEngine.UI.Text m_TxtTime;

	/// <summary>
	/// Values set by onUpdateMode: INFO without a clan, REQUEST with a clan, and LIST with a clan
	/// and a support hero.
	/// </summary>
	const int MODE_INFO = 0;
	const int MODE_REQUEST = 1;
	const int MODE_LIST = 2;

	int mode;

	/// <summary>
	/// Picks the support-hero action. With no clan (null, or an id of 0 or less) it shows a toast
	/// and stops. A held hero shows its info, fetching the owner data first if it is absent. A
	/// running cooldown opens the request popup; otherwise the request-message popup opens.
	/// </summary>
	public void onSpClick() {
		if (UserModel.User.userClan == null || UserModel.User.userClan.clanId <= 0) {
			Toast.show ("Bạn phải vào liên minh để bắt đầu sử dụng tướng hỗ trợ!", 1.5f);
			return;
		}
        

        if (UserModel.User.heroSupport.idHero > 0) {
			// Dang co tuong
			if (UserModel.User.heroSupport.userData == null) {
				// The reply comes back as SP_HERO_INFOR in ProcessKEvent, which stores the data
				// and opens the info popup, so this click does not open it.
				GGHttpRequest.Http.getHeroSupportInfo ();
				return;
			} else {
				PopupSpHeroInfoScript.showYourself ();
			}
		} else if (UserModel.User.heroSupport.timeCD > 0) {
			PopupClanSpRequest.showYourSelf ();
		} else {
			PopupClanReqMsg.showReqHeroSp ();
		}

	} 

	public void fillData() {
		//HERO CHIEN DAU
		List<HeroModel> listHeroBattle = UserModel.User.getHeroBattle();
		equipInfo = "default";
		for (int i = 0; i < m_HeroEquip.Length; i++) {
			HeroEquipScript heroEquipScript = m_HeroEquip [i];
			heroEquipScript.isMe = true;
			// Requires LEVEL_UNLOCK_HERO to hold an entry for every slot index in m_HeroEquip.
			heroEquipScript.levelUnlock = XConstant.LEVEL_UNLOCK_HERO [i];
			heroEquipScript.slotIndex = i;
			heroEquipScript.showLock ();

			// Slots past the number of battle heroes are empty and get the add button according to
			// the player's level.
			if (i < listHeroBattle.Count) {
				//hero da co
				HeroModel heroMe = listHeroBattle [i];
                // Rebuilds the hero's skin list from each non-null entry in dataSkin whose idHero
                // matches, so repeated fillData calls do not build up duplicates.
                heroMe.lstSkin.Clear();
                foreach (KeyValuePair<int, SkinModel> kvp in UserModel.User.dataSkin)
                {             
                    SkinModel skin = kvp.Value;
                    if (skin != null)
                    {
                        int heroId = skin.idHero;
                        if( heroMe.id == heroId)
                        {
                            heroMe.lstSkin.Add(skin);
                        }
                    }                   
                }
                if (heroMe.lstSkin != null)
                {
                    if (heroMe.lstSkin.Count > 0)
                    {
                        // idSkin becomes the id of the first skin with indexUsed == 1, and 0 if
                        // none has it. For example, skins with indexUsed 0 then 1 give the second
                        // skin's id.
                        for (int j = 0; j < heroMe.lstSkin.Count; j++)
                        {
                            SkinModel skinUsed = heroMe.lstSkin[j];
                            if (skinUsed.indexUsed == 1)
                            {
                                Debug.Log("BBB");
                                heroMe.idSkin = skinUsed.id;
                                break;
                            }
                            else
                            {
                                Debug.Log("CCC");
                                heroMe.idSkin = 0;
                            }
                        }
                    }
                    else
                    {
                        heroMe.idSkin = 0;
                    }
                }
                heroEquipScript.fillData (listHeroBattle [i]);
			} else {
                //none
                heroEquipScript.checkShowAdd(UserModel.User.baseInfo.level);
			}

            // A filled slot records the hero id for PopupHeroEquip. It then either requests full
            // info, and EquipScene loads later on HERO_FULL_INFO, or loads EquipScene directly.
            heroEquipScript.onHeroClickCallback(delegate(object data) {
                int idHero = (int)data;
                HeroModel heroInfo = UserModel.User.getHero(idHero);
                PopupHeroEquip.IdHeroBegin = idHero;
                if (heroInfo.needUpdate) {
                    heroInfo.getFullInfo();
                } else {
                    LoadScene("EquipScene", fake: false);
                }
                });
            // An empty slot stores its slot index and type 0. If the full hero list is not loaded
            // yet, it requests it, and the picker opens later from the HERO_LIST reply.
            heroEquipScript.onAddClickCallback(delegate(object data) {
                equipInfo.slotIndex = (int)data;
                equipInfo.type = 0;
                if (!UserModel.User.getAllHero) {
                    GGHttpRequest.Http.getHeroList();
                    return;
                }
                List<int> listHeroNeed = PopupListHeroScript.getListIgnoreHero(UserModel.User);
                PopupListHeroScript.showYourSelf(listHeroNeed, new OnPublicDataCallback(onHeroCellClickCallback));
            });
		}

		// Every fillData call also recomputes the mode and redraws the support panel.
		onUpdateMode ();
		fillDataSP ();
	}

	/// <summary>
	/// Clears the panel, then shows one state: the held support hero, the cooldown time with the
	/// add button, or the add button with its label.
	/// </summary>
	void fillDataSP(){
		hideAllSP ();
		if (UserModel.User.heroSupport.idHero > 0) {
			m_HeroSPUI.turnOn ();
			m_HeroSPUI.setIdHero (UserModel.User.heroSupport.idHero);
			m_HeroSPUI.setItemAllTexture (100, UserModel.User.heroSupport.idHero, -1, -1);
		} else if (UserModel.User.heroSupport.timeCD > 0) {
			Util.showGo (m_GoAdd);
			m_TxtTime.text = Timer.calculatingTimeDisplay (UserModel.User.heroSupport.timeCD.Time, "mm/ss");
		} else {    
			Util.showGo (m_GoAdd);
			m_TxtSp.text = "Hỗ trợ";
		}
	}

	void onUpdateMode() {
		mode = MODE_INFO;
		if (UserModel.User.userClan != null) {
			mode = MODE_REQUEST;
			if (UserModel.User.heroSupport.idHero > 0) {
				mode = MODE_LIST;
			}
		}
	}

	void hideAllSP() {
		Util.hideGo (m_GoAdd);
		m_HeroSPUI.turnOff ();
		m_TxtSp.text = string.Empty;
		m_TxtTime.text = string.Empty;
	}

	/// <summary>
	/// Pending equip request. The add-slot callback sets slotIndex and type,
	/// onHeroCellClickCallback reads them, and the HERO_EQUIP branch uses slotIndex and idTarget
	/// when the reply arrives.
	/// </summary>
	PopupHeroEquip.HeroEquipStruct equipInfo;
	/// <summary>
	/// Called by the hero picker with the chosen HeroModel. It sends heroEquip only when type and
	/// the active slot are not -1 and the hero id is positive; otherwise the pick does nothing.
	/// Because idTarget is set to -1 here, the HERO_EQUIP branch skips clearing a replaced hero.
	/// </summary>
	void onHeroCellClickCallback(object data) {
		int idMaterial = ((HeroModel)data).id;
		equipInfo.idTarget = -1;
		equipInfo.slotNumber = UserModel.User.getActiveSlot();
		if(equipInfo.type != -1 && equipInfo.slotNumber != -1 && idMaterial > 0){
			GGHttpRequest.Http.heroEquip(equipInfo.type, idMaterial, equipInfo.slotNumber);
		}
	}
	/// <summary>
	/// The base handler runs first, then at most one branch runs for the event id.
	/// </summary>
	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.HERO_FULL_INFO) {
			LoadScene("EquipScene", fake: false);
		} else if (eventId == XConstant.SP_HERO_INFOR) {
			UserModel.User.heroSupport.userData = GGHttpRequest.parse<UserData> (data);
			PopupSpHeroInfoScript.showYourself ();
		} else if (eventId == XConstant.HERO_LIST) {
            List<int> listHeroNeed = PopupListHeroScript.getListIgnoreHero(UserModel.User);         
            PopupListHeroScript.showYourSelf(listHeroNeed, new OnPublicDataCallback(onHeroCellClickCallback));
		}else if (eventId == XConstant.HERO_EQUIP) {
			pbdson.PbHero s_hero = GGHttpRequest.parse<pbdson.PbHero>(data);
			HeroModel heroInfo = HeroModel.parse(s_hero, true);
			heroInfo.number = equipInfo.slotIndex;
            // Collects the slotNumber of each battle hero and gives the new hero the lowest free
            // number from 0 to 8. For example, taken {0,1,3} gives 2. If all nine are taken,
            // slotNumber keeps the parsed value.
            List <HeroModel> allHero = UserModel.getInstance().getHeroBattle(false);
            List<int> heroIdUsed = new List<int>();
            for (int i = 0; i < allHero.Count; i++)
            {
                heroIdUsed.Add(allHero[i].slotNumber);
            }
            for (int i = 0; i < 9; i++)
            {
                if (!heroIdUsed.Contains(i))
                {
                    heroInfo.slotNumber = i;
                    break;
                }
            }
			heroInfo.isBattle = true;
            heroInfo.makeAllFateUpdate();
			UserModel.User.addHero (heroInfo);
			// When a replaced hero was recorded, its equipment is cleared and its fates are
			// recomputed.
			if (equipInfo.idTarget != -1) {
				HeroModel heroDelete = UserModel.User.getHero(equipInfo.idTarget);
				heroDelete.clearAllEquip ();
				heroDelete.makeAllFateUpdate ();
			}
			// Redraws the slots with the newly added hero before the pending request is reset.
			fillData ();
			equipInfo = "default";

			GuideManager.getInstance ().initGuideScene ("HomeScene");
		} else if (eventId == XConstant.CLAN_RECIEVE_TROOP) {
			// The hero id comes from aLong[0] and the owner name from aString[0], so both arrays
			// must be non-empty.
			CommonVector cmv = GGHttpRequest.parse<CommonVector>(data);

            //Update
            UserModel.User.heroSupport.idHero = (int)cmv.aLong[0];
            UserModel.User.heroSupport.ownerHero = cmv.aString[0];

            string heroName = GGDataBase.getInstanse().getHero ((int)cmv.aLong[0]).name;
			string ownerHero = cmv.aString[0];
			PopupConfirm.showYourSelf ("Bạn đã nhận được tướng hộ trợ " + UIText.StringColor (heroName, "red") + " từ " + UIText.StringColor(ownerHero, "red"), "Đóng");

			fillData ();
        }
    }

	/// <summary>
	/// While a cooldown runs, each frame shows the remaining time and subtracts the time passed
	/// since its TimeNow. When the cooldown reaches zero or below, it is clamped to 0 and the
	/// support label comes back.
	/// </summary>
	void Update () {
		if (UserModel.User.heroSupport.timeCD > 0) {
			m_TxtSp.text = string.Empty;
			m_TxtTime.text = Timer.calculatingTimeDisplay (UserModel.User.heroSupport.timeCD.Time, "mm/ss");
			long passTime = Timer.calculatingTimePass (UserModel.User.heroSupport.timeCD.TimeNow);
			if (passTime > 0) {
				UserModel.User.heroSupport.timeCD -= passTime;
				if (UserModel.User.heroSupport.timeCD <= 0) {
					UserModel.User.heroSupport.timeCD = 0;
					m_TxtSp.text = "Hỗ trợ";
					m_TxtTime.text = string.Empty;
				}
			}
		}
	}
}
