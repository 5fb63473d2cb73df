/*
 * Shows a pooled, vertically scrolling list of hero rows inside the CardHero form. The static
 * showYourSelf finds the form panel and makes it visible. The HeroModel overload also sends one
 * request for full data on every hero flagged needUpdate, then fills the adapter. onShow plays the
 * TweenPopup and hands the adapter to m_VPool only when that tween reports back. initPool
 * registers, once, the binder that turns each HeroModel into a CardHeroItemScript row and wires
 * its click to open a HeroInfoPopup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using battle.dependence.entity;

public class CardHeroFormScript : MonoBehaviour {
	[SerializeField] private VerticalPoolGroup m_VPool;
	private OnPublicDataCallback onChooseCardHeroCallback;
	private bool isInitPool = false;
	/// <summary>
	/// Row counter used for alternating backgrounds; it grows by one per HeroModel cell bound and
	/// is never reset, so it keeps counting across refills.
	/// </summary>
	private int index = 0;
	private List<object> adapter = new List<object>();

	private void fillData(List<HeroModel> lst) {
		adapter.Clear();
		for (int i = 0; i < lst.Count; i++) {
			adapter.Add(lst[i]);
		}
		onShow();
	}

	public void fillData(List<string[]> lst) {
		adapter.Clear();
		for (int i = 0; i < lst.Count; i++) {
			adapter.Add(lst[i]);
		}
		onShow();
	}

	private void onShow() {
		initPool();
		gameObject.GetComponent<TweenPopup>().onShow(delegate(object data) {
			m_VPool.setAdapter(adapter, false);
		}, null);
	}

	private void initPool() {
		if (isInitPool) return;
		isInitPool = true;
		m_VPool.howToUseCellData(delegate(GameObject go, object data) {
			CardHeroItemScript item = go.GetComponent<CardHeroItemScript>();
			if(data is HeroModel) {
				item.fillData((HeroModel)data, index);
				index++;
			} else if(data is string[]) {

			}
			item.onItemClickCallback = delegate(object _data) {
				// The stored callback only gates the popup here and is not invoked; it is read at
				// click time, so showYourSelf may assign it after fillData.
				if(this.onChooseCardHeroCallback != null) {
					HeroModel info = (HeroModel)_data;
					
					GameObject item1 = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
					HeroInfoPopupScript script1 = item1.GetComponent<HeroInfoPopupScript> ();
					script1.fillData(info, -1);
				}
			};
		});
	}

	private static Transform createPopup() {
		Transform panel = Util.CanvasPanel.Find("Panel/PanelCenter/Form/CardHero");
		if(panel == null) {
		}
		return panel;
	}

	public static void showYourSelf(List<HeroModel> lst, OnPublicDataCallback onChooseCardHeroCallback) {
		Transform panel = createPopup();
		Util.showGo(panel.gameObject);

		List<int> ids = new List<int>();
		for (int i = 0; i < lst.Count; i++) {
			HeroModel hm = lst[i];
			if (hm.needUpdate) {
				ids.Add(hm.id);
			}
		}

		if (ids.Count > 0) {
			Debug.Log("Get infor Hero " + ids.Count);
			GGHttpRequest.Http.GetFullInforHero(ids.ToArray());
		}

		CardHeroFormScript script = panel.GetComponent<CardHeroFormScript>();
		script.fillData(lst);
		script.onChooseCardHeroCallback = onChooseCardHeroCallback;
	}

	public static void showYourSelf(List<string[]> lst, OnPublicDataCallback onChooseCardHeroCallback) {
		Transform panel = createPopup();
		Util.showGo(panel.gameObject);

		CardHeroFormScript script = panel.GetComponent<CardHeroFormScript>();
		script.fillData(lst);
		script.onChooseCardHeroCallback = onChooseCardHeroCallback;
	}

	void Start () {
	}

	void Update () {
	}
}
