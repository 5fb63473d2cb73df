using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using pbdson;
using ProtoBuf;
using Action = pbdson.Action;

/// <summary>
/// The link to the game's server. Requests go out in batches, one POST a batch, to the address
/// in the setting GAME_SERVER; the replies are handed, on the main loop, to every live
/// GameStateListener. A reply ACT_TOAST carries the server's message for the player.
/// </summary>
public class GGHttpRequest
{
	const string DEFAULT_SERVER = "http://127.0.0.1:8787/";

	static GGHttpRequest instance;
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
	readonly ConcurrentQueue<Response> replies = new ConcurrentQueue<Response>();
	readonly SemaphoreSlim sending = new SemaphoreSlim(1);

	public static GGHttpRequest getInstance()
	{
		if (instance == null)
		{
			instance = new GGHttpRequest();
		}
		return instance;
	}

	public static GGHttpRequest Http
	{
		get { return getInstance(); }
	}

	public static string serverAddress()
	{
		string address = Environment.GetEnvironmentVariable("GAME_SERVER");
		return string.IsNullOrEmpty(address) ? DEFAULT_SERVER : address;
	}

	public Action genAction(int id)
	{
		return genAction(id, null);
	}

	public Action genAction(int id, CommonVector param)
	{
		Action action = new Action();
		action.id = id;
		if (param != null)
		{
			action.data = param;
		}
		return action;
	}

	/// <summary>
	/// Sends one request; its numbers and strings fill the action's CommonVector in order.
	/// </summary>
	void send(int id, long[] numbers, params string[] strings)
	{
		CommonVector param = new CommonVector();
		param.aLong.AddRange(numbers);
		param.aString.AddRange(strings);
		sendSomeRequest(new List<Action> { genAction(id, param) });
	}

	void send(int id, params long[] numbers)
	{
		send(id, numbers, new string[0]);
	}

