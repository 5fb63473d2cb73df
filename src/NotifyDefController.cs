/*
 * Status panel for an active defense. It lists attacker logs, shows the silver reward and a
 * countdown, and switches between the in-progress and finished states. The countdown lives in the
 * shared user model, and setTimeDef decrements it every frame from Update, using lastTimeDef as
 * the previous tick.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class NotifyDefController : MonoBehaviour{

	public VerticalPoolGroup scrollviewLog;
	public Text tStatus;
	public Text reward;
	public Text timeRemain;
	public GameObject stopBtn;
	public GameObject receiveBttn;

	private List<object> lstDefenseLog = new List<object>();

	public void initPanel()
    {
        // Clearing first keeps repeated initPanel calls from stacking duplicate log rows.
        lstDefenseLog.Clear();
        scrollviewLog.howToUseCellData((go, data) =>
            {
                ItemHistoryDef iDef = go.GetComponent<ItemHistoryDef>();
                iDef.initData((DefenseLog)data);
            });

        lstDefenseLog.AddRange(UserModel.getInstance().miniThuThanh.conquestList.attacker.OfType<object>());
		timeRemain.text = Timer.calculatingTimeDisplay (UserModel.getInstance().miniThuThanh.conquestList.countdown);

        onUpdatePanel();
        setTimeDef();
    }
	
    public void setTimeDef()
    {
		if (UserModel.getInstance().miniThuThanh.conquestList.countdown > 0) {
			long time = Timer.calculatingTimePass (UserModel.getInstance().miniThuThanh.lastTimeDef.Ticks);
			if(time > 0)
			{
				// lastTimeDef moves to now after the subtraction, so the same elapsed time is not
				// subtracted again on the next frame.
				UserModel.getInstance().miniThuThanh.conquestList.countdown -= (int)time;
				UserModel.getInstance().miniThuThanh.lastTimeDef = System.DateTime.Now;
				timeRemain.text = Timer.calculatingTimeDisplay (UserModel.getInstance().miniThuThanh.conquestList.countdown);
			}
			
		} 
        
		// Once the countdown is zero or less, the panel switches to the finished state, and this
		// repeats on every later frame.
		if(UserModel.getInstance().miniThuThanh.conquestList.countdown <= 0)
        {
             
			onUpdatePanel ();
		}
	}

	private void onUpdatePanel()
    {
        // The in-progress branch calls setTimeDef. That method calls back here only once the
        // countdown is zero or less, and this branch does not call setTimeDef again.
        if (UserModel.getInstance().miniThuThanh.conquestList.countdown <= 0) {
            receiveBttn.SetActive (true);
			tStatus.text = "THỦ THÀNH THÀNH CÔNG";
			timeRemain.transform.parent.gameObject.SetActive (false);
			stopBtn.SetActive (false);
		} else {
            receiveBttn.SetActive (false);
			tStatus.text = "ĐANG THỦ THÀNH";
			timeRemain.transform.parent.gameObject.SetActive (true);
			setTimeDef ();
            scrollviewLog.setAdapter(lstDefenseLog);
            
		}
		reward.text = "" + UserModel.getInstance ().miniThuThanh.conquestList.silver;
	}

    public void onGetReward()
    {
        GGHttpRequest.getInstance().getReward();
    }

    public void onCancelRequest()
    {
        // Cancellation is sent only after the confirm button is pressed.
        PopupConfirm.showYourSelf("Hủy bỏ nhiệm vũ sẽ mất toàn bộ phần thưởng, bạn có muốn tiếp tục?",
            "Đồng ý",
            "Hủy",
            new OnPublicDataCallback((data) =>
            {
                GGHttpRequest.getInstance().cancelProtect(DEFEND_CANCEL_TYPE.RECEIVE);
            }),
            null,
            null,
            null);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		setTimeDef ();
	}
}
