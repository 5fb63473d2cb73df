/*
 * Binds one row of the auto-PvP result log: enemy name, clan label, a colored result label and a
 * horizontal strip of reward items. A row can be reused, so initItem destroys the reward objects
 * it made earlier before it builds new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class ItemRewardAutoPvp : MonoBehaviour
{
    public Transform reward_layout;

    public Text nameEnemy, clan, status_txt;
    public ScrollRect m_ScrollRect;

    List<GameObject> lstChildReward = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    public void initItem(InfoEnemy info)
    {
        nameEnemy.text = info.nameEnemy;
        // An empty clan name shows a dash placeholder in place of the label followed by the name.
        clan.text = info.nameClan.Length == 0 ? "Liên minh: ---" : Util.SpilitString("Liên minh: "+info.nameClan,25);

        if (info.isWin)
        {
            status_txt.color = Color.red;
            status_txt.text = "Thua";
        }
        else
        {
            status_txt.color = Color.green;
            status_txt.text = "Thắng";
        }

        int reward_num = info.listReward.Count;
        // Fallback item width, replaced by the width of each spawned prefab when that width is
        // nonzero, so the last prefab's width wins.
        float itemwidth = 90;
        foreach (GameObject go in lstChildReward)
        {
            Destroy(go);
        }
        lstChildReward.Clear();
        foreach (RewardModel rm in info.listReward)
        {
            GameObject gameObject = Util.createPrefabWithParent("Prefabs/Common/ItemReward", reward_layout);
            RectTransform rect = gameObject.GetComponent<RectTransform>();
            if(rect != null)
            {
                if(rect.sizeDelta.x != 0)
                {
                    itemwidth = rect.sizeDelta.x;
                }
            }
            Util.showGo(gameObject);
            lstChildReward.Add(gameObject);
            ItemRewardController irc = gameObject.GetComponent<ItemRewardController>();

            irc.InitData(rm, false);
        }
        m_ScrollRect.horizontalNormalizedPosition = 0f;

        //set size of scroll
        float width_scroll = m_ScrollRect.GetComponent<RectTransform>().sizeDelta.x;
        float len_content = itemwidth * reward_num;

        // Scrolling is on only when the strip is wider than the view. For example, 4 rewards at 90
        // give 360 against a 300-wide view, so scrolling is enabled. With no rewards the current
        // setting is left as it is.
        if (len_content >0)
            m_ScrollRect.enabled = len_content > width_scroll;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
