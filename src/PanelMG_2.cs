/*
 * Event panel that requests the event list on initData and sends gift codes. Both replies come
 * back through ProcessKEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class PanelMG_2 : BasePanel
{
    public VerticalPoolGroup scrollview;
	public InputField inputGiftCode;

    public override void initData(int idTab)
    {
        base.initData(idTab);
        GGHttpRequest.getInstance().getEventList();
    }

    public void fillData(CommonVector cv)
    {
        
    }

	public void sendGiftCode()
	{ 
		// An empty input sends nothing.
		if (inputGiftCode.text.Length > 0) {
			GGHttpRequest.getInstance().sendGiftCode (inputGiftCode.text);
		}
	}

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.EVENT_LIST)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            fillData(comm);
        }
		else if(eventId == XConstant.SEND_GIFTCODE)
		{
			// The reply shows its result in PopupGif, and the field is cleared for the next code.
			CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
			PopupGif.ShowYourself(comm, false);
			inputGiftCode.text = string.Empty; 
		}
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
