/*
 * Drives the catalogue scene: two tabs switch between a hero form and an item form, each filled
 * with all GGDataBase definitions through CatalougeFormHeroItemScript. Start requests the lookup
 * data, resets the UserModel fetch flags, wires both tabs and opens the tab chosen by back_Scene.
 * ProcessKEvent handles server replies: the TRA_CUU reply fills UserModel's active hero and item
 * lists, which decide which cells are revealed, while ITEM_LIST and HERO_LIST replies refill the
 * matching form.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CatalougeSceneScript : GameStateListener
{
    [SerializeField]
    private TabScript tabHero;

    [SerializeField]
    private TabScript tabItem;

    [SerializeField]
    private GameObject FormHero;

    [SerializeField]
    private GameObject FormItem;

    /// <summary>
    /// When it equals "HeroTab" the scene opens on the hero tab; any other value, including the
    /// empty default, opens the item tab.
    /// </summary>
    public static string back_Scene = string.Empty;

    public static int tabIndex;
    /// <summary>
    /// -1 matches neither tab id, so the first tabClick always goes through.
    /// </summary>
    private int currentTab = -1;

    public int totalHero;
    public int totalItem;

    Vector3 autoLocalScale;

    public CatalougeSceneScript() { }

    private static OnPublicDataCallback kn;
    private static OnPublicDataCallback ko;

    private void initDataHero()
    {
        // Counts every hero definition, not only the active ones.
        totalHero = GGDataBase.getInstanse().dataHero.Values.ToList().Count;

        List<HeroModel> lstData = GGDataBase.getInstanse().dataHero.Values.ToList();
        CatalougeFormHeroItemScript.showYourSelfHero(lstData, (data1) =>
        {
            string idHero = (string)data1;
        });
    }

    private void initDataItem()
    {
        totalItem = GGDataBase.getInstanse().dataItem.Values.ToList().Count;

        List<ItemModel> lstItem = GGDataBase.getInstanse().dataItem.Values.ToList();
        CatalougeFormHeroItemScript.showYourSelfItem(lstItem, (data1) =>
        {
            string s = (string)data1;
        });

        UserModel.getInstance().getAllItem = true;

    }

    private void tabClick(object data)
    {
        // Runs as a coroutine because loading may wait a second first.
        StartCoroutine(tabClicks(data));
    }

    IEnumerator tabClicks(object data)
    {
        int tabId = (int)data;

        // Clicking the tab that is already selected does nothing.
        if (tabId == currentTab)
        {
            yield break;
        }

        currentTab = tabId;

        // Both tabs are turned off first so only the chosen one ends up on.
        tabHero.turnOff();
        tabItem.turnOff();

        if (currentTab == tabHero.tabId)
        {
            tabHero.turnOn();

            showGo(FormHero);
            hideGo(FormItem);

            Debug.Log("------------>LIST HERO: " + UserModel.getInstance().listHeroActive.Count);
            // With no active heroes yet, it waits one second so the TRA_CUU reply requested in
            // Start can fill the list, then loads whether or not it has arrived.
            if (UserModel.getInstance().listHeroActive.Count > 0)
            {
                initDataHero();
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
                initDataHero();
            }
        }
        if (currentTab == tabItem.tabId)
        {
            tabItem.turnOn();

            showGo(FormItem);
            hideGo(FormHero);

            if (UserModel.getInstance().listItemActive.Count > 0)
            {
                initDataItem();
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
                initDataItem();
            }
        }

    }

    public static void showGo(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.activeSelf == false)
        {
            go.gameObject.SetActive(true);
        }
    }

    public static void hideGo(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (go.activeSelf == true)
        {
            go.SetActive(false);
        }
    }

    void Start()
    {
        autoLocalScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Ids 0 and 1 are what tabClicks compares against through tabHero.tabId and tabItem.tabId.
        tabHero.setData(0, "TƯỚNG");
        tabItem.setData(1, "VẬT PHẨM");

        GGHttpRequest.getInstance().getTraCuu();

        UserModel.getInstance().getAllHero = false;
        UserModel.getInstance().getAllItem = false;

        tabItem.onClickCallback(tabClick);
        tabHero.onClickCallback(tabClick);

        // Opening a tab here also runs the first form fill.
        if (back_Scene.Equals("HeroTab"))
        {
            tabClick(tabHero.tabId);
        }
        else
        {
            tabClick(tabItem.tabId);
        }
    }
    void Update()
    {

    }

    //--------RECEIVE PACKAGE---------------

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == XConstant.ITEM_LIST)
        {
            initDataItem();
        }
        else if (eventId == XConstant.HERO_LIST)
        {
            initDataHero();
        }
        else if (eventId == XConstant.TRA_CUU)
        {
            // The reply is a CommonVector whose aLong values are resource keys split by a -1
            // entry.
            pbdson.CommonVector pb = GGHttpRequest.parse<pbdson.CommonVector>(data);
            bool isHero = true;
            // Entries before the first -1 go to listHeroActive and every entry from the -1 on goes
            // to listItemActive, the -1 included: [3, 5, -1, 8] gives heroes {3, 5} and items {-1,
            // 8}. Each reply appends to the lists.
            for (int i = 0; i < pb.aLong.Count; i++)
            {
                if (pb.aLong[i] == -1)
                {
                    isHero = false;
                }
                     

                if (isHero)
                {
                    UserModel.getInstance().listHeroActive.Add((int)pb.aLong[i]);
                }
                else
                {
                    UserModel.getInstance().listItemActive.Add((int)pb.aLong[i]);
                }
            }
            Debug.Log("Tong ITEM + HERO: " 
                + UserModel.getInstance().listItemActive.Count + "|"
                + UserModel.getInstance().listHeroActive.Count);
        }
    }
}
