/*
 * Writes one defense-log line: who raided and how much silver, or the failed-raid text when silver
 * is zero or less, plus the formatted time.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class ItemHistoryDef : MonoBehaviour {
	
	public Text info;
	public Text time;

	public void initData(DefenseLog iLog)
	{
		if(iLog.silver > 0)
		{
			info.text = UIText.StringColor(iLog.screenname, "#eeba0c") + " cướp " + UIText.StringColor(iLog.silver + "", "#eeba0c") +  " bạc" ;
		}
        else
        {
			info.text = UIText.StringColor(iLog.screenname, "#eeba0c") + " cướp thất bại" ;
		}

		time.text = Timer.getTimeDisplay (iLog.time);

	}
}
