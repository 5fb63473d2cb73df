/*
 * Renders one achievement row and forwards taps. initData stores the model and loads the icon by
 * achievement id. It shows the description and progress for the 1-based currentLevel, plus a done
 * marker. onClick passes the stored model to the onItemClickCallback that the owning list set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : GameStateListener {

    public OnPublicDataCallback onItemClickCallback;

    private object data;

    public Image icon;
    public Text name;
    public Text desc;
    public Text status;
    public GameObject objDone;
    public AchievementModel model;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onClick()
    {
        // Taps before initData, or with no callback set, are ignored.
        if (onItemClickCallback != null && data != null)
        {
            onItemClickCallback(data);
        }
    }

    public void missionRecieve()
    {
        GGHttpRequest.getInstance().missionRecieve(model.id);
    }

    public void initData(AchievementModel achi)
    {
        model = achi;
        data = achi;
        name.text = achi.name;
        icon.sprite = Util.createSprite("Images/AchievementScene/" + achi.id);
        desc.text = achi.listDesc[achi.currentLevel - 1];
        status.text = "Trạng thái: " + achi.status + "/" + achi.required[achi.currentLevel - 1];
        if(!achi.isDone)
        {
            objDone.SetActive(false);
        }
        else
        {
            objDone.SetActive(true);
        }
    }
}
