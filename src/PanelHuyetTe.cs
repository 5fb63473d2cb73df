/*
 * Shows the three blood-sacrifice stats (attack, defence, HP as types 1 to 3) with their level and
 * points from UserModel.User.miniHuyetTe. A button first checks the player's level against that
 * type's unlock level. It then makes sure the full hero and soul lists are loaded, sending only
 * the missing requests. Once both are present, it opens PopupSacrifice for the chosen type, whose
 * close callback redraws the panel. typeNow carries the chosen type across the wait for replies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using pbdson;

public class PanelHuyetTe : BasePanel {
	[SerializeField]
	private Text[] m_TxtLvls = null;
	[SerializeField]
	private Text[] m_TxtPoints = null;
	[SerializeField]
	private GameObject[] m_GoPoints = null;

	int typeNow;
	bool allDataResponse;
	private void fillData() {
		// Array entry i stands for type i + 1 and levelHT[i]. m_TxtPoints, m_GoPoints and levelHT
		// must be at least as long as m_TxtLvls. A level of 0 or less hides the points widget.
		for (int i=0; i<m_TxtLvls.Length; i++) {
			int lvl = UserModel.User.miniHuyetTe.levelHT[i];
			int idxType = i + 1;
			if (lvl <= 0) {
				m_TxtLvls[i].text = "Chưa kích hoạt";
				m_TxtPoints[i].text = string.Empty;
				Util.hideGo(m_GoPoints[i]);
			} else {
				m_TxtLvls[i].text = "Cấp độ: " + lvl;
				m_TxtPoints[i].text = HuyetTe.getPoint(idxType, lvl) + string.Empty;
				Util.showGo(m_GoPoints[i]);
			}
		}
	}

	/// <summary>
	/// With both lists already loaded, the popup opens at once. Otherwise the missing requests go
	/// out together, and checkDataResponse opens the popup when their replies arrive.
	/// </summary>
	private void getData() {
		List<pbdson.Action> requests = new List<pbdson.Action> ();
		if (!UserModel.User.getAllHero) {
			requests.Add(GGHttpRequest.Http.genAction(XConstant.HERO_LIST, null));
		}
		if (!UserModel.User.getAllSoul) {
			requests.Add(GGHttpRequest.Http.genAction(XConstant.LIST_SOUL, null));
		}
		if (requests.Count == 0) {
			showSacrifice();
		} else {
			GGHttpRequest.Http.sendSomeRequest(requests);
		}
	}

	/// <summary>
	/// Runs after each HERO_LIST or LIST_SOUL reply and opens the popup only once both flags are
	/// set.
	/// </summary>
	void checkDataResponse() {
		allDataResponse = true;
		if (!UserModel.User.getAllHero) {
			allDataResponse = false;
		}
		if (!UserModel.User.getAllSoul) {
			allDataResponse = false;
		}

		if (allDataResponse) {
			showSacrifice();
		}
	}
	
	private void showSacrifice() {
		PopupSacrifice.showYourSelf(typeNow, new OnPublicNoDataCallback(() => {
			fillData();
		}));
	}

	public void onBtnClick(string type) {
		if (type.Equals("atk")) {
			typeNow = 1;
			// LEVEL_UNLOCK_HUYETTE holds the unlock level for each type, in the order attack,
			// defence, HP.
			if (UserModel.User.baseInfo.level >= XConstant.LEVEL_UNLOCK_HUYETTE[0]) {
				getData();
			} else {
				Toast.show("Bạn cần phải đạt cấp " + XConstant.LEVEL_UNLOCK_HUYETTE[0], 1.5f);
			}
		} else if (type.Equals("def")) {
			typeNow = 2;
			if (UserModel.User.baseInfo.level >= XConstant.LEVEL_UNLOCK_HUYETTE[1]) {
				getData();
			} else {
				Toast.show("Bạn cần phải đạt cấp " + XConstant.LEVEL_UNLOCK_HUYETTE[1], 1.5f);
			}
		} else if (type.Equals("hp")) {
			typeNow = 3;
			if (UserModel.User.baseInfo.level >= XConstant.LEVEL_UNLOCK_HUYETTE[2]) {
				getData();
			} else {
				Toast.show("Bạn cần phải đạt cấp " + XConstant.LEVEL_UNLOCK_HUYETTE[2], 1.5f);
			}
		}
	}
	
	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		if (eventId == XConstant.HUYET_TE_STATUS) {
			fillData();
		} else if (eventId == XConstant.HERO_LIST || eventId == XConstant.LIST_SOUL) {
			checkDataResponse();
		}
	}
	
	
	
	public override void initData (int idTab)
	{
		base.initData (idTab);
		// A missing miniHuyetTe counts the same as an expired cache. The HUYET_TE_STATUS reply
		// then draws the panel through ProcessKEvent.
		if (UserModel.User.miniHuyetTe == null || UserModel.User.miniHuyetTe.expiredTimeCache()) {
			GGHttpRequest.Http.getHuyetteStatus();
		} else {
			fillData();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
