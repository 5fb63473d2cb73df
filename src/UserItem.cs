/*
 * Keeps a hero index set through showInforHero. After the base class handles an event,
 * TOP_PLAYER_INFOR and LOG_USER_INFOR replies are parsed as UserData.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class UserItem : GameStateListener
{
	public string username;

	public int heroIndex;

	void Start ()
	{

	}

	void Update ()
	{
		
	}

	public void showInforHero (int heroIndex)
	{
		this.heroIndex = heroIndex;
	}

	public void showPvpInfor ()
	{
		
	}

	public void showInfor ()
	{
		
	}

	public override void ProcessKEvent (int actionId , byte[] data)
	{
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.TOP_PLAYER_INFOR || actionId == XConstant.LOG_USER_INFOR) {
			UserData userData = GGHttpRequest.parse <UserData> (data);
		}
	}

}
