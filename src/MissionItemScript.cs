/*
 * One mission row in a list. initData copies a MissionModel into the title, icon, description and
 * progress texts, and shows the done marker for any non-zero status. onClick hands the model to
 * onItemClickCallback, and missionRecieve asks the server to receive the mission by its id.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionItemScript : GameStateListener
{
    //thuc hien call back khi nhan gift
    public OnPublicDataCallback onItemClickCallback;

    public Image icon;
    public Text name;
    public Text desc;
    public Text status;
    public GameObject objDone;
    public MissionModel model;
    /// <summary>
    /// Set only by initData, so clicks before it arrive do nothing.
    /// </summary>
    private object data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onClick()
    {
        //trigger callback
        if (onItemClickCallback != null && data != null)
        {
            onItemClickCallback(data);
        }

    }


    public void missionRecieve()
    {
        // Needs initData to have set model first.
        GGHttpRequest.getInstance().receiveMission(model.id);
    }

    public void initData(MissionModel achi)
    {

        model = achi;
        data = achi;
        name.text = achi.strTitle;
        // The icon is loaded from the resource folder path followed by idIcon.
        icon.sprite = Util.createSprite("Images/AchievementScene/" + achi.idIcon);
        desc.text = achi.strContent;
        status.text = "Trạng thái: " + achi.curNumber + "/" + achi.number;
        // Only status 0 hides the marker; any other value shows it.
        if(achi.status ==0)
        {
            objDone.SetActive(false);
        }
        else {
            objDone.SetActive(true);
        }


    }

}
