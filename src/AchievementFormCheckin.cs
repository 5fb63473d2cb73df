/*
 * Fills a pooled grid with one cell per check-in day and reacts to the check-in reward event.
 * showYourSelf finds the form under Util.CanvasPanel and copies the day list into adapter. It
 * binds the pool's cell delegate once, then hands the adapter to the pool, which calls
 * CheckinItem.initData for each DiemDanhHangNgay cell. On DIEMDANH_REWARD it advances the static
 * check-in counters on AchievementScene, shows the parsed rewards and calls getDiemdanhStatus
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementFormCheckin : GameStateListener
{
    [SerializeField]
    GridPoolGroup m_VPool;

    /// <summary>
    /// Guards initPoolHero so the cell delegate is registered with m_VPool only on the first fill;
    /// later fills reuse that same delegate.
    /// </summary>
    bool isInitPool = false;

    OnPublicDataCallback onChooseItemCallback;

    private List<object> adapter = new List<object>();

    private void fillDataHero(List<AchievementScene.DiemDanhHangNgay> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }
        onShowHero();
    }
    void onShowHero()
    {

        initPoolHero();
        // isAppend false replaces the grid's contents instead of adding to them, so a refill does
        // not stack a second set of days.
        m_VPool.setAdapter(adapter, isAppend: false);
    }

    void initPoolHero()
    {
        if (isInitPool)
        {
            return;
        }
        isInitPool = true;
        m_VPool.howToUseCellData(delegate(GameObject go, object data)
        {
            CheckinItem itemUI = go.GetComponent<CheckinItem>();
            if (data is AchievementScene.DiemDanhHangNgay)
            {
                itemUI.initData((AchievementScene.DiemDanhHangNgay)data);
            }
            else if (data is string[])
            {

            }
        });
    }

    static Transform createHeroForm()
    {
        Transform formTransform = Util.CanvasPanel.Find("Panel/PanelCenter/Form/Quest_CheckIn");
        if (formTransform == null)
        {
        }
        return formTransform;
    }
    public static void showYourSelf(List<AchievementScene.DiemDanhHangNgay> lst, OnPublicDataCallback onChooseHeroCallback)
    {
        Transform formTransform = AchievementFormCheckin.createHeroForm();
        AchievementFormCheckin formScript = formTransform.GetComponent<AchievementFormCheckin>();
        formScript.fillDataHero(lst);
        formScript.onChooseItemCallback = onChooseHeroCallback;
    }

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {

    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.MISSION_RECIEVE)
        {

        }
        else if (actionId == XConstant.DIEMDANH_REWARD)
        {
            // Advance the shared day counter and mark today as claimed. CheckinItem.initData ticks
            // every day below dayToCheck, and CheckinItem.onClick refuses a second claim while
            // todayReceived is 1.
            AchievementScene.dayToCheck++;
            AchievementScene.todayReceived = 1;
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            PopupGif.ShowYourself(commonVector);
            GGHttpRequest.getInstance().getDiemdanhStatus();
        }
    }
}