	public void sendSomeRequest(List<Action> actions)
	{
		ListAction batch = new ListAction();
		batch.aAction.AddRange(actions);
		MemoryStream body = new MemoryStream();
		Serializer.Serialize(body, batch);
		string address = serverAddress();
		Task.Run(async () =>
		{
			await sending.WaitAsync();
			try
			{
				HttpResponseMessage answer = await client.PostAsync(address, new ByteArrayContent(body.ToArray()));
				byte[] bytes = await answer.Content.ReadAsByteArrayAsync();
				foreach (Response reply in parse<ListResponse>(bytes).aResponse)
				{
					replies.Enqueue(reply);
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("GGHttpRequest: " + e.Message);
				replies.Enqueue(toast("Không kết nối được máy chủ"));
			}
			finally
			{
				sending.Release();
			}
		});
	}

	static Response toast(string message)
	{
		CommonVector content = new CommonVector();
		content.aString.Add(message);
		MemoryStream stream = new MemoryStream();
		Serializer.Serialize(stream, content);
		Response reply = new Response();
		reply.id = XConstant.ACT_TOAST;
		reply.data = stream.ToArray();
		return reply;
	}

	/// <summary>
	/// Called by the main loop each frame: hands the replies that came in to the listeners.
	/// </summary>
	public void processReplies()
	{
		Response reply;
		while (replies.TryDequeue(out reply))
		{
			hear(() => UserModel.getInstance().processReply(reply.id, reply.data));
			if (reply.id == XConstant.ACT_TOAST)
			{
				hear(() => Toast.show(parse<CommonVector>(reply.data).aString[0], 1.5f));
			}
			foreach (GameStateListener listener in GameStateListener.getListeners())
			{
				if (listener != null)
				{
					hear(() => listener.ProcessKEvent(reply.id, reply.data));
				}
			}
		}
	}

	/// <summary>
	/// The name of the telephone network the device's SIM is on: the setting SIM_OPERATOR
	/// (environment variable), empty on a device without one.
	/// </summary>
	public static string GetNetworkOperatorName()
	{
		return Environment.GetEnvironmentVariable("SIM_OPERATOR") ?? string.Empty;
	}

	/// <summary>
	/// The world chat's messages sent after lastReqTime (milliseconds; 0 for the latest ones).
	/// </summary>
	public void getHistoryChatWorld(long lastReqTime)
	{
		send(XConstant.ACTION_CHAT_HISTORY, lastReqTime);
	}

	public void getHistoryClanChat(long lastReqTime)
	{
		send(XConstant.CLAN_CHAT_LIST, lastReqTime);
	}

	public void getHistoryChatSupport(long lastReqTime)
	{
		send(XConstant.HISTORY_CHAT_GM, lastReqTime);
	}

	public void getHistoryChatServer(long lastReqTime)
	{
		send(XConstant.HISTORY_CHAT_SERVER, lastReqTime);
	}

	public void getHistoryChatKingdomWar(long lastReqTime)
	{
		send(XConstant.CHAT_LIST_KINGDOMWAR, lastReqTime);
	}

	/// <summary>
	/// Posts to the world chat, spending a speaker; the reply brings the messages after
	/// lastReqTime and the speakers left.
	/// </summary>
	public void sendChatWorld(long lastReqTime, string message)
	{
		send(XConstant.ACTION_CHAT, new long[] { lastReqTime }, message);
	}

	/// <summary>
	/// Posts a message of the given type (6, a challenge) to the world chat.
	/// </summary>
	public void sendChatWorldFigh(long lastReqTime, int type, string message)
	{
		send(XConstant.ACTION_CHAT, new long[] { lastReqTime, type }, message);
	}

	public void sendClanChat(long lastReqTime, int type, string message)
	{
		send(XConstant.CLAN_CHAT, new long[] { lastReqTime, type }, message);
	}

	public void sendChatSupport(long lastReqTime, string message)
	{
		send(XConstant.CHAT_GM, new long[] { lastReqTime }, message);
	}

	/// <summary>
	/// Posts to the chat of the linked servers, spending two speakers.
	/// </summary>
	public void sendChatServer(long lastReqTime, string message)
	{
		send(XConstant.CHAT_SERVER, new long[] { lastReqTime }, message);
	}

	public void getClanInfo(long clanId)
	{
		send(XConstant.CLAN_INFO, clanId);
	}

	/// <summary>
	/// The clan-war teams the leader saved for that clan (CLAN_SAVED_FORMATION answers).
	/// </summary>
	public void clanEventBattleInfor(long clanId)
	{
		send(XConstant.CLAN_SAVED_FORMATION, clanId);
	}

	/// <summary>
	/// Saves the clan leader's five clan-war teams, given as the editor's JSON.
	/// </summary>
	public void clanSaveLeaderFormationSelected(string jsonFormation)
	{
		send(XConstant.CLAN_SAVE_LEADER_FORMATION, new long[0], jsonFormation);
	}

	/// <summary>
	/// Fights the player who posted the challenge message msgId.
	/// </summary>
	public void challengeBattle(int userId, int msgId)
	{
		send(XConstant.CHALLENGE_BATTLE, userId, msgId);
	}

	/// <summary>
	/// The duel a player fought at reqTime (seconds), to watch again.
	/// </summary>
	public void pvpTDReplay(long reqTime, int userId)
	{
		send(XConstant.CHALLENGE_REPLAY, reqTime, userId);
	}

	public void getHeroList()
	{
		send(XConstant.HERO_LIST);
	}

	public void getSoulList()
	{
		send(XConstant.LIST_SOUL);
	}

	public void getHeroFullInfo(int heroId)
	{
		send(XConstant.HERO_FULL_INFO, heroId);
	}

	/// <summary>
	/// Puts a hero in the line-up: type 0 fills an empty slot, idTarget is the hero it takes the
	/// place of or the slot it goes to.
	/// </summary>
	public void heroEquip(int type, int idHero, int idTarget)
	{
		send(XConstant.HERO_EQUIP, type, idHero, idTarget);
	}

	public void soulCallHero(int heroId)
	{
		send(XConstant.SOUL_CALL_HERO, heroId);
	}

	/// <summary>
	/// The heroes and items the encyclopedia shows as met; TRA_CUU answers.
	/// </summary>
	public void getTraCuu()
	{
		send(XConstant.TRA_CUU);
	}

	/// <summary>
	/// Renames the player's character; the server uses up a rename item and CHANGE_NAME answers.
	/// </summary>
	public void change_name(string newName)
	{
		send(XConstant.CHANGE_NAME, new long[0], newName);
	}

	/// <summary>
	/// The full stats of several heroes at once; HERO_FULL_INFO answers, as for one.
	/// </summary>
	public void GetFullInforHero(int[] heroIds)
	{
		send(XConstant.HERO_FULL_INFO, Array.ConvertAll(heroIds, id => (long)id));
	}

	/// <summary>
	/// The first-run choice: the starting hero and the player's name (UPDATE_SCREEN_NAME).
	/// </summary>
	public void updateScreenName(int heroId, string name)
	{
		send(XConstant.UPDATE_SCREEN_NAME, new long[] { heroId }, name);
	}

	/// <summary>
	/// Raises a hero one star, paying with its souls (UPGRADE_HERO_NEW).
	/// </summary>
	public void upgradeHeroNew(int heroId)
	{
		send(XConstant.UPGRADE_HERO_NEW, heroId);
	}

	/// <summary>
	/// The seconds until the next free soul (SOUL_FREE_STATUS), and the free soul of a hero
	/// (SOUL_FREE_RECEIVE).
	/// </summary>
	public void soulFreeStatus()
	{
		send(XConstant.SOUL_FREE_STATUS);
	}

	public void soulFreeReceive(int heroId)
	{
		send(XConstant.SOUL_FREE_RECEIVE, heroId);
	}

	/// <summary>
	/// A hero's nurture ("bồi dưỡng"): its state (BOIDUONG_STATUS), the pills count nurtures
	/// cost (BOIDUONG_FEE), count nurtures of type 0 (normal) or 1 (advanced) to accept or not
	/// (BOIDUONG_CHANGE), the same kept at once (BOIDUONG_QUICK), and keeping the last roll
	/// (BOIDUONG_ACCEPT).
	/// </summary>
	public void getStatusBoiduong(int heroId)
	{
		send(XConstant.BOIDUONG_STATUS, heroId);
	}

	public void getBoiduongFee(int heroId, int count)
	{
		send(XConstant.BOIDUONG_FEE, heroId, count);
	}

	public void changeBoiduong(int heroId, int type, int count)
	{
		send(XConstant.BOIDUONG_CHANGE, heroId, type, count);
	}

	public void boiduongQuick(int heroId, int type, int count)
	{
		send(XConstant.BOIDUONG_QUICK, heroId, type, count);
	}

	public void acceptBoiduong(int heroId)
	{
		send(XConstant.BOIDUONG_ACCEPT, heroId);
	}

	public void getHeroSupportInfo()
	{
		send(XConstant.SP_HERO_INFOR);
	}

	public void gifBox()
	{
		send(XConstant.ACTION_GIF_BOX);
	}

	public void rankSilverInfor()
	{
		send(XConstant.RANK_SILVER_INFOR);
	}

	/// <summary>
	/// Looks for an arena opponent, for the silver a search costs; PVP_FIND brings him.
	/// </summary>
	public void pvpFind()
	{
		send(XConstant.PVP_FIND);
	}

	/// <summary>
	/// Fights the opponent found, of a kind of fight (1 the plain one), with the lent hero or not;
	/// PVP_BATTLE brings the battle and PVP_RESULT what it changed.
	/// </summary>
	public void pvpBattle(int type, bool useSupport)
	{
		send(XConstant.PVP_BATTLE, type, useSupport ? 1 : 0);
	}

	/// <summary>
	/// The data of the clan mate who lends the player his hero (SP_HERO_INFOR).
	/// </summary>
	public void getHeroSpInfor()
	{
		getHeroSupportInfo();
	}

	/// <summary>
	/// Posts to the clan chat a message of a type (1, asking for a hero to be lent).
	/// </summary>
	public void sendClanMessenger(int lastReqTime, int type, string message)
	{
		sendClanChat(lastReqTime, type, message);
	}

	/// <summary>
	/// The leaderboards' tabs (TOP_LIST_TAB_NAME), and the lists of one tab (TOP_LIST_INFOR).
	/// </summary>
	public void topTabName()
	{
		send(XConstant.TOP_LIST_TAB_NAME);
	}

	public void topInfo(int tabId)
	{
		send(XConstant.TOP_LIST_INFOR, tabId);
	}

	/// <summary>
	/// Another player's data (TOP_PLAYER_INFOR, a UserData), for his profile.
	/// </summary>
	public void topPlayerInfor(int userId)
	{
		send(XConstant.TOP_PLAYER_INFOR, userId);
	}

	public void getAchievement()
	{
		send(XConstant.MISSION_GET_STATUS);
	}

	public void missionRecieve(int idAchievement)
	{
		send(XConstant.MISSION_RECIEVE, idAchievement);
	}

	public void getDiemdanhStatus()
	{
		send(XConstant.DIEMDANH_STATUS);
	}

	public void getDiemdanhReward()
	{
		send(XConstant.DIEMDANH_REWARD);
	}

	/// <summary>
	/// The daily quest: its description, state and skip price (MISSION_DAILY_STATUS answers).
	/// </summary>
	public void missionDailyStatus()
	{
		send(XConstant.MISSION_DAILY_STATUS);
	}

	public void missionDailyGet()
	{
		send(XConstant.MISSION_DAILY_GET);
	}

	/// <summary>
	/// Skips the daily quest in progress for gold, for another one.
	/// </summary>
	public void missionDailyNext()
	{
		send(XConstant.MISSION_DAILY_NEXT);
	}

	public void missionDailyReward()
	{
		send(XConstant.MISSION_DAILY_REWARD);
	}

	public void receiveMission(int idMission)
	{
		send(XConstant.RECEIVE_MISSION, idMission);
	}

	/// <summary>
	/// The recurring quests of the quest screen (QUEST_LIST answers).
	/// </summary>
	public void getQuestList()
	{
		send(XConstant.QUEST_LIST);
	}

	public void getItemList()
	{
		send(XConstant.ITEM_LIST);
	}

	public void getGemList()
	{
		send(XConstant.GEM_LIST);
	}

	public void GetListHorse()
	{
		send(XConstant.GET_LIST_HORSE);
	}

	/// <summary>
	/// The souls a hero would give back if recycled (RECOVERY_HERO_SOUL_STATUS).
	/// </summary>
	public void statusThuhoiHero(int heroId)
	{
		send(XConstant.RECOVERY_HERO_SOUL_STATUS, heroId);
	}

	public void thuhoiHero(int heroId)
	{
		send(XConstant.RECOVERY_HERO_SOUL_RESULT, heroId);
	}

	/// <summary>
	/// What reclaiming a hero's soul stones would give back (SPLIT_STONE_HERO_STATUS).
	/// </summary>
	public void statusThuhoiDa(int heroId)
	{
		send(XConstant.SPLIT_STONE_HERO_STATUS, heroId);
	}

	public void thuhoiDa(int heroId)
	{
		send(XConstant.SPLIT_STONE_HERO_RESULT, heroId);
	}

	/// <summary>
	/// The training pills a hero's training would give back (RECOVERY_BOIDUONG_STATUS).
	/// </summary>
	public void statusThuhoiBoiduongdan(int heroId)
	{
		send(XConstant.RECOVERY_BOIDUONG_STATUS, heroId);
	}

	public void thuhoiBoiduongdan(int heroId)
	{
		send(XConstant.RECOVERY_BOIDUONG_RESULT, heroId);
	}

	/// <summary>
	/// What reclaiming a horse's points would give back (STATUS_THUHOI_NGUA_RESULT).
	/// </summary>
	public void statusThuNgua(int horseId)
	{
		send(XConstant.STATUS_THUHOI_NGUA_RESULT, horseId);
	}

	public void thuNgua(int horseId)
	{
		send(XConstant.THUHOI_NGUA_RESULT, horseId);
	}

	/// <summary>
	/// Resets the ma-hoa skill points of a hero.
	/// </summary>
	public void tayKiNangMahoa(int heroId)
	{
		send(XConstant.TAYDIEM_MAHOA_RESULT, heroId);
	}

	/// <summary>
	/// What resetting the alliance skills would give back (RESET_SKILL_GUILD_STATUS).
	/// </summary>
	public void getResetSkillGuildStatus()
	{
		send(XConstant.RESET_SKILL_GUILD_STATUS);
	}

	public void getResetSkillGuildResult()
	{
		send(XConstant.RESET_SKILL_GUILD_RESULT);
	}

	/// <summary>
	/// What recycling a gold item would give back (SPLIT_HOANGKIM_STATUS_NEW).
	/// </summary>
	public void getStatusPhanraHoangkimNew(int itemId)
	{
		send(XConstant.SPLIT_HOANGKIM_STATUS_NEW, itemId);
	}

	public void phanRaHoangkimNew(int itemId)
	{
		send(XConstant.SPLIT_HOANGKIM_RESULT_NEW, itemId);
	}

	/// <summary>
	/// Gives a gem (or a talisman) the stat type newType, keeping its level.
	/// </summary>
	public void doiNgoc(int id, int newType)
	{
		send(XConstant.THE_DOINGOC_RESULT, id, newType);
	}

	/// <summary>
	/// Swaps a martial skill for the skill newKungfuId (a db_kungfu id), keeping its level.
	/// </summary>
	public void doiVoCong(int id, int newKungfuId)
	{
		send(XConstant.THE_DOIVOCONG_RESULT, id, newKungfuId);
	}

	/// <summary>
	/// Moves the appraisal of item fromId to item toId.
	/// </summary>
	public void transferIdentifyItem(int fromId, int toId)
	{
		send(XConstant.TRANSFER_IDENTIFY_ITEM, fromId, toId);
	}

	/// <summary>
	/// The kingdom war's status of the player (KINGDOMWAR_HOME_STATUS) and of the castles
	/// (KINGDOMWAR_TOWER_STATUS).
	/// </summary>
	public void getStatusHomeKingdomWar()
	{
		send(XConstant.KINGDOMWAR_HOME_STATUS);
	}

	public void getStatusTownKingdomWar()
	{
		send(XConstant.KINGDOMWAR_TOWER_STATUS);
	}

	public void getHelpKingdomWar()
	{
		send(XConstant.KINGDOMWAR_HELP);
	}

	/// <summary>
	/// Marches along the castles to enter, in order (MOVE_KINGDOM); cancelPlayerMove stops the
	/// march (CANCEL_MOVE_KINGDOM).
	/// </summary>
	public void movePlayerMe(List<long> castleIds)
	{
		send(XConstant.MOVE_KINGDOM, castleIds.ToArray());
	}

	public void cancelPlayerMove()
	{
		send(XConstant.CANCEL_MOVE_KINGDOM);
	}

	/// <summary>
	/// Asks for the opponent of the player's attack on a castle (BATTLE_SHOW_PLAYER).
	/// </summary>
	public void showBattle(int castleId)
	{
		send(XConstant.BATTLE_SHOW_PLAYER, castleId);
	}

	/// <summary>
	/// Fights the opponent of a castle battle (CIVIL_WAR_BATTLE); -2 tells that the castle is taken.
	/// </summary>
	public void WarBattleNpc(int castleId, int oppId)
	{
		send(XConstant.CIVIL_WAR_BATTLE, castleId, oppId);
	}

	/// <summary>
	/// Leaves the castle battle screen (QUIT_BATTLE_KINGDOMWAR).
	/// </summary>
	public void quitBattle()
	{
		send(XConstant.QUIT_BATTLE_KINGDOMWAR);
	}

	/// <summary>
	/// The kingdom-war team (TEAM_STATUS), the team loaded from the line-up (TEAM_SAVE) and its
	/// new order, pairs of hero id and slot (TEAM_SORT).
	/// </summary>
	public void getTeamStatus()
	{
		send(XConstant.TEAM_STATUS);
	}

	public void getTeamSave()
	{
		send(XConstant.TEAM_SAVE);
	}

	public void SortHeroCardKingdomWar(CommonVector order)
	{
		sendSomeRequest(new List<Action> { genAction(XConstant.TEAM_SORT, order) });
	}

	/// <summary>
	/// The kingdom-war ranking of a nation (USER_RANK_TOP): type 1 today's, 0 the season's.
	/// </summary>
	public void getRankTop(int type, int nation)
	{
		send(XConstant.USER_RANK_TOP, type, nation);
	}

	/// <summary>
	/// The kingdom-war rewards table (AWARD_KINGDOMWAR): type 1 one player's, 0 all; and its help
	/// (KINGDOMWAR_HELP_AWARD).
	/// </summary>
	public void getAwardKingdomWar(int type)
	{
		send(XConstant.AWARD_KINGDOMWAR, type);
	}

	public void getHelpAwardKingdomWar()
	{
		send(XConstant.KINGDOMWAR_HELP_AWARD);
	}

	/// <summary>
	/// The player's military rank (CIVIL_MILITARY_STATUS), one rank's buff and salary
	/// (CIVIL_MILITARY_STATUS_VIEW) and the salary claim (CIVIL_MILITARY_RECEIVE).
	/// </summary>
	public void getStatusChientich()
	{
		send(XConstant.CIVIL_MILITARY_STATUS);
	}

	public void getStatusChientichView(int level)
	{
		send(XConstant.CIVIL_MILITARY_STATUS_VIEW, level);
	}

	public void receiveBongloc()
	{
		send(XConstant.CIVIL_MILITARY_RECEIVE);
	}

	/// <summary>
	/// Buys one attack turn (BUY_ATK_KINGDOMWAR) or one defend turn (BUY_DEF_KINGDOMWAR) for gold.
	/// </summary>
	public void buyAtkKingdomwar()
	{
		send(XConstant.BUY_ATK_KINGDOMWAR);
	}

	public void buyDefKingdomwar()
	{
		send(XConstant.BUY_DEF_KINGDOMWAR);
	}

	/// <summary>
	/// Harvests the castle the player stands in (MINE_KINGDOMWAR) with the given kind of harvest.
	/// </summary>
	public void mineKingdomwar(int type)
	{
		send(XConstant.MINE_KINGDOMWAR, type);
	}

	/// <summary>
	/// Sets the clan's focus castle (CIVIL_FOCUS_CASTLE).
	/// </summary>
	public void focusKingdomwar(int idCastle)
	{
		send(XConstant.CIVIL_FOCUS_CASTLE, idCastle);
	}

	/// <summary>
	/// The fight at a castle: attackers, defenders and the nations' points (BATTLE_STATUS).
	/// </summary>
	public void getBattleStatus(int idCastle)
	{
		send(XConstant.BATTLE_STATUS, idCastle);
	}

	/// <summary>
	/// The town defence's reward once it is over (THUTHANH_REWARD), or giving the defence up
	/// (THUTHANH_CANCEL) in the given way.
	/// </summary>
	public void getReward()
	{
		send(XConstant.THUTHANH_REWARD);
	}

	public void cancelProtect(DEFEND_CANCEL_TYPE type)
	{
		send(XConstant.THUTHANH_CANCEL, (long)type);
	}

	/// <summary>
	/// The bag: the usable items the player holds (ITEM_TUIDO).
	/// </summary>
	public void getTuiDo()
	{
		send(XConstant.ITEM_TUIDO);
	}

	public void getKungfuList()
	{
		send(XConstant.KUNGFU_LIST);
	}

	public void getCophuList()
	{
		send(XConstant.COPHU_LIST);
	}

	/// <summary>
	/// The skins the player owns (LIST_SKIN_HERO).
	/// </summary>
	public void getListSkintoHero()
	{
		send(XConstant.LIST_SKIN_HERO);
	}

	/// <summary>
	/// Opens count chests of kind id (1 to 3), each with one key of kind id + 3.
	/// </summary>
	public void ItemMoHom(int id, int count)
	{
		send(XConstant.ITEM_MO_HOM, id, count);
	}

	/// <summary>
	/// Uses one hero card (item 12): a hero, or its souls when the player has it.
	/// </summary>
	public void CallHero()
	{
		send(XConstant.ITEM_CALL_HERO);
	}

	/// <summary>
	/// Uses count hero cards at once (CALL_CARD_HERO).
	/// </summary>
	public void callHeroCard(int count)
	{
		send(XConstant.CALL_CARD_HERO, count);
	}

	/// <summary>
	/// Drinks the general's wine (item 8), which gives back strength.
	/// </summary>
	public void UseRuou()
	{
		send(XConstant.ITEM_UONG_RUOU);
	}

	/// <summary>
	/// Uses a shield (item 7) against raids.
	/// </summary>
	public void UseShield()
	{
		send(XConstant.ITEM_SHIELD);
	}

	/// <summary>
	/// Opens a combo pack (items 13 to 20).
	/// </summary>
	public void useItemCombo(int id)
	{
		send(XConstant.ITEM_COMBO, id);
	}

	/// <summary>
	/// Unlocks one more slot of the eight-trigram formation with item 43.
	/// </summary>
	public void unlockBatquai()
	{
		send(XConstant.UNLOCK_BATQUAI);
	}

	/// <summary>
	/// What a gift of item id lets the player choose from (LIST_CHOSE_ITEM).
	/// </summary>
	public void ListChooseItem(int id)
	{
		send(XConstant.LIST_CHOSE_ITEM, id);
	}

	/// <summary>
	/// Uses number of item id, taking the reward of kind createType and id choice (-1 and -1 for
	/// a gift with nothing to choose).
	/// </summary>
	public void UseItemChoose(int id, int number, int createType, int choice)
	{
		send(XConstant.USE_ITEM_INVENTORY, id, number, createType, choice);
	}

	/// <summary>
	/// Summons the horse whose souls are horse id.
	/// </summary>
	public void CallHorse(int id)
	{
		send(XConstant.CALL_HORSE, id);
	}

	/// <summary>
	/// Makes skin id from its pieces.
	/// </summary>
	public void CallSkin(int id)
	{
		send(XConstant.CALL_SKIN, id);
	}

	/// <summary>
	/// Combines the pieces of appraisal scroll fragment id into a scroll.
	/// </summary>
	public void giamDinhCreateScroll(int id)
	{
		send(XConstant.GIAMDINH_CREATE_SCROLL, id);
	}

	/// <summary>
	/// Appraises entry boxIndex of the player's item itemId, worn by heroId (0 when none); the
	/// answer, GIAMDINH_IDENTIFY_ITEM, is the item with its appraisal entries.
	/// </summary>
	public void giamDinhIdentifyItem(int heroId, int itemId, int boxIndex)
	{
		send(XConstant.GIAMDINH_IDENTIFY_ITEM, heroId, itemId, boxIndex);
	}

	/// <summary>
	/// Upgrades talisman id with item 42; protect 1 spends the protection so a failure keeps its
	/// level.
	/// </summary>
	public void CophuNangcap(int id, int protect)
	{
		send(XConstant.COPHU_NANGCAP, id, protect);
	}

	/// <summary>
	/// Refines one talisman from material itemId (33 to 41).
	/// </summary>
	public void CophuTinhluyen(int itemId)
	{
		send(XConstant.COPHU_TINHLUYEN, itemId);
	}

	/// <summary>
	/// Upgrades gem id a level, using up gem materialId; the reply UPGRADE_GEM is its new level.
	/// </summary>
	public void upgradeGem(int id, int materialId)
	{
		send(XConstant.UPGRADE_GEM, id, materialId);
	}

	/// <summary>
	/// Upgrades martial skill id, using up the skills materialIds; the reply UPGRADE_KUNGFU is its
	/// new level.
	/// </summary>
	public void upgradeKungfu(int id, List<int> materialIds)
	{
		List<long> numbers = materialIds.ConvertAll(i => (long)i);
		numbers.Insert(0, id);
		send(XConstant.UPGRADE_KUNGFU, numbers.ToArray());
	}

	/// <summary>
	/// Upgrades piece of equipment id a level for silver; the reply UPGRADE_ITEM is its new level
	/// and the silver left.
	/// </summary>
	public void upgradeItem(int id)
	{
		send(XConstant.UPGRADE_ITEM, id);
	}

	/// <summary>
	/// Sells the player's pieces of equipment of these ids; the reply ITEM_SELL holds the new
	/// silver total.
	/// </summary>
	public void ItemSell(int[] ids)
	{
		send(XConstant.ITEM_SELL, Array.ConvertAll(ids, id => (long)id));
	}

	/// <summary>
	/// Dismantles purple equipment of these ids into refining stones; the reply CONVERT_TO_ESSENTIAL
	/// is the reward list given.
	/// </summary>
	public void convertToEssential(List<int> ids)
	{
		send(XConstant.CONVERT_TO_ESSENTIAL, ids.ConvertAll(id => (long)id).ToArray());
	}

	/// <summary>
	/// Decomposes a charm; the reply COPHU_PHANRA holds the charm id, the material item got and
	/// how many of it the player now holds.
	/// </summary>
	public void CophuPhanra(int id)
	{
		send(XConstant.COPHU_PHANRA, id);
	}

	/// <summary>
	/// The sell prices of the player's equipment (SELL_ITEM_PRICE: pairs of item id and price).
	/// </summary>
	public void getPriceItemList()
	{
		send(XConstant.SELL_ITEM_PRICE);
	}

	/// <summary>
	/// The gold-gear refining of an item (ESSENTIAL_STATUS).
	/// </summary>
	public void getStatusEssential(int itemId)
	{
		send(XConstant.ESSENTIAL_STATUS, itemId);
	}

	/// <summary>
	/// Refines a gold item one tier (ESSENTIAL_RESULT).
	/// </summary>
	public void FuseEssential(int itemId)
	{
		send(XConstant.ESSENTIAL_RESULT, itemId);
	}

	/// <summary>
	/// The wine windows of the day (MG_FOOD_STATUS), and the drink of the window open now
	/// (MG_FOOD_RECEIVE).
	/// </summary>
	public void getMGFoodStatus()
	{
		send(XConstant.MG_FOOD_STATUS);
	}

	public void getMGFoodReceive(int type)
	{
		send(XConstant.MG_FOOD_RECEIVE, type);
	}

	/// <summary>
	/// The events on now (EVENT_LIST), and a gift code to redeem (SEND_GIFTCODE).
	/// </summary>
	public void getEventList()
	{
		send(XConstant.EVENT_LIST);
	}

	public void sendGiftCode(string code)
	{
		send(XConstant.SEND_GIFTCODE, new long[0], code);
	}

	/// <summary>
	/// The soul summons' cooldowns and prices (KINGDOM_SOUL_STATUS), and a summon of type 1 or 2
	/// (KINGDOM_SOUL_RECEIVE).
	/// </summary>
	public void getKingDomSoulStatus()
	{
		send(XConstant.KINGDOM_SOUL_STATUS);
	}

	public void quaySoul(int type)
	{
		send(XConstant.KINGDOM_SOUL_RECEIVE, type);
	}

	/// <summary>
	/// The blood sacrifice's levels, points and fees (HUYET_TE_STATUS).
	/// </summary>
	public void getHuyetteStatus()
	{
		send(XConstant.HUYET_TE_STATUS);
	}

	/// <summary>
	/// Gives heroes and the souls of heroes for the blood sacrifice's stat type: type, how many
	/// heroes, the heroes' ids, then the souls' hero ids (all of each one's souls).
	/// </summary>
	public void huyetTe(int type, List<int> heroIds, List<int> soulIds)
	{
		List<long> numbers = new List<long> { type, heroIds.Count };
		numbers.AddRange(heroIds.ConvertAll(id => (long)id));
		numbers.AddRange(soulIds.ConvertAll(id => (long)id));
		send(XConstant.HUYET_TE, numbers.ToArray());
	}

	/// <summary>
	/// The king and the candidates (CANDIDATE_LIST), and a vote for the candidate of that user id
	/// (CANDIDATE_VOTE).
	/// </summary>
	public void getListCandidate()
	{
		send(XConstant.CANDIDATE_LIST);
	}

	public void voteForOurKing(int userId)
	{
		send(XConstant.CANDIDATE_VOTE, userId);
	}

	/// <summary>
	/// The league's attack teams against that opponent (LIENDAU_GET_LIST_TEAM 2; the reply carries
	/// 2 back in gold).
	/// </summary>
	public void getTeamAtkLienDau(string opponent)
	{
		send(XConstant.LIENDAU_GET_LIST_TEAM, new long[] { 2 }, opponent);
	}

	/// <summary>
	/// Saves a league team (LIENDAU_SAVE_TEAM): its kind (1 defence, 2 attack), its tab, then the id
	/// and slot of each hero; an attack team also names its opponent.
	/// </summary>
	public void saveTeamLienDau(List<long> numbers, string opponent)
	{
		send(XConstant.LIENDAU_SAVE_TEAM, numbers.ToArray(), opponent == null ? new string[0] : new string[] { opponent });
	}

	/// <summary>
	/// Recovers a missed event of that kind (RECOVERY_EVENT with the kind; without one it is the
	/// list of events to recover).
	/// </summary>
	public void GetRecoveryEvent(int type)
	{
		send(XConstant.RECOVERY_EVENT, type);
	}

	/// <summary>
	/// How many of the soul stone resKey at level the player holds (COUNT_USER_STONE).
	/// </summary>
	public void getCountStone(int resKey, int level)
	{
		send(XConstant.COUNT_USER_STONE, resKey, level);
	}

	/// <summary>
	/// The missions that drop the soul stone resKey at level (FIND_STONE_BY_MAP).
	/// </summary>
	public void findStoneByMap(int resKey, int level)
	{
		send(XConstant.FIND_STONE_BY_MAP, resKey, level);
	}

	/// <summary>
	/// The missions that drop the ore oreId (a db_useditem id) (FIND_MATERIAL_BY_MAP).
	/// </summary>
	public void findMaterialByMap(int oreId)
	{
		send(XConstant.FIND_MATERIAL_BY_MAP, oreId);
	}

	/// <summary>
	/// What fusing the soul stone resKey at level, for a hero's slot, takes
	/// (STONE_SOUL_FUSION_STATUS).
	/// </summary>
	public void getStoneFusionStatus(int resKey, int level, int slot)
	{
		send(XConstant.STONE_SOUL_FUSION_STATUS, resKey, level, slot);
	}

	/// <summary>
	/// Fuses the soul stone resKey at level for a hero's slot (STONE_SOUL_FUSION).
	/// </summary>
	public void stoneSoulFusion(int resKey, int level, int slot)
	{
		send(XConstant.STONE_SOUL_FUSION, resKey, level, slot);
	}

	/// <summary>
	/// Sets the soul stone the player holds into the hero's slot (EQUIP_STONE_TO_SLOT).
	/// </summary>
	public void getSLotStone(int heroId, int slot)
	{
		send(XConstant.EQUIP_STONE_TO_SLOT, heroId, slot);
	}

	/// <summary>
	/// Fuses the elemental material materialId from its ore, in the hero's slot slotPos (ORE_FUSION).
	/// </summary>
	public void upgradeOreFusion(int slotPos, int materialId)
	{
		send(XConstant.ORE_FUSION, slotPos, materialId);
	}

	/// <summary>
	/// Raises a hero's ma-hoa skill one level with one ma-hoa point; the reply is the hero's full
	/// info (HERO_FULL_INFO).
	/// </summary>
	public void heroUpgradeSkill(int heroId, int skillId)
	{
		send(XConstant.HERO_UPGRADE_SKILL, heroId, skillId);
	}

	/// <summary>
	/// Feeds amount trophies (typeActive 2) or stars (3) into the item itemId (FEED_STARCUP).
	/// </summary>
	public void feed_starcup(int itemId, int amount, int typeActive)
	{
		send(XConstant.FEED_STARCUP, itemId, amount, typeActive);
	}

	/// <summary>
	/// Feeds hero souls into the item itemId: counts[i] souls of hero heroIds[i], sent as the item
	/// then pairs of hero and count (FEED_SOUL).
	/// </summary>
	public void feed_soul(int itemId, int[] heroIds, int[] counts)
	{
		List<long> numbers = new List<long> { itemId };
		for (int i = 0; i < heroIds.Length; i++)
		{
			numbers.Add(heroIds[i]);
			numbers.Add(counts[i]);
		}
		send(XConstant.FEED_SOUL, numbers.ToArray());
	}

	/// <summary>
	/// Saves the battle line-up's order: pairs of hero id and panel index (ACTION_SORT_CARD).
	/// </summary>
	public void SortHeroCard(CommonVector lstSort)
	{
		sendSomeRequest(new List<Action> { genAction(XConstant.ACTION_SORT_CARD, lstSort) });
	}

	/// <summary>
	/// The saved teams' ids and names (STATUS_SAVE_TEAM).
	/// </summary>
	public void GetStatusSaveTeam()
	{
		send(XConstant.STATUS_SAVE_TEAM);
	}

	/// <summary>
	/// The heroes of one saved team (TEAM_INFO).
	/// </summary>
	public void TeamInfo(int teamId)
	{
		send(XConstant.TEAM_INFO, teamId);
	}

	public void ChangeNameTeam(int teamId, string name)
	{
		send(XConstant.CHANGE_NAME_TEAM, new long[] { teamId }, name);
	}

	/// <summary>
	/// One more saved team, for a yin-yang stone (ADD_TEAM_SLOT).
	/// </summary>
	public void AddTeamSlot()
	{
		send(XConstant.ADD_TEAM_SLOT);
	}

	/// <summary>
	/// Saves the current battle line-up as the team teamId (SAVE_TEAM).
	/// </summary>
	public void SaveTeam(int teamId)
	{
		send(XConstant.SAVE_TEAM, teamId);
	}

	/// <summary>
	/// Puts the saved team teamId in the battle line-up (USE_TEAM).
	/// </summary>
	public void UseTeam(int teamId)
	{
		send(XConstant.USE_TEAM, teamId);
	}

	/// <summary>
	/// The eight-trigram formation's slots, in slot order 0..7: -1 locked, 0 empty, else the hero
	/// in it (BATQUAI).
	/// </summary>
	public void batquai(System.Collections.Hashtable slots)
	{
		long[] numbers = new long[slots.Count];
		for (int i = 0; i < numbers.Length; i++)
		{
			numbers[i] = (int)slots[i];
		}
		send(XConstant.BATQUAI, numbers);
	}

	/// <summary>
	/// The eight-trigram formation's level, its bonuses and its upgrade tiers (STATUS_BATQUAITRAN).
	/// </summary>
	public void getStatusBatquaiTran()
	{
		send(XConstant.STATUS_BATQUAITRAN);
	}

	public void upgradeBatquaiTran()
	{
		send(XConstant.UPGRADE_BATQUAITRAN);
	}

	/// <summary>
	/// The dungeon duel ("song đấu"): its state (STATUS_DUNGEON), the five heroes of the team
	/// (CHOOSE_HEROES), the one of them that fights (CHOOSE_HERO_BATTLE), a potion drunk by a
	/// hero (USE_ITEM_HP), the potions and boosts again (UPDATE_ITEM_POTION), the next fight
	/// (BATTLE_DUNGEON), the last fight's result (RESULT_DUNGEON) and the leaderboard (TOP_SONGDAU).
	/// </summary>
	public void getStatusDungeon()
	{
		send(XConstant.STATUS_DUNGEON);
	}

	public void chooseHeroNew(List<int> heroIds)
	{
		send(XConstant.CHOOSE_HEROES, heroIds.ConvertAll(id => (long)id).ToArray());
	}

	public void chooseHeroBattle(int heroId)
	{
		send(XConstant.CHOOSE_HERO_BATTLE, heroId);
	}

	public void useItemHp(int itemId, int heroId)
	{
		send(XConstant.USE_ITEM_HP, itemId, heroId);
	}

	public void UpdateItemPotion()
	{
		send(XConstant.UPDATE_ITEM_POTION);
	}

	public void getBattleDungeon()
	{
		send(XConstant.BATTLE_DUNGEON);
	}

	public void resultDungeon()
	{
		send(XConstant.RESULT_DUNGEON);
	}

	public void topDungeon()
	{
		send(XConstant.TOP_SONGDAU);
	}

	/// <summary>
	/// The dungeon's merchants: the offers of shop merchantId, type 0 the one the merchant met
	/// brings, 1 the shop's whole list (LIST_MERCHANT); buying an offer (BUY_MERCHANT); sending
	/// the merchant met away (CANCEL_MERCHANT).
	/// </summary>
	public void getListMerchant(int merchantId, int type)
	{
		send(XConstant.LIST_MERCHANT, merchantId, type);
	}

	public void buyMerchant(int idShop, int idItem, int type)
	{
		send(XConstant.BUY_MERCHANT, idShop, idItem, type);
	}

	public void cancelMerchant()
	{
		send(XConstant.CANCEL_MERCHANT);
	}

	/// <summary>
	/// A reply that one reader cannot take is logged, and the others still hear it.
	/// </summary>
	static void hear(System.Action reading)
	{
		try
		{
			reading();
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogException(e);
		}
	}

	public static T parse<T>(byte[] data)
	{
		return Serializer.Deserialize<T>(new MemoryStream(data ?? new byte[0]));
	}
}
