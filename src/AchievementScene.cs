/*
 * Hosts four tabbed quest forms and keeps tab selection in step with a swipe detector. Start
 * labels the tabs, routes all tab clicks to tabClick and opens the tab with id 0. tabClicks turns
 * every tab off, then shows the matching form, hides the others and triggers its data load. Each
 * frame, Update refreshes two notice badges, switches tabs by following SwipeDetector.idTab into
 * adapter, and tells SwipeDetector whether CanvasPopup has children. ProcessKEvent builds the main
 * list and the 30 check-in days, and writes the static counters that CheckinItem reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AchievementScene : GameStateListener
{
    [SerializeField]
    TabScript tabQuestMain;
    [SerializeField]
    TabScript tabQuestDaily;
    [SerializeField]
    TabScript tabQuestCheckin;
    [SerializeField]
    TabScript tabQuestDaily2;

    [SerializeField]
    GameObject FormMain;
    [SerializeField]
    GameObject FormDaily;
    [SerializeField]
    GameObject FormCheckin;
    [SerializeField]
    GameObject FormDaily2;
    public static string back_Scene = string.Empty;

    /// <summary>
    /// Starts at -1 so the first tabClick counts as a change unless a tab's id is -1; clicking the
    /// tab that is already open exits early.
    /// </summary>
    int currentTab = -1;

    List<DiemDanhHangNgay> lstDiemDanh = new List<DiemDanhHangNgay>();

    public int totalHero = 0;
    public int totalItem = 0;

    public static int tabIndex = 0;

    Vector3 autoLocalScale;

    public GameObject note_Checkin;
    public GameObject note_questTH;

    /// <summary>
    /// Shared with CheckinItem: days below dayToCheck show as claimed, and todayReceived 0 means
    /// today's reward is still open.
    /// </summary>
    public static int dayToCheck;
    public static int todayReceived;
    public static int todayVip;

    /// <summary>
    /// Tab order used for swiping: SwipeDetector.idTab indexes this list, and the entry's tabId
    /// selects the form.
    /// </summary>
    public List<TabScript> adapter;

    public static int tabDragnow;
    public static int maxTab;

    public static int tabIndexListNow;
    public static int tabIndexListDragNow;

    void tabClick(object data)
    {
        StartCoroutine(tabClicks(data));
    }
    /// <summary>
    /// The only yield is the early exit, so the body runs to completion inside the StartCoroutine
    /// call.
    /// </summary>
    IEnumerator tabClicks(object data)
    {
        int tabId = (int)data;

        if(tabId == currentTab)
        {
            yield break;
        }
        currentTab = tabId;
        // Find the clicked tab's position in adapter and make it the swipe detector's index, so
        // the next swipe starts from this tab. If the id is not in adapter, the previous index is
        // kept.
        for (int i = 0; i < adapter.Count; i++)
        {
            TabScript item = adapter[i];
            if (item.tabId == tabId)
            {
                tabIndexListDragNow = i;
            }
        }
        tabIndexListNow = tabIndexListDragNow;

        SwipeDetector.maxTab = adapter.Count;
        SwipeDetector.idTab = tabIndexListDragNow;
        // All tabs are switched off first; each block below then turns on one tab and shows only
        // its own form.
        tabQuestMain.turnOff();
        tabQuestDaily.turnOff();
        tabQuestCheckin.turnOff();
        tabQuestDaily2.turnOff();
        if(currentTab == tabQuestMain.tabId)
        {
            tabQuestMain.turnOn();
            AchievementScene.showGo(this.FormMain);
            AchievementScene.hideGo(this.FormDaily);
            AchievementScene.hideGo(this.FormCheckin);
            AchievementScene.hideGo(this.FormDaily2);
            // Only the main and check-in tabs make a call here; their lists are built when the
            // matching events reach ProcessKEvent.
            GGHttpRequest.getInstance().getAchievement();
        }
        if(currentTab == tabQuestDaily.tabId)
        {
            tabQuestDaily.turnOn();
            AchievementScene.showGo(this.FormDaily);
            AchievementScene.hideGo(this.FormMain);
            AchievementScene.hideGo(this.FormCheckin);
            AchievementScene.hideGo(this.FormDaily2);
        }
        if (currentTab == tabQuestDaily2.tabId)
        {
            tabQuestDaily2.turnOn();
            AchievementScene.showGo(this.FormDaily2);
            AchievementScene.hideGo(this.FormMain);
            AchievementScene.hideGo(this.FormCheckin);
            AchievementScene.hideGo(this.FormDaily);
            FormDaily2.GetComponent<Quest_Daily2>().InitInbox();
        }
        if(currentTab == tabQuestCheckin.tabId)
        {
            tabQuestCheckin.turnOn();
            AchievementScene.showGo(this.FormCheckin);
            AchievementScene.hideGo(this.FormDaily);
            AchievementScene.hideGo(this.FormMain);
            AchievementScene.hideGo(this.FormDaily2);
            GGHttpRequest.getInstance().getDiemdanhStatus();
        }
    }

    public static void showGo(GameObject go)
    {
        if(go == null)
        {
            return;
        }
        if (!go.activeSelf)
        {
            go.gameObject.SetActive(true);
        }
    }

    public static void hideGo(GameObject go)
    {
        if(go == null)
        {
            return;
        }
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
    }

    private void initDataCheckin(List<DiemDanhHangNgay> lstDiemdanh)
    {
        AchievementFormCheckin.showYourSelf(lstDiemdanh, delegate(object data1)
        {
            string s = (string)data1;
        });
    }

    void Start()
    {
        autoLocalScale = new Vector3(1f, 1f, 1f);
        tabQuestMain.setData(3, "THÀNH TÍCH");
        tabQuestCheckin.setData(2, "ĐIỂM DANH");
        tabQuestDaily2.setData(0, "TUẦN HOÀN");
        UserModel.getInstance().getAllHero = false;
        UserModel.getInstance().getAllItem = false;
        tabQuestMain.onClickCallback(tabClick);
        tabQuestDaily.onClickCallback(tabClick);
        tabQuestCheckin.onClickCallback(tabClick);
        tabQuestDaily2.onClickCallback(tabClick);
        // Opens the tab with id 0 first.
        tabClick(tabQuestDaily2.tabId);

        Debug.Log("NEW: " + UserModel.User.newAchie);
    }


    void Update()
    {
        if(todayReceived == 0)
        {
            Util.showGo(note_Checkin);
        }
        else
        {
            Util.hideGo(note_Checkin);
        }

        if(UserModel.User.newAchie == 0)
        {
            Util.hideGo(note_questTH);
        }else
        {
            Util.showGo(note_questTH);
        }

        // A swipe index outside adapter throws here and the exception is ignored, which leaves the
        // current tab unchanged.
        try
        {
            tabIndexListDragNow = SwipeDetector.idTab;
            TabScript item = adapter[tabIndexListDragNow];
            tabDragnow = item.tabId;
            if (tabDragnow != currentTab)
            {
                tabClick(tabDragnow);
            }
        }
        catch
        {
        }

        // Swiping is allowed only while CanvasPopup has no children. GetComponentInChildren
        // returns the object's own Transform first, so childCount counts CanvasPopup's direct
        // children.
        GameObject objPopup = GameObject.Find("CanvasPopup");
        Transform transPopup = objPopup.GetComponentInChildren<Transform>();
        int countPopup = transPopup.childCount;
        if(countPopup == 0)
        {
            SwipeDetector.isCheckPopup = true;
        }
        else
        {
            SwipeDetector.isCheckPopup = false;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Same pair decoding as in AchievementFormScript: (level, count) pairs are matched by
        // position to listAchievement.
        if (eventId == XConstant.MISSION_GET_STATUS)
        {
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            UserModel.getInstance().listAchie.Clear();
            int j = 0;
            int dataCount = GGDataBase.getInstanse().listAchievement.Count;
            for(int i = 0; i < commonVector.aLong.Count; i+=2)
            {
                int level = (int)commonVector.aLong[i];
                int count = (int)commonVector.aLong[i + 1];
                if(j < dataCount)
                {
                    AchievementModel ach = GGDataBase.getInstanse().listAchievement[j].ShallowCopy();
                    if(level < 0)
                    {
                        ach.isDone = true;
                        ach.currentLevel = Mathf.Abs(level);
                        ach.status = count;
                        UserModel.getInstance().listAchie.Add(ach);
                    }else if(level < ach.required.Length)
                    {
                        ach.currentLevel = Mathf.Abs(level) + 1;
                        ach.status = count;
                        UserModel.getInstance().listAchie.Add(ach);
                    }
                    j++;
                }
            }
            List<AchievementModel> achieList = UserModel.getInstance().listAchie.ToList();
            AchievementFormScript.showYourSelf(achieList, delegate(object data1)
            {
                string str = (string)data1;
            });
        }
       else if (eventId == XConstant.DIEMDANH_STATUS)
        {
            pbdson.CommonVector result = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // Payload layout: aLong[0] is today's received flag and the next value is the day to
            // check. Then come 30 VIP ids, then the reward data for RewardModel.parseListReward.
            // Each field is removed from the front as it is read.
            todayReceived = (int)result.aLong[0];
            if(todayReceived == 0)
            {
                Util.showGo(note_Checkin);
            }
            else
            {
                Util.hideGo(note_Checkin);
            }
            result.aLong.RemoveAt(0);
            dayToCheck = (int)result.aLong[0];
            result.aLong.RemoveAt(0);
            List<int> lstVipId = new List<int>();
            // The payload must carry 30 VIP ids and at least 30 rewards. Day i+1 takes lstVipId[i]
            // and list[i], so index 0 becomes day 1.
            for(int k = 0; k < 30; k++)
            {
                lstVipId.Add((int)result.aLong[0]);
                result.aLong.RemoveAt(0);
            }
            List<RewardModel> list = RewardModel.parseListReward(result.aLong);
            Debug.Log("LST REWARD: " + list.Count);
            List<DiemDanhHangNgay> lstDiemDanh = new List<DiemDanhHangNgay>();
            for(int i = 0; i < 30; i++)
            {
                DiemDanhHangNgay diemDanh = new DiemDanhHangNgay();
                diemDanh.day = i + 1;
                diemDanh.vipId = lstVipId[i];
                diemDanh.mItem = list[i];
                lstDiemDanh.Add(diemDanh);
            }
            initDataCheckin(lstDiemDanh);
        }
    }

    /// <summary>
    /// One check-in cell's data: its 1-based day number, the VIP id shown with the x2 label, and
    /// its reward.
    /// </summary>
    public class DiemDanhHangNgay
    {
        public int vipId;
        public int day;
        public RewardModel mItem;
    }
}
