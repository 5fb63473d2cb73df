/*
 * Shows a two-tab ranking popup for one of three nations and caches each tab-and-nation ranking in
 * its own list. showYourself creates the prefab and sets the nation before Start runs. Start binds
 * both pooled scroll views to ItemRankKingdomwar cells, wires the tabs, opens TAB_ONE and loads
 * it. Loading rebinds a cached list when it has rows and otherwise calls getRankTop. The reply
 * arrives later in ProcessKEvent, which appends rows to the list for the tab and nation current at
 * that moment. Changing the nation in the dropdown goes through fillterData and resetData to
 * reload the active tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupRankKingdomWarScript : GameStateListener {
	public const int TAB_ONE = 0;
	public const int TAB_ALL = 1;
	[SerializeField]
	Transform tabGroups;
	[SerializeField]
	GameObject[] lstForm;
	/// <summary>
	/// Starts at -1 so that the first tabClicks call, whatever its id, differs from it and switches
	/// the view.
	/// </summary>
	int currentTab = -1;
	public Dropdown fillter;
	public VerticalPoolGroup m_ScrollViewPool;
	public VerticalPoolGroup m_ScrollViewPoolAll;
	public bool isFirst = true;
	/// <summary>
	/// currentFill is the nation number 1, 2 or 3, and currentFills is the caption text it last
	/// matched. fillterData compares the dropdown caption against currentFills to detect a change.
	/// </summary>
	string currentFills = "Ngô";
	int currentFill = 1;
	public Text labelPoint;
	KingdomWarScene mScene;
	/// <summary>
	/// Lists 1 to 3 hold TAB_ONE rows for nations 1 to 3, and lists 4 to 6 hold TAB_ALL rows for
	/// the same nations. A list is requested from the server only while it is empty, so once filled
	/// it is reused for as long as this popup exists.
	/// </summary>
	List<object> lstTopAll1 = new List<object>();
	List<object> lstTopAll2 = new List<object>();
	List<object> lstTopAll3 = new List<object>();
	List<object> lstTopAll4 = new List<object>();
	List<object> lstTopAll5 = new List<object>();
	List<object> lstTopAll6 = new List<object>();
	/// <summary>
	/// checkUpdate adds frame time here until it reaches TIMECHECKUPDATE seconds, then sets
	/// isUpdate and stops counting.
	/// </summary>
	float timeCoundownUPDATE;
	float TIMECHECKUPDATE = 20;
	bool isUpdate;
	List<pbdson.Action> lstActionUpdate = new List<pbdson.Action>();
	void Start() {
		mScene = GameObject.Find("Script").GetComponent<KingdomWarScene>();
		labelPoint.text = "Điểm chiến tích: " + mScene.pointDaily;

		// Both pools bind each visible cell by casting its data item to ItemRankKingdomWarModel,
		// so the adapter lists may hold only such models.
		m_ScrollViewPool.howToUseCellData((GameObject go, object data) => {
			ItemRankKingdomwar itemInfo = go.GetComponent<ItemRankKingdomwar>();
			ItemRankKingdomWarModel model = (ItemRankKingdomWarModel)data;
			itemInfo.ShowInfo(model);
		});
		m_ScrollViewPoolAll.howToUseCellData((GameObject go, object data) => {
			ItemRankKingdomwar itemInfo = go.GetComponent<ItemRankKingdomwar>();
			ItemRankKingdomWarModel model = (ItemRankKingdomWarModel)data;
			itemInfo.ShowInfo(model);
		});
		foreach (Transform tabTransform in this.tabGroups) {
			TabScript script = tabTransform.GetComponent<TabScript>();
			// A click on the tab that is already active still runs initData, which rebinds the
			// cached list or requests it again if it is empty.
			script.onClickCallback((object data) => {
				this.tabClicks(script.tabId);
				initData();
			});
		}
		// The tab is switched, then initData shows its points and asks for its rows, once.
		this.tabClicks(TAB_ONE);
		initData();
		// showYourself set currentFill before Start, so the caption is synced to it here, and any
		// value other than 1 or 2 shows the third name. Because currentFills now equals the
		// caption, the fillterData call below finds no change and loads nothing.
		if (currentFill == 1) {
			fillter.captionText.text = "Ngô";
			currentFills = "Ngô";
		} else if (currentFill == 2) {
			fillter.captionText.text = "Ngụy";
			currentFills = "Ngụy";
		} else {//3
			fillter.captionText.text = "Thục";
			currentFills = "Thục";
		}
		fillterData();
	}
	public void checkUpdate() {
		if (timeCoundownUPDATE >= TIMECHECKUPDATE) {
			isUpdate = true;
		} else {
			timeCoundownUPDATE = timeCoundownUPDATE + Time.deltaTime;
		}
	}
	void Update() {
	}
	public void fillterData() {
		// Runs after the dropdown caption has changed. An unknown caption updates currentFills but
		// leaves currentFill as it was, and the tab is still reloaded.
		string str = fillter.captionText.text;
		if (!str.Equals(currentFills)) {
			currentFills = str;
			if (str.Equals("Ngô")) {
				currentFill = 1;
			} else if (str.Equals("Ngụy")) {
				currentFill = 2;
			} else if (str.Equals("Thục")) {
				currentFill = 3;
			}
			resetData();
		}
	}
	public void resetData() {
		// currentTab is -1 before the first tab switch, so a call at that point reloads nothing.
		switch (currentTab) {
		case TAB_ALL:
			initDataAll();
			break;
		case TAB_ONE:
			initDataOne();
			break;
		}
	}
	/// <summary>
	/// Without refresh, clicking the active tab does nothing, and the caller loads the tab
	/// (initData). With refresh, the tab is reselected and reloaded even if it is already active.
	/// </summary>
	private void tabClicks(int tabId, bool refresh = false) {
		if (!refresh) {
			if (tabId == currentTab) {
				return;
			}
			currentTab = tabId;
			foreach (Transform tabTransform in this.tabGroups) {
				TabScript script = tabTransform.GetComponent<TabScript>();
				if (script.tabId == tabId) {
					script.turnOn();
				} else {
					script.turnOff();
				}
			}
			// lstForm is indexed by tab id: form i is shown only when tab i is selected.
			for (int i = 0; i < this.lstForm.Length; i++) {
				if (i != tabId) {
					Util.hideGo(lstForm[i]);
				} else {
					Util.showGo(lstForm[i]);
				}
			}
		} else {
			currentTab = tabId;
			foreach (Transform tabTransform in this.tabGroups) {
				TabScript script = tabTransform.GetComponent<TabScript>();
				if (script.tabId == tabId) {
					script.turnOn();
				} else {
					script.turnOff();
				}
			}
			for (int i = 0; i < this.lstForm.Length; i++) {
				if (i != tabId) {
					Util.hideGo(lstForm[i]);
				} else {
					Util.showGo(lstForm[i]);
				}
			}
			switch (currentTab) {
			case TAB_ALL:
				initDataAll();
				break;
			case TAB_ONE:
				initDataOne();
				break;
			}
		}
	}
	/// <summary>
	/// Does the same cache-or-request step as the TAB_ONE part of initData, but after a wait of 0.1
	/// seconds on the first run and a zero-second wait after that. Only one of the three blocks can
	/// match, since currentFill holds a single value.
	/// </summary>
	IEnumerator initDataOneIE() {
		if (isFirst) {
			yield return new WaitForSeconds(.1f);
			isFirst = false;
		} else {
			yield return new WaitForSeconds(0f);
		}
		if (lstTopAll1.Count == 0 && currentFill == 1) {
			GGHttpRequest.getInstance().getRankTop(1, currentFill);
		} else if (lstTopAll1.Count > 0 && currentFill == 1) {
			m_ScrollViewPool.setAdapter(lstTopAll1, true);
		}
		if (lstTopAll2.Count == 0 && currentFill == 2) {
			GGHttpRequest.getInstance().getRankTop(1, currentFill);
		} else if (lstTopAll2.Count > 0 && currentFill == 2) {
			m_ScrollViewPool.setAdapter(lstTopAll2, true);
		}
		if (lstTopAll3.Count == 0 && currentFill == 3) {
			GGHttpRequest.getInstance().getRankTop(1, currentFill);
		} else if (lstTopAll3.Count > 0 && currentFill == 3) {
			m_ScrollViewPool.setAdapter(lstTopAll3, true);
		}
	}

	/// <summary>
	/// TAB_ALL counterpart: it passes 0 instead of 1 to getRankTop and uses lists 4 to 6.
	/// </summary>
	IEnumerator initDataAllIE() {
		yield return new WaitForSeconds(0f);
		if (lstTopAll4.Count == 0 && currentFill == 1) {
			GGHttpRequest.getInstance().getRankTop(0, currentFill);
		} else if (lstTopAll4.Count > 0 && currentFill == 1) {
			m_ScrollViewPoolAll.setAdapter(lstTopAll4, true);
		}
		if (lstTopAll5.Count == 0 && currentFill == 2) {
			GGHttpRequest.getInstance().getRankTop(0, currentFill);
		} else if (lstTopAll5.Count > 0 && currentFill == 2) {
			m_ScrollViewPoolAll.setAdapter(lstTopAll5, true);
		}
		if (lstTopAll6.Count == 0 && currentFill == 3) {
			GGHttpRequest.getInstance().getRankTop(0, currentFill);
		} else if (lstTopAll6.Count > 0 && currentFill == 3) {
			m_ScrollViewPoolAll.setAdapter(lstTopAll6, true);
		}
	}
	void initDataAll() {
		StartCoroutine(initDataAllIE());
	}
	void initDataOne() {
		StartCoroutine(initDataOneIE());
	}
	IEnumerator AutoHideBlock() {
		yield return new WaitForSeconds(1.0f);
		BlockTarget.hide();
	}

	/// <summary>
	/// Loads the active tab at once. It sets the points label from pointDaily for TAB_ONE or
	/// pointSeason for TAB_ALL, then rebinds the cached list for currentFill or requests it.
	/// </summary>
	public void initData() {
		if (currentTab == TAB_ONE) {
			labelPoint.text = "Điểm chiến tích: " + mScene.pointDaily;
			if (lstTopAll1.Count == 0 && currentFill == 1) {
				GGHttpRequest.getInstance().getRankTop(1, currentFill);
			} else if (lstTopAll1.Count > 0 && currentFill == 1) {
				m_ScrollViewPool.setAdapter(lstTopAll1, true);
			}
			if (lstTopAll2.Count == 0 && currentFill == 2) {
				GGHttpRequest.getInstance().getRankTop(1, currentFill);
			} else if (lstTopAll2.Count > 0 && currentFill == 2) {
				m_ScrollViewPool.setAdapter(lstTopAll2, true);
			}
			if (lstTopAll3.Count == 0 && currentFill == 3) {
				GGHttpRequest.getInstance().getRankTop(1, currentFill);
			} else if (lstTopAll3.Count > 0 && currentFill == 3) {
				m_ScrollViewPool.setAdapter(lstTopAll3, true);
			}
		} else if (currentTab == TAB_ALL) {
			labelPoint.text = "Điểm chiến tích: " + mScene.pointSeason;
			if (lstTopAll4.Count == 0 && currentFill == 1) {
				GGHttpRequest.getInstance().getRankTop(0, currentFill);
			} else if (lstTopAll4.Count > 0 && currentFill == 1) {
				m_ScrollViewPoolAll.setAdapter(lstTopAll4, true);
			}
			if (lstTopAll5.Count == 0 && currentFill == 2) {
				GGHttpRequest.getInstance().getRankTop(0, currentFill);
			} else if (lstTopAll5.Count > 0 && currentFill == 2) {
				m_ScrollViewPoolAll.setAdapter(lstTopAll5, true);
			}
			if (lstTopAll6.Count == 0 && currentFill == 3) {
				GGHttpRequest.getInstance().getRankTop(0, currentFill);
			} else if (lstTopAll6.Count > 0 && currentFill == 3) {
				m_ScrollViewPoolAll.setAdapter(lstTopAll6, true);
			}
		}
	}

	/// <summary>
	/// currentFill is set right after the prefab is created, before Unity calls Start, so the first
	/// load uses myNation.
	/// </summary>
	public static void showYourself(int myNation) {
		GameObject alertController = Util.createPrefabWithParent ("Prefabs/KingdomWar/PopupRankKingofWar", Util.CanvasPopupPanel);
		PopupRankKingdomWarScript script = alertController.GetComponent<PopupRankKingdomWarScript> ();
		script.currentFill = myNation;
	}
	public void closeClick() {
		Destroy(this.gameObject);
	}
	public override void ProcessKEvent(int actionId, byte[] data) {
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.USER_RANK_TOP) {
			// aLong holds four values per row (user id, point, position, nation), and aString
			// holds one name per row at the same index. For 12 longs there are 3 rows, and row 1
			// reads longs 4 to 7 and aString[1]. Longs left over beyond a multiple of four are
			// ignored.
			pbdson.CommonVector responses = GGHttpRequest.parse<pbdson.CommonVector> (data);
			Debug.Log (responses.aLong.Count);
			for (int i = 0; i < responses.aLong.Count / 4; i++) {
				int uId = (int)responses.aLong [i * 4 + 0];
				int point = (int)responses.aLong [i * 4 + 1];
				int pos = (int)responses.aLong [i * 4 + 2];
				int nation = (int)responses.aLong [i * 4 + 3];
				string userName = responses.aString [i];
				// The target list is chosen by the tab and nation current when the reply arrives,
				// not when it was requested. The adapter is rebound after each row is appended.
				if (currentFill == 1 && currentTab == 0) {
					lstTopAll1.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPool.setAdapter(lstTopAll1, true);
				}
				if (currentFill == 2 && currentTab == 0) {
					lstTopAll2.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPool.setAdapter(lstTopAll2, true);
				}
				if (currentFill == 3 && currentTab == 0) {
					lstTopAll3.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPool.setAdapter(lstTopAll3, true);
				}
				if (currentFill == 1 && currentTab == 1) {
					lstTopAll4.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPoolAll.setAdapter(lstTopAll4, true);
				}
				if (currentFill == 2 && currentTab == 1) {
					lstTopAll5.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPoolAll.setAdapter(lstTopAll5, true);
				}
				if (currentFill == 3 && currentTab == 1) {
					lstTopAll6.Add(new ItemRankKingdomWarModel(uId, pos, point, userName, nation));
					m_ScrollViewPoolAll.setAdapter(lstTopAll6, true);
				}
			}
		}
	}
}
