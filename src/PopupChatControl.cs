/*
 * Drives a tabbed chat popup with world, clan, cross-server, support and external-group tabs.
 * InitPopup wires the pooled scroll view and the tab callbacks, then selects a tab. TabOnclick
 * queues history requests into lstAct and sends them as one batch; when nothing was queued, it
 * draws the cached messages at once. Server replies come back through ProcessKEvent, which appends
 * parsed messages to the MiniModel lists, advances each channel's last request time and calls
 * setAdapter to redraw. Every frame, Update counts down the visible channel's refresh value,
 * re-requests its history at zero, and shows the held count of item use 9.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupChatControl : GameStateListener
{
	/// <summary>
	/// Tab ids are matched against each TabScript.tabId under TabGroup.
	/// </summary>
	public const int TAB_WORLD = 0;
	public const int TAB_CLAN = 1;
	public const int TAB_LINK_SERVER = 2;
	public const int TAB_SUPPORT = 3;
    public const int TAB_FBGROUP = 4;
	/// <summary>
	/// Value that each channel's refresh countdown is reset to whenever a history request or a sent
	/// message starts a new cycle.
	/// </summary>
	public const long TIME_REFRESH = 30;
	public Transform TabGroup;
	public InputField input_chat;
	public Text loaNumber;
	public VerticalPoolGroup scrollView;
	public ChatItem m_PreItemChat;
	/// <summary>
	/// Invoked with null after a successful world or cross-server send reply.
	/// </summary>
	public OnPublicDataCallback chatSuccessCB = null;
    public GameObject tabGroupFB;

	public ChatModel chatClanCurrent = null;
	/// <summary>
	/// Message last clicked in the list; the challenge and replay reply handlers read its names
	/// from here.
	/// </summary>
	public ChatModel chatNow = null;

	/// <summary>
	/// Starts at -1 so the first TabOnclick call never takes the same-tab early return.
	/// </summary>
	private int currTab = -1;
	private int iSvIndex;

	/// <summary>
	/// Requests gathered for one batched send; TabOnclick clears it after sending.
	/// </summary>
	private List<Action> lstAct = new List<Action>();

    public Dropdown fillter;
    /// <summary>
    /// -2 shows all world messages, 1 hides type 7, 2 shows only type 7; currentFills holds the
    /// caption last applied so that reselecting it does nothing.
    /// </summary>
    private int currentFill = -2;
    private string currentFills = "Tất cả";


    /// <summary>
    /// lstAct is cleared first, and the optional item request is only queued here so that
    /// TabOnclick sends it in the same batch. initPool must run before TabOnclick because
    /// TabOnclick may call setAdapter, which needs the cell callbacks.
    /// </summary>
    public void InitPopup(int tab)
	{
		lstAct.Clear();
		if (!UserModel.getInstance().getAllItemUse)
		{
			lstAct.Add(GGHttpRequest.Http.genAction(XConstant.ITEM_TUIDO,null));
		}
		initPool();
		initTab();
		TabOnclick(tab);
		GetComponent<TweenPopup>().onShow(null, null);
	}

	private void TabOnclick(int id)
	{
		// Reselecting the open tab returns early, so it never sends a duplicate history request.
		if (currTab == id)
		{
			return;
		}
		currTab = id;

		bool isRequestChat = false;
		foreach (Transform trans in TabGroup)
		{
			TabScript tab = trans.GetComponent<TabScript>();
			if (tab.tabId == id)
			{
				tab.turnOn();
			}
			else
			{
				tab.turnOff();
			}
		}


		// The speaker count is shown only on the two tabs whose sends check item use 9.
		if (id == TAB_WORLD || id == TAB_LINK_SERVER)
		{
			Util.showGo(loaNumber.transform.parent.gameObject);
		}
		else
		{
			Util.hideGo(loaNumber.transform.parent.gameObject);
		}

		switch (id)
		{
			case TAB_WORLD:
				// A request is made only when the countdown has expired or a chat notification is
				// pending. Example: refreshChatWorld 12 and newChatNotify 0 send nothing, so
				// isRequestChat stays false and the cached list is drawn.
				if (MiniModel.Instance.refreshChatWorld <= 0 || UserModel.User.newChatNotify > 0)
				{
					// The countdown is reset before the request so ProcessRefresh does not fire a
					// second request for the same cycle.
					MiniModel.Instance.refreshChatWorld = TIME_REFRESH;
					CommonVector req = new CommonVector();
					req.aLong.Add(MiniModel.Instance.chatWorldLastReqTime);
					lstAct.Add(GGHttpRequest.Http.genAction(XConstant.ACTION_CHAT_HISTORY, req));
					isRequestChat = true;
				}
				break;
			case TAB_CLAN:
				if (UserModel.getInstance().userClan.clanId > 0)
				{
					GGHttpRequest.getInstance().getClanInfo(UserModel.getInstance().userClan.clanId);
				}
				// The clan tab asks for clan info and destroys this popup; the return also skips
				// the batch send, the notify reset and the redraw.
				Object.Destroy(this.gameObject);
				return;
			case TAB_LINK_SERVER:
				if (MiniModel.Instance.refreshChatLinkServer <= 0 || UserModel.User.newChatNotify > 0)
				{
					MiniModel.Instance.refreshChatLinkServer = TIME_REFRESH;
					CommonVector req = new CommonVector();
					req.aLong.Add(MiniModel.Instance.chatLinkServerLastReqTime);
					lstAct.Add(GGHttpRequest.Http.genAction(XConstant.HISTORY_CHAT_SERVER, req));
					isRequestChat = true;
				}
				break;
			case TAB_SUPPORT:
			
				if (MiniModel.Instance.refreshChatSupport <= 0 || UserModel.User.newChatNotify > 0)
				{
					MiniModel.Instance.refreshChatSupport = TIME_REFRESH;
					CommonVector req = new CommonVector();
					req.aLong.Add(MiniModel.Instance.chatSupportLastReqTime);
					lstAct.Add(GGHttpRequest.Http.genAction(XConstant.HISTORY_CHAT_GM, req));
					isRequestChat = true;
				}
				break;
		    case TAB_FBGROUP:
		        // No request is queued here, so the code below calls setAdapter, which has no case
		        // for this tab and only scrolls the existing list.
		        Application.OpenURL("https://community.example/groups/game-chat/");
                break;
		  	}
		// Cleared only after every tab case has read it, so the notification forces at most one
		// refresh.
		UserModel.User.newChatNotify = 0;
		if (lstAct.Count > 0)
		{
			GGHttpRequest.Http.sendSomeRequest(lstAct);
			lstAct.Clear();
		}
		// When a request is in flight, the redraw waits for its reply in ProcessKEvent.
		if (!isRequestChat)
		{
			setAdapter(true);
		}
	}


	/// <summary>
	/// Rebuilds a List&lt;object&gt; from the MiniModel list of the current tab and hands it to the
	/// scroll view; toLast then scrolls to the end. Only the world tab applies the type filter.
	/// </summary>
	public void setAdapter(bool toLast)
	{
		switch (currTab)
		{
			case TAB_WORLD:
				List <object > vtData = new List<object >();
				for (int i = 0; i < MiniModel.Instance.lstChatWorld.Count; i++)
				{
				    // Example: a type 7 message is skipped when currentFill is 1 and kept when it
				    // is 2. A currentFill other than -2, 1 or 2 would add nothing.
				    switch (currentFill)
				    {
				        case -2:
                            vtData.Add(MiniModel.Instance.lstChatWorld[i]);
                            break;
                        case 1:
				            if (MiniModel.Instance.lstChatWorld[i].type != 7)
				            {
                                vtData.Add(MiniModel.Instance.lstChatWorld[i]);
                            }
                            break;
                        case 2:
				            if (MiniModel.Instance.lstChatWorld[i].type == 7)
				            {
                                vtData.Add(MiniModel.Instance.lstChatWorld[i]);
                            }
                            break;
                    }
				}
				scrollView.setAdapter(vtData, false);
				break;
			case TAB_CLAN:
				List<object> vtDataClan = new List<object>();
				for (int i = 0; i < MiniModel.Instance.lstChatClan.Count; i++)
				{
					vtDataClan.Add(MiniModel.Instance.lstChatClan[i]);
				}
				scrollView.setAdapter(vtDataClan, false);
				break;
			case TAB_LINK_SERVER:
				List<object> vtDataServer = new List<object>();
				for (int i = 0; i < MiniModel.Instance.lstChatLinkServer.Count; i++)
				{
					vtDataServer.Add(MiniModel.Instance.lstChatLinkServer[i]);
				}
				scrollView.setAdapter(vtDataServer, false);
				break;
			case TAB_SUPPORT:
				List<object> vtDataGM = new List<object>();
				for (int i = 0; i < MiniModel.Instance.lstChatSupport.Count; i++)
				{
					vtDataGM.Add(MiniModel.Instance.lstChatSupport[i]);
				}
				scrollView.setAdapter(vtDataGM, false);
				break;
		}
		if (toLast)
		{
			scrollView.scrollToLast(0.03f);
		}
	}

    /// <summary>
    /// Lower-cases the name and matches any listed substring, so "Viettel Mobile" matches. The
    /// isTaiTrucTiep flag returns true before the name is read; otherwise sim_name must be non-null
    /// because ToLower is called on it.
    /// </summary>
    public bool isVnOperator(string sim_name)
    {
        if (ClientInfo.isTaiTrucTiep) return true;
        string[] vt = { "viettel", "vinaphone", "mobifone", "vietnamobile", "vinafone", "mobiphone" };
        foreach (string str in vt)
        {
            if (sim_name.ToLower().Contains(str))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Level 5 returns false; level 6 or the isTaiTrucTiep flag returns true.
    /// </summary>
    public bool CheckLevel()
    {
        if (ClientInfo.isTaiTrucTiep || UserModel.getInstance().baseInfo.level > 5)
            return true;
        return false;
    }

    /// <summary>
    /// Every tab gets a click callback that casts its data to int and passes it to TabOnclick. The
    /// clan tab is shown only when a clan id above zero exists, and the group tab is hidden unless
    /// both the level check and the operator check pass.
    /// </summary>
    private void initTab()
	{
		foreach (Transform trans in TabGroup)
		{
			TabScript tab = trans.GetComponent<TabScript>();
			tab.onClickCallback(delegate (object data)
			{
				TabOnclick((int)data);
			});
			// The null check comes first so that clanId is never read from a missing userClan.
			if (tab.tabId == TAB_CLAN && (UserModel.getInstance().userClan == null || UserModel.getInstance().userClan.clanId <= 0))
			{
				Util.hideGo(trans.gameObject);
			}else if (tab.tabId == TAB_CLAN && UserModel.getInstance().userClan.clanId > 0)
			{
				Util.showGo(trans.gameObject);
            }
		    if (tab.tabId == TAB_FBGROUP)
		    {
            if(!CheckLevel() || !isVnOperator(GGHttpRequest.GetNetworkOperatorName()))
		            Util.hideGo(trans.gameObject);
            }
        }
	}

	private void initPool()
	{
		// Each reused cell is filled with its ChatModel and given fresh callbacks that store the
		// clicked message in chatNow before acting.
		scrollView.howToUseCellData(delegate (GameObject go, System.Object data)
		{
			ChatItem cellItem = go.GetComponent<ChatItem>();
			cellItem.initData(data as ChatModel);
		cellItem.onClickCB = delegate(System.Object _data)
			{
				ChatModel chatModel = _data as ChatModel;
				chatNow = chatModel;
				int userID = chatModel.userId;
				// Messages with userId zero or below open nothing. Type 7 messages and the
				// player's own messages pass -1 instead of msgId.
				if (chatModel.userId > 0)
				{
					if (chatModel.userId != UserModel.User.baseInfo.id)
					{
					if (chatModel.type == 7)
						{
						PopupAccountBriefInfo.ShowYourSelf(chatModel.userId, -1, 0);
						}
						else
						{
						PopupAccountBriefInfo.ShowYourSelf(chatModel.userId, chatModel.msgId, 0);
						}
					}
					else
					{
						PopupAccountBriefInfo.ShowYourSelf(chatModel.userId, -1, 0);
					}
				}
			};
			cellItem.ConfirmClickCB = delegate(System.Object _data)
			{
				ChatModel chatModel = _data as ChatModel;
				chatNow = chatModel;
				int userId = chatModel.userId;
				int msgId = chatModel.msgId;
				// The reply arrives as CHALLENGE_BATTLE in ProcessKEvent, which reads the opponent
				// name from chatNow.
				GGHttpRequest.getInstance().challengeBattle(userId, msgId);
			};

			cellItem.onViewClickCB = delegate (System.Object _data)
			{
				ChatModel chatModel = _data as ChatModel;
				chatNow = chatModel;
				// Integer division drops the remainder; for example, 12345 becomes 12.
				long reqTime = chatModel.reqTime / 1000;
				int userId = chatModel.userId;
				GGHttpRequest.getInstance().pvpTDReplay(reqTime, userId);
			};
		});

		// The size of each cell is measured by filling the shared m_PreItemChat template with that
		// cell's data and reading contentSize. The data must be a ChatModel, or the cast throws.
		scrollView.howToUseCellSize(delegate (int index)
		{
			m_PreItemChat.initData((ChatModel)scrollView.getCellData(index));
			return m_PreItemChat.contentSize;
		});
	}

	public void onConfirmSupportClick (System.Object data)
	{

	}

	public void CloseOnClick()
	{
		GetComponent<TweenPopup>().onHide(null, null);
	}

	public void ChallengeClick()
	{
		PopupChatConfirmControl.showYourself(true);
	}

	/// <summary>
	/// HTML tags are stripped before sending. The input box is cleared only when the matching reply
	/// reaches ProcessKEvent, so a failed send keeps the text.
	/// </summary>
	public void onSendClick()
	{
		if (string.IsNullOrEmpty(input_chat.text))
		{
			return;
		}
		string message = UIText.StripHTMLTags(input_chat.text);
		if (currTab == TAB_WORLD)
		{
			// World chat needs a count above zero of item use 9.
			if (UserModel.getInstance().getItemUse(9).count > 0)
			{
				GGHttpRequest.getInstance().sendChatWorld(MiniModel.Instance.chatWorldLastReqTime, message);
			}
			else
			{
				Toast.show("Bạn không đủ loa", 1.5f);
			}
		}
		else if (currTab == TAB_CLAN)
		{
			GGHttpRequest.getInstance().sendClanChat(
				MiniModel.Instance.chatClanLastReqTime, 0, message);
		}
		else if (currTab == TAB_SUPPORT)
		{
			GGHttpRequest.getInstance().sendChatSupport(
				MiniModel.Instance.chatSupportLastReqTime, message);
		}
		else if (currTab == TAB_LINK_SERVER)
		{
			// Cross-server chat needs a count above one, so a count of exactly one shows the
			// toast.
			if (UserModel.getInstance().getItemUse(9).count > 1)
			{
				GGHttpRequest.getInstance().sendChatServer(MiniModel.Instance.chatLinkServerLastReqTime, message);
			}
			else
			{
				Toast.show("Bạn không đủ loa!", 1.5f);
			}
		}
	}

	private void Start()
	{
		
	}

	private void Update()
	{
		// The label is rewritten every frame, so a count updated by a send reply shows on the next
		// frame.
		ProcessRefresh();
		loaNumber.text = string.Empty + numberLoa;
	}

	/// <summary>
	/// Only the countdown of the visible tab advances. Each frame subtracts the time passed; on
	/// reaching zero, the countdown is reset to TIME_REFRESH and a history request is sent from the
	/// stored last request time. The countdowns live in MiniModel, so they carry over between popup
	/// instances.
	/// </summary>
	private void ProcessRefresh()
	{

		if (currTab == TAB_WORLD)
		{
			if (MiniModel.Instance.refreshChatWorld > 0)
			{
				long timePass = Timer.calculatingTimePass(MiniModel.Instance.refreshChatWorld.TimeNow);
				if (timePass > 0)
				{
					MiniModel.Instance.refreshChatWorld -= timePass;
					if (MiniModel.Instance.refreshChatWorld <= 0)
					{
						MiniModel.Instance.refreshChatWorld = TIME_REFRESH;
						GGHttpRequest.getInstance().getHistoryChatWorld(MiniModel.Instance.chatWorldLastReqTime);

					}
				}
			}
		}
		else if (currTab == TAB_CLAN)
		{
			if (MiniModel.Instance.refreshChatClan > 0)
			{
				long timePas = Timer.calculatingTimePass(MiniModel.Instance.refreshChatClan.TimeNow);
				if (timePas > 0)
				{
					MiniModel.Instance.refreshChatClan -= timePas;
					if (MiniModel.Instance.refreshChatClan <= 0)
					{
						MiniModel.Instance.refreshChatClan = TIME_REFRESH;
						GGHttpRequest.getInstance().getHistoryClanChat(MiniModel.Instance.chatClanLastReqTime);

					}
				}
			}
		}
		else if (currTab == TAB_SUPPORT)
		{

			if (MiniModel.Instance.refreshChatSupport > 0)
			{
				long timePass = Timer.calculatingTimePass(MiniModel.Instance.refreshChatSupport.TimeNow);
				if (timePass > 0)
				{
					MiniModel.Instance.refreshChatSupport -= timePass;
					if (MiniModel.Instance.refreshChatSupport <= 0)
					{
						MiniModel.Instance.refreshChatSupport = TIME_REFRESH;
						GGHttpRequest.getInstance().getHistoryChatSupport(MiniModel.Instance.chatSupportLastReqTime);

					}
				}
			}

		}
		else if (currTab == TAB_LINK_SERVER)
		{
			if (MiniModel.Instance.refreshChatLinkServer > 0)
			{
				long timePass = Timer.calculatingTimePass(MiniModel.Instance.refreshChatLinkServer.TimeNow);
				if (timePass > 0)
				{
					MiniModel.Instance.refreshChatLinkServer -= timePass;
					if (MiniModel.Instance.refreshChatLinkServer <= 0)
					{
						MiniModel.Instance.refreshChatLinkServer = TIME_REFRESH;
						GGHttpRequest.getInstance().getHistoryChatServer(MiniModel.Instance.chatLinkServerLastReqTime);

					}
				}
			}
		}
	}

	private int numberLoa
	{
		get
		{  
			return UserModel.getInstance().getItemUse(9).count;
		}
	}

    /// <summary>
    /// Maps the dropdown caption to currentFill and redraws, scrolled to the end. An unknown
    /// caption keeps the previous currentFill but still updates currentFills and redraws.
    /// </summary>
    public void fillterData()
    {
        string a = fillter.captionText.text;
        if (!a.Equals(currentFills))
        {
            currentFills = a;
            if (a.Equals("Tất cả"))
            {
                currentFill = -2;
            }
            else if (a.Equals("Chat thường"))
            {
                currentFill = 1;
            }
            else if (a.Equals("Thách đấu"))
            {
                currentFill = 2;
            }
            setAdapter(true);
        }
    }

	/// <summary>
	/// Each channel pairs a send reply with a history reply. Both append the parsed messages to the
	/// MiniModel list and move the channel's last request time to the newest entry. The send reply
	/// also clears the input, resets the countdown and redraws.
	/// </summary>
	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);

		if (eventId == XConstant.ACTION_CHAT_HISTORY ||
			eventId == XConstant.ACTION_CHAT)
		{
			ChatHistory his = GGHttpRequest.parse<ChatHistory>(data);
			for (int i = 0; i < his.aChat.Count; i++)
			{
				ChatModel m = new ChatModel();
				m.msgId = his.aChat[i].msgId;
				m.clanIcon = his.aChat[i].clanIcon;
				m.screenName = his.aChat[i].screenName;
				m.message = his.aChat[i].message;
				m.type = his.aChat[i].type;
				m.userId = his.aChat[i].userId;
				m.reqTime = his.aChat[i].reqTime;
				m.avatarId = his.aChat[i].avatar;
				// Optional battle info: when aLong is present, aLong[0..2] and aString[0..1] are
				// read, so they need at least three and two entries.
				if (his.aChat[i].info != null)
				{
					if (his.aChat[i].info.aLong != null)
					{
						m.result = (int)his.aChat[i].info.aLong[0];
						m.lstAvaId.Add((int)his.aChat[i].info.aLong[1]);
						m.lstAvaId.Add((int)his.aChat[i].info.aLong[2]);
						m.lstName.Add(his.aChat[i].info.aString[0]);
						m.lstName.Add(his.aChat[i].info.aString[1]);
					}
				}
				// Appended without checking for duplicates; the last request time passed to the
				// next request is the only thing that decides what comes back.
				MiniModel.Instance.lstChatWorld.Add(m);
			}

			if (eventId == XConstant.ACTION_CHAT)
			{
				MiniModel.Instance.refreshChatWorld = TIME_REFRESH;
				input_chat.text = string.Empty;
				// The server's number replaces the local count of item use 9 after a send.
				UserModel.getInstance().getItemUse(9).count = his.number;
				if (chatSuccessCB != null)
				{
					chatSuccessCB(null);
				}
				setAdapter(true);
			}
			else
			{
				if (currTab == TAB_WORLD)
				{
					// A follow-up history load keeps the scroll position; a first load, with the
					// time still zero, scrolls to the end.
					if (MiniModel.Instance.chatWorldLastReqTime > 0)
					{
						setAdapter(false);
					}
					else
					{
						setAdapter(true);
					}
				}
			}
			// An empty reply leaves the stored time unchanged, so the next request repeats the
			// same start point.
			if (his.aChat.Count > 0)
			{
				MiniModel.Instance.chatWorldLastReqTime = his.aChat[his.aChat.Count - 1].reqTime;
			}
		} else if(eventId == XConstant.CLAN_CHAT ||
			eventId == XConstant.CLAN_CHAT_LIST)
		{
			ChatHistory his = GGHttpRequest.parse<ChatHistory>(data);
			for (int i = 0; i < his.aChat.Count; i++)
			{
				ChatModel m = new ChatModel();
				// Index of the message within this reply's batch, not within the whole clan list.
				m.index = i;
				m.type = his.aChat[i].type;
				m.msgId = his.aChat[i].msgId;
				m.clanIcon = his.aChat[i].clanIcon;
				m.screenName = his.aChat[i].screenName;
				m.message = his.aChat[i].message;
				m.userId = his.aChat[i].userId;
				m.reqTime = his.aChat[i].reqTime;
				m.avatarId = his.aChat[i].avatar;
				if (his.aChat[i].info != null)
				{
					if (his.aChat[i].info.aLong != null)
					{
						m.result = (int)his.aChat[i].info.aLong[0];
						m.lstAvaId.Add((int)his.aChat[i].info.aLong[1]);
						m.lstAvaId.Add((int)his.aChat[i].info.aLong[2]);
						m.lstName.Add(his.aChat[i].info.aString[0]);
						m.lstName.Add(his.aChat[i].info.aString[1]);
					}
				}
				MiniModel.Instance.lstChatClan.Add(m);
			}

			if (eventId == XConstant.CLAN_CHAT)
			{
				input_chat.text = string.Empty;
				MiniModel.Instance.refreshChatClan = TIME_REFRESH;
				setAdapter(true);
			}
			else
			{
				if (currTab == TAB_CLAN)
				{
					if (MiniModel.Instance.chatClanLastReqTime > 0)
					{
						setAdapter(false);
					}
					else
					{
						setAdapter(true);
					}
				}
			}
			if (his.aChat.Count > 0)
			{
				MiniModel.Instance.chatClanLastReqTime = his.aChat[his.aChat.Count - 1].reqTime;
			}
		}else if(eventId == XConstant.CHAT_GM ||
			eventId == XConstant.HISTORY_CHAT_GM)
		{
			// Support messages copy no msgId or battle info, unlike the world and clan parsing
			// above.
			ChatHistory his = GGHttpRequest.parse<ChatHistory>(data);
			for (int i = 0; i < his.aChat.Count; i++)
			{
				ChatModel m = new ChatModel();
				m.clanIcon = his.aChat[i].clanIcon;
				m.screenName = his.aChat[i].screenName;
				m.message = his.aChat[i].message;
				m.type = his.aChat[i].type;
				m.userId = his.aChat[i].userId;
				m.reqTime = his.aChat[i].reqTime;
				m.avatarId = his.aChat[i].avatar;
				MiniModel.Instance.lstChatSupport.Add(m);
			}

			if (eventId == XConstant.CHAT_GM)
			{
				input_chat.text = string.Empty;
				MiniModel.Instance.refreshChatSupport = TIME_REFRESH;
				setAdapter(true);
			}
			else
			{
				if (currTab == TAB_SUPPORT)
				{
					if (MiniModel.Instance.chatSupportLastReqTime > 0)
					{
						setAdapter(false);
					}
					else
					{
						setAdapter(true);
					}
				}
			}
			if (his.aChat.Count > 0)
			{
				MiniModel.Instance.chatSupportLastReqTime = his.aChat[his.aChat.Count - 1].reqTime;
			}
		}else if(eventId == XConstant.CHAT_SERVER ||
			eventId == XConstant.HISTORY_CHAT_SERVER)
		{
			ChatHistory his = GGHttpRequest.parse<ChatHistory>(data);
			for (int i = 0; i < his.aChat.Count; i++)
			{
				ChatModel m = new ChatModel();
				m.clanIcon = his.aChat[i].clanIcon;
				m.screenName = his.aChat[i].screenName;
				m.message = his.aChat[i].message;
				m.type = his.aChat[i].type;
				m.userId = his.aChat[i].userId;
				m.reqTime = his.aChat[i].reqTime;
				m.avatarId = his.aChat[i].avatar;
				MiniModel.Instance.lstChatLinkServer.Add(m);
			}

			if (eventId == XConstant.CHAT_SERVER)
			{
				input_chat.text = string.Empty;
				MiniModel.Instance.refreshChatLinkServer = TIME_REFRESH;
				input_chat.text = string.Empty;
				// As with world chat, the server's number replaces the local count of item use 9.
				UserModel.getInstance().getItemUse(9).count = his.number;
				if (chatSuccessCB != null)
				{
					chatSuccessCB(null);
				}
				setAdapter(true);
			}
			else
			{
				if (currTab == TAB_LINK_SERVER)
				{
					if (MiniModel.Instance.chatLinkServerLastReqTime > 0)
					{
						setAdapter(false);
					}
					else
					{
						setAdapter(true);
					}
				}
			}
			if (his.aChat.Count > 0)
			{
				MiniModel.Instance.chatLinkServerLastReqTime = his.aChat[his.aChat.Count - 1].reqTime;
			}
		}else if(eventId == XConstant.CHALLENGE_BATTLE)
		{
			PbBattleInfo _battleInf = GGHttpRequest.parse<PbBattleInfo>(data);
			// The battle data is reset before it is parsed; the opponent name comes from the
			// clicked message.
			BattleModel.resetData(true);
			BattleModel.getInstance().parseData(_battleInf);
			BattleModel.getInstance().backScene = "HomeScene";
			BattleModel.getInstance().nameTeam2 = this.chatNow.screenName;
			LoadScene("BattleScene", false);
		}else if(eventId == XConstant.CHALLENGE_REPLAY)
		{
			PbBattleInfo _battleInf = GGHttpRequest.parse<PbBattleInfo>(data);
			BattleModel.resetData(true);
			// Whichever of the two stored names equals the clicked message's screenName becomes
			// team 1, and the other becomes team 2 and the enemy name.
			if (chatNow.lstName != null)
			{
				string name1 = chatNow.lstName[0];
				string name2 = chatNow.lstName[1];
				if (name1.Equals(chatNow.screenName))
				{
					BattleModel.getInstance().nameTeam2 = name2;
					BattleModel.getInstance().nameTeam1 = name1;
					UserModel.getInstance().enemyName = name2;
				}
				else
				{
					BattleModel.getInstance().nameTeam2 = name1;
					BattleModel.getInstance().nameTeam1 = name2;
					UserModel.getInstance().enemyName = name1;
				}
				Debug.Log("Name me 2" + BattleModel.getInstance().nameTeam2);
			}
			else
			{
				Debug.Log("Name me");
			}

			// isLogRelay is set after parsing and before the battle scene loads.
			BattleModel.getInstance().parseDataReplay(_battleInf);
			BattleModel.getInstance().backScene = "HomeScene";
			BattleModel.getInstance().isLogRelay = true;
			LoadScene("BattleScene", false);
		}
	}

	/// <summary>
	/// Creates the popup under the popup canvas and initialises it; the callback is assigned
	/// afterwards and only when given.
	/// </summary>
	public static void ShowYoursefl(int idTab,
		OnPublicDataCallback chatCB = null)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/ChatScene/PopupChat", 
			Util.CanvasPopupPanel);
		go.GetComponent<PopupChatControl>().InitPopup(idTab);
		if (chatCB != null)
		{
			go.GetComponent<PopupChatControl>().chatSuccessCB = chatCB;
		}
	}
}
