/*
 * Tab host for mini-game panels, with tab ids taken from the mini-game tab table. tabOnClick maps
 * a tab id to its list position, syncs SwipeDetector, rebuilds the tab strip and swaps panels.
 * Panels are prefabs named PanelMG_ plus the tab id, created once under m_TfParent and then
 * reused. Each frame, Update follows swipes and tells SwipeDetector whether a popup is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameScene : MonoBehaviour {

    

    [SerializeField]
    private HorizontalPoolGroup m_PoolTab;

    [SerializeField]
    private Transform m_TfParent;

    private int idTabNow;
    public static int idTabBegin = 1;
    public static int tabIndexListDragNow = 1;
    List<object> adapter;
    public static int tabDragnow;
    public static int maxTab;
    public static int tabIndexListNow;

    private void tabOnClick(object data)
    {
        int data1 = (int)data;

        if (idTabNow == data1)
            return;

        // Linear search for the tab's list position; an id not in the list leaves the previous
        // position.
        for (int j = 0; j < adapter.Count; j++) {
            if ((int)adapter[j] == data1) {
                tabIndexListDragNow = j;
            }
        }
        tabIndexListNow = tabIndexListDragNow;
        idTabNow = data1;
        SwipeDetector.maxTab = adapter.Count;
        SwipeDetector.idTab = tabIndexListDragNow;
        m_PoolTab.setAdapter(adapter);
        doSomething();
		m_PoolTab.scrollTo(tabIndexListDragNow - 1,0);
    }

    private void doSomething()
    {
        // The new panel loads from the hide callback of each active panel, so it appears only
        // after the old one has finished hiding.
        if (m_TfParent.childCount > 0)
        {
            
            foreach (Transform child in m_TfParent)
            {
                if (child.gameObject.activeSelf)
                    child.GetComponent<BasePanel>().turnOff(() => {
                    getPanel();
                });
            }
        }
        else
        {
            getPanel();
        }
    }

    

    private void getPanel()
    {
        string panelName = "PanelMG_" + idTabNow;
        Transform panelTf = m_TfParent.Find(panelName);
        if (panelTf == null)
        {
            GameObject panelGo = Util.createPrefabWithParent("Prefabs/Scene/MiniGame/" + panelName, m_TfParent);
            panelGo.name = panelName;
            panelTf = panelGo.transform;
        }

		BasePanel script = panelTf.GetComponent<BasePanel>();

		script.turnOn(()=>{

			script.initData(idTabNow);
		});

	
    }

	// Use this for initialization
	void Start () {

		// -1 matches no tab, so the first tabOnClick is not skipped by its same-tab check.
		idTabNow = -1;
		m_PoolTab.howToUseCellData((go, data) => { 
			int index = (int)data;
			TabMiniGameScript script = go.GetComponent<TabMiniGameScript>();
			script.fillData(index);
			script.onClickCallback(tabOnClick);
			script.turnOff();

			if (script.tabId == idTabNow)
				script.turnOn();
		}); 

		adapter = new List<object>();
		foreach (KeyValuePair<int, string> entry in GGDataBase.DB.dataMiniGame.tabMiniGame)
		{
			adapter.Add(entry.Key);
		}
		maxTab = adapter.Count;
		// idTabBegin is accepted up to adapter.Count; otherwise the first listed id is used.
		if (idTabBegin < adapter.Count + 1)
			tabOnClick(idTabBegin);
		else if (adapter.Count > 0)
			tabOnClick (adapter[0]);

		// Reset so the next Start begins at tab 1 unless idTabBegin is set again.
		idTabBegin = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Any exception here, such as a swipe index outside the list, is ignored so the popup
		// check below still runs.
		try
        {
            tabIndexListDragNow = SwipeDetector.idTab;
            int id = (int)adapter[tabIndexListDragNow];
            if (id != idTabNow)
                tabOnClick(id);
        }
		
		catch
		{
		}

		GameObject popupParent = GameObject.Find ("CanvasPopup");
		// GetComponentInChildren returns the object's own Transform first, so childCount counts
		// popups directly under CanvasPopup. Swipes are allowed only when there are none.
		Transform popupTransform = popupParent.GetComponentInChildren<Transform> ();
			
		int br = popupTransform.childCount;
		if (br == 0) {
				SwipeDetector.isCheckPopup = true;
		} else {
				SwipeDetector.isCheckPopup = false;
		}
	}
}
