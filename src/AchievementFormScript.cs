/*
 * Shows the main achievement list in a vertical pool and turns each row tap into either a claim or
 * a reward preview. A MISSION_GET_STATUS payload becomes AchievementModel copies stored in
 * UserModel.listAchie. showYourSelf then activates the Quest_Main form, loads the list into the
 * pool and stores the callback. The pool's cell delegate, bound once, initializes each
 * AchievementItem and sets its click handler. Finished rows call missionRecieve; unfinished ones
 * preview the current level's award in PopupGif.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class AchievementFormScript : GameStateListener
{
    [SerializeField]
    VerticalPoolGroup m_VPool;

    OnPublicDataCallback onChooseMissionCallback;

    /// <summary>
    /// Ensures howToUseCellData is bound only once per component; refilling the pool reuses the
    /// first delegate.
    /// </summary>
    bool isInitPool = false;

    private List<object> adapter = new List<object>();

    private void fillData(List<AchievementModel> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }
        onShow();
    }
    void onShow()
    {
        initPool();
        m_VPool.setAdapter(adapter, isAppend: false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void initPool()
    {
        if (isInitPool)
        {
            return;
        }
        isInitPool = true;
        // The delegate runs for each cell as the pool fills it, so the click handler is reassigned
        // every time a cell is reused.
        m_VPool.howToUseCellData(delegate(GameObject go, object data)
        {
            AchievementItem item = go.GetComponent<AchievementItem>();
            if (data is AchievementModel)
            {
                item.initData((AchievementModel)data);
            }
            // Set on every cell, but it acts only when showYourSelf was given a non-null callback.
            // _data is the AchievementModel that AchievementItem.initData stored.
            item.onItemClickCallback = delegate(object _data)
            {
                if (onChooseMissionCallback != null)
                {
                    AchievementModel achie = (AchievementModel)_data; 
                    // isDone is set when the status payload carried a negative level; such rows
                    // are claimed directly by achievement id.
                    if (achie.isDone)
                    {
                        GGHttpRequest.getInstance().missionRecieve(achie.id);
                    }
                    else
                    {
                        List<RewardModel> list = new List<RewardModel>();
                        // currentLevel is 1-based, so level 2 reads listAward[1]; it must be at
                        // least 1 and within listAward.
                        AchievementAward award = achie.listAward[achie.currentLevel - 1];
                        for (int j = 0; j < award.listAwardItem.Count; j++)
                        {
                            AchievementAwardItem itemReward = award.listAwardItem[j];
                            // Award types map to reward classes: 1 usable item with count, 2 gem
                            // with level, 3 item, 4 silver, 5 gold. Any other type is left out of
                            // the preview.
                            int type = itemReward.type;
                            if(type == 1)
                            {
                                ItemUseReward useReward = new ItemUseReward();
                                useReward.id = itemReward.id;
                                useReward.resKey = itemReward.id;
                                useReward.count = itemReward.count;
                                list.Add(useReward);
                                useReward.numb_show = useReward.count;
                            }
                            else if(type == 2)
                            {
                                GemReward gem = new GemReward();
                                gem.id = itemReward.id;
                                gem.resKey = itemReward.id;
                                gem.level = itemReward.level;
                                gem.numb_show = itemReward.level;
                                list.Add(gem);
                            }
                            else if(type == 3)
                            {
                                ItemReward item1 = new ItemReward();
                                item1.id = itemReward.id;
                                item1.resKey = itemReward.id;
                                item1.level = itemReward.level;
                                item1.level = 1;
                                item1.numb_show = itemReward.level;
                                list.Add(item1);
                            }
                            else if(type == 4)
                            {
                                SilverReward silver = new SilverReward();
                                silver.silver = itemReward.count;
                                silver.numb_show = silver.silver;
                                list.Add(silver);
                            }
                            else if(type == 5)
                            {
                                GoldReward gold = new GoldReward();
                                gold.gold = itemReward.count;
                                gold.numb_show = gold.gold;
                                list.Add(gold);
                            }
                        }
                        // The preview list can be empty if none of the award items has a known
                        // type.
                        PopupGif.ShowYourself(list, null);
                    }
                }
            };
        });
    }

    static Transform createAchievement()
    {
        // Looked up by fixed path under Util.CanvasPanel, so the form must already exist in that
        // hierarchy.
        Transform formTransform = Util.CanvasPanel.Find("Panel/PanelCenter/Form/Quest_Main");
        if (formTransform == null)
        {
        }
        return formTransform;
    }

    public static void showYourSelf(List<AchievementModel> lst, OnPublicDataCallback onChooseMissionCallback)
    {
        Transform formTransform = AchievementFormScript.createAchievement();
        // Unlike the check-in form, this form is explicitly activated before its list is filled.
        Util.showGo(formTransform.gameObject);
        AchievementFormScript formScript = formTransform.GetComponent<AchievementFormScript>();
        formScript.fillData(lst);
        formScript.onChooseMissionCallback = onChooseMissionCallback;
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.MISSION_RECIEVE)
        {
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            PopupGif.ShowYourself(commonVector);
        }
        else if (actionId == XConstant.DIEMDANH_REWARD)
        {

        }
        else if (actionId == XConstant.MISSION_GET_STATUS)
        {
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            UserModel.getInstance().listAchie.Clear();
            int j = 0;
            int dataCount = GGDataBase.getInstanse().listAchievement.Count;
            // aLong holds one (level, count) pair per achievement, in the same order as GGDataBase
            // listAchievement. j walks that catalogue, and pairs past its end are ignored.
            for (int k = 0; k < commonVector.aLong.Count; k += 2)
            {
                int level = (int)commonVector.aLong[k];
                int count = (int)commonVector.aLong[k + 1];
                if (j < dataCount)
                {
                    AchievementModel ach = GGDataBase.getInstanse().listAchievement[j].ShallowCopy();
                    // A negative level marks a finished achievement whose level is its absolute
                    // value: -3 gives currentLevel 3 and isDone true. A level from 0 to
                    // required.Length-1 is in progress at level+1: 2 gives currentLevel 3. A level
                    // at or past required.Length drops the entry, but j still advances so later
                    // pairs stay aligned.
                    if (level < 0)
                    {
                        ach.isDone = true;
                        ach.currentLevel = Mathf.Abs(level);
                        ach.status = count;
                        UserModel.getInstance().listAchie.Add(ach);
                    }
                    else if (level < ach.required.Length)
                    {
                        ach.currentLevel = Mathf.Abs(level) + 1;
                        ach.status = count;
                        UserModel.getInstance().listAchie.Add(ach);
                    }
                    j++;
                }
            }
            // ToList gives the form its own list, so a later Clear on listAchie does not empty the
            // list handed to the pool.
            List<AchievementModel> achieList = UserModel.getInstance().listAchie.ToList();
            Debug.Log("COUNT MISSION: " + UserModel.User.newAchie);
            // Static showYourSelf finds the form again by path. The non-null callback passed here
            // is what enables the row taps above.
            showYourSelf(achieList, delegate(object data1)
            {
                string dataStr = (string)data1;
            });
        }
    }
}
