/*
 * Award popup with three tabs. TAB_ONE and TAB_ALL show pooled lists of award rows fetched with
 * getAwardKingdomWar(1) and (0). TAB_TOTAL shows help text fetched once. A tab id is also its
 * index into lstForm, so the forms must be ordered to match. Server replies come back through
 * ProcessKEvent. An AWARD_KINGDOMWAR reply goes into the list of the tab selected when it arrives.
 * Each list is requested only while it is empty, so later tab switches reuse the cached rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class PopupAwardKingdomWarScript : GameStateListener
{
    public const int TAB_ONE = 0;
    public const int TAB_ALL = 1;
    public const int TAB_TOTAL = 2;

    /// <summary>
    /// Starting at -1 lets the first tabClicks(TAB_ONE, false) pass the same-tab check.
    /// </summary>
    private int currentTab = -1;

    [SerializeField]
    private Transform tabGroups;
    [SerializeField]
    private GameObject[] lstForm;
    /// <summary>
    /// Only the first TAB_ONE load waits 0.1 seconds before requesting.
    /// </summary>
    public bool isFirst = true;

    public VerticalPoolGroup m_ScrollViewPool;
    public VerticalPoolGroup m_ScrollViewPoolAll;
    public Text txtHelp;

    private List<object> lstTopAll = new List<object>();
    private List<object> lstTopAll2 = new List<object>();
    private string help = string.Empty;
    private float TIMECHECKUPDATE = 20f;
    private float timeCoundownUPDATE;

    // Use this for initialization
    void Start()
    {
        // Both pools bind a row by passing its ItemAwardKingdomWarModel to ShowInfo.
        m_ScrollViewPool.howToUseCellData((GameObject go, object data) =>
        {
            ItemAwardKingdomWar itemModel = go.GetComponent<ItemAwardKingdomWar>();
            ItemAwardKingdomWarModel model = (ItemAwardKingdomWarModel)data;
            itemModel.ShowInfo(model);
        });
        m_ScrollViewPoolAll.howToUseCellData((GameObject go, object data) =>
        {
            ItemAwardKingdomWar itemModel = go.GetComponent<ItemAwardKingdomWar>();
            ItemAwardKingdomWarModel model = (ItemAwardKingdomWarModel)data;
            itemModel.ShowInfo(model);
        });

        foreach (Transform tf in tabGroups)
        {
            TabScript script = tf.GetComponent<TabScript>();

            // script is declared inside the loop, so each callback keeps its own tab's id.
            script.onClickCallback((object data) =>
            {
                tabClicks(script.tabId,false);
            });
        }
        tabClicks(TAB_ONE,false);
        initData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// With refresh false, clicking the already selected tab does nothing. With refresh true the
    /// same steps run even for the current tab.
    /// </summary>
    private void tabClicks(int tabId , bool refresh)
    {
        if (!refresh)
        {
            if (tabId == currentTab)
            {
                return;
            }
            currentTab = tabId;
            foreach (Transform tf in tabGroups)
            {
                TabScript script = tf.GetComponent<TabScript>();
                if (script.tabId == tabId)
                {
                    script.turnOn();
                }
                else {
                    script.turnOff();
                }
            }
            for (int i = 0; i < lstForm.Length; i++)
            {
                if (i != tabId)
                {
                    Util.hideGo(lstForm[i]);
                }
                else {
                    Util.showGo(lstForm[i]);
                }
            }

            switch (currentTab)
            {
                case TAB_ALL:
                    initDataAll();
                    break;
                case TAB_ONE:
                    initDataOne();
                    break;
                case TAB_TOTAL:
                    // Help is requested only while empty. After a KINGDOMWAR_HELP_AWARD reply
                    // stores it, later visits reuse the stored text.
                    if (help.Equals(string.Empty))
                    {
                        GGHttpRequest.getInstance().getHelpAwardKingdomWar();
                    }
                    break;
            }
        }
        else
		{
			currentTab = tabId;
			foreach (Transform tf in tabGroups)
			{
				TabScript script = tf.GetComponent<TabScript>();
				if (script.tabId == tabId)
				{
					script.turnOn();
				}
				else {
					script.turnOff();
				}
			}
			for (int i = 0; i < lstForm.Length; i++)
			{
				if (i != tabId)
				{
					Util.hideGo(lstForm[i]);
				}
				else {
					Util.showGo(lstForm[i]);
				}
			}

			switch (currentTab)
			{
			case TAB_ALL:
				initDataAll();
				break;
			case TAB_ONE:
				initDataOne();
				break;
			case TAB_TOTAL:
				if (help.Equals(string.Empty))
				{
					GGHttpRequest.getInstance().getHelpAwardKingdomWar();
				}
				break;
			}
		}
    }
    private IEnumerator initDataOneIE()
    {
        if (isFirst)
        {
            yield return new WaitForSeconds(0.1f);
            isFirst = false;
        }
        else {
            yield return new WaitForSeconds(0f);
        }
        // Requests only when no rows are cached for this tab.
        if (lstTopAll2.Count == 0)
        {
            GGHttpRequest.getInstance().getAwardKingdomWar(1);
        }
    }
    private IEnumerator initDataAllIE()
    {
        yield return new WaitForSeconds(0f);
        if (lstTopAll.Count == 0)
        {
            GGHttpRequest.getInstance().getAwardKingdomWar(0);
        }
    }

    private void initDataAll()
    {
        StartCoroutine(initDataAllIE());
    }

    private void initDataOne()
    {
        StartCoroutine(initDataOneIE());
    }

    private IEnumerator AutoHideBlock()
    {
        yield return new WaitForSeconds(1f);
    }

    public void initData()
    {

    }
    public static void showYourself()
    {
        GameObject gPopup = Util.createPrefabWithParent("Prefabs/KingdomWar/PopupAwardKingdomWar", Util.CanvasPopupPanel);
        PopupAwardKingdomWarScript instance = gPopup.GetComponent<PopupAwardKingdomWarScript>();
    }

    public void closeClick()
    {
        Destroy(gameObject);
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.AWARD_KINGDOMWAR)
        {
            pbdson.ListCommonVector cRes = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
            Debug.Log(cRes.aVector.Count);

            // Rows go to the list of the tab selected when the reply arrives.
            if (currentTab == TAB_ONE)
            {
                lstTopAll2.Clear();
                for (int i = 0; i < cRes.aVector.Count; i++)
                {
                    pbdson.CommonVector cMyChar = cRes.aVector[i];
                    Debug.Log(cMyChar.aLong.Count);
                    pbdson.CommonVector info = cMyChar;
                    string chucDanh = cMyChar.aString[0];
                    // Each row takes its title from the vector's first string and keeps the whole
                    // vector for the rest of its data.
                    lstTopAll2.Add(new ItemAwardKingdomWarModel(chucDanh, info));
                }
                m_ScrollViewPool.setAdapter(lstTopAll2, true);
            }
            else if (currentTab == TAB_ALL)
            {
                lstTopAll.Clear();
                for (int i = 0; i < cRes.aVector.Count; i++)
                {
                    pbdson.CommonVector cMyChar = cRes.aVector[i];
                    Debug.Log(cMyChar.aLong.Count);
                    pbdson.CommonVector info = cMyChar;
                    string chucDanh = cMyChar.aString[0];
                    lstTopAll.Add(new ItemAwardKingdomWarModel(chucDanh, info));
                }
                m_ScrollViewPoolAll.setAdapter(lstTopAll, true);
            }
        }
        else if (actionId == XConstant.KINGDOMWAR_HELP_AWARD)
        {
            pbdson.CommonVector cRes = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // The help text is the reply's first string and is kept for later visits to the tab.
            help = cRes.aString[0];
            txtHelp.text = help;
        }
    }
}
