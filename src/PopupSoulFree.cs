/*
 * Shows the wait until one hero's free soul reward can be claimed, and sends the claim. Start
 * requests the status, and the SOUL_FREE_STATUS reply stores the remaining time in countDown and
 * stamps timeNow. Update then calls updateTime whenever Timer reports time passed since timeNow,
 * so countDown and timeNow must always be advanced together. The SOUL_FREE_RECEIVE reply writes
 * the hero's new soul count, opens the call-hero popup, refreshes the upgrade scene and destroys
 * this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel;
using pbdson;
using GameProtocol;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PopupSoulFree : GameStateListener
{

    public Text labelTime;  
    public Text labelText;
    public Image iconHero;
    float countDown;

    private System.DateTime timeNow;
    public int heroId;
    // Use this for initialization
    void Start()
    {
        GGHttpRequest.getInstance().soulFreeStatus();
        iconHero.sprite = Util.getSpriteHeroCard(heroId);
    }

    public void updateTime()
    {
        long psTime = Timer.calculatingTimePass(timeNow.Ticks);
        countDown -= psTime;
        timeNow = System.DateTime.Now;
        labelTime.text = string.Empty + Timer.calculatingTimeDisplay((int)countDown, "hh/mm/ss");
        labelText.text = "Thời gian nhận \ntàn hồn miễn phí";
        if (countDown <= 0)
        {
            // Clamping to exactly 0 is what lets soulFreeReceive's equality test pass after a
            // countdown overshoots below zero.
            countDown = 0;
            labelText.text = "Nhận tàn hồn \nmiễn phí";
            labelTime.text =string.Empty;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (countDown > 0)
        {
            if (Timer.calculatingTimePass(timeNow.Ticks) > 0)
            {
                updateTime();
            }
        }
    }

    public void CancelReceive()
    {
        Destroy(this.gameObject);
    }

    public void soulFreeReceive()
    {
        if (countDown == 0)
        {
            GGHttpRequest.getInstance().soulFreeReceive(heroId);
        }
        else
        {
            Toast.show("Chưa thể nhận tàn hồn miễn phí", 1.5f);
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if(eventId == XConstant.SOUL_FREE_RECEIVE)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            // Reply layout: aLong[0] is the new wait, aLong[1] is the hero's soul count.
            countDown = result.aLong[0];
            List<int> aHeroCall = new List<int>();
            aHeroCall.Add(heroId);
            UserModel.User.getHeroSoul(heroId).soul = (int)result.aLong[1];

            PopUpCallHero.ShowYourself(heroId, 1);
            GGHttpRequest.Http.getSoulList();
            GameObject.Find("Script").GetComponent<UpgradeHeroScene>().refeshSoul();
            Destroy(this.gameObject);
        }
        else if(eventId == XConstant.SOUL_FREE_STATUS)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            countDown = result.aLong[0];
            timeNow = System.DateTime.Now;
            if (countDown == 0)
            {
                labelText.text = "Nhận tàn hồn \nmiễn phí";
                labelTime.text = string.Empty;
            }
            else
            {
                updateTime();
            }
        }
    }
}
