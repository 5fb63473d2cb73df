/*
 * One recovery-event row. InitData fills the texts, rebuilds the reward children and turns
 * scrolling on only when they overflow. Update counts the model's time down each frame, and the
 * click requests a recovery while tries remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class ItemLookBack : MonoBehaviour
{
    public Text name_txt;
    public Text times_count_txt;
    public Text time_countdown_txt;
    public Text fee_txt;
    public Image icon_price;
    public Transform reward_layout;
    public ScrollRect m_ScrollRect;

    RecoveryEventModel model;

    List<GameObject> lstChildReward = new List<GameObject>();
    public void InitData(RecoveryEventModel data)
    {
        this.model = data;
        this.name_txt.text = data.nameRecovery;
        this.times_count_txt.text = "Được tìm lại: " + data.maxTimes;
        this.fee_txt.text = data.feeGold + " Tìm lại";
        this.time_countdown_txt.text = Timer.calculatingTimeDisplay(data.timeCountdown.Time, "hh/mm/ss");

        // Each item's width is the nonzero sizeDelta.x of the last created item, or 110 otherwise.
        // For example, 5 items of width 110 give 550, and scrolling turns on only if that exceeds
        // the ScrollRect's own width.
        int numberRewardItem = data.lstReward.Count;
        float widthRewardItem = 110;
        // Old reward objects are destroyed first so calling InitData again does not stack rewards.
        foreach (var rw in lstChildReward)
        {
            Destroy(rw);
        }
        lstChildReward.Clear();
        foreach (var item in data.lstReward)
        {
            GameObject obj = Util.createPrefabWithParent("Prefabs/Common/ItemReward", reward_layout);

            RectTransform rectTransform = obj.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                if (rectTransform.sizeDelta.x != 0)
                {
                    widthRewardItem = rectTransform.sizeDelta.x;
                }
            }
            Util.showGo(obj);
            lstChildReward.Add(obj);

            ItemRewardController itemRw = obj.GetComponent<ItemRewardController>();
            itemRw.InitData(item);
        }
        m_ScrollRect.horizontalNormalizedPosition = 0f;
        float childScrollWidth = m_ScrollRect.GetComponent<RectTransform>().sizeDelta.x;
        float totalWidth = widthRewardItem * numberRewardItem;
        // With no rewards the total is 0 and the ScrollRect keeps its current enabled state.
        if (totalWidth > 0)
        {
            m_ScrollRect.enabled = totalWidth > childScrollWidth;
        }
    }

    public void LookBackClick()
    {
        if (model.maxTimes > 0)
        {
            GGHttpRequest.Http.GetRecoveryEvent(this.model.type);
        }
        else
        {
            Toast.show("Đã hết lượt tìm lại!", 2);
        }
    }
    void Start()
    {

    }

    /// <summary>
    /// Requires InitData to have run, since model is read every frame.
    /// </summary>
    void Update()
    {
        long passTime = Timer.calculatingTimePass(model.timeCountdown.TimeNow);
        if (passTime > 0)
        {
            model.timeCountdown -= passTime;

            time_countdown_txt.text = Timer.calculatingTimeDisplay(model.timeCountdown.Time, "hh/mm/ss");
            if (model.timeCountdown <= 0L)
            {
                model.timeCountdown = 0L;
            }

        }

    }
}
