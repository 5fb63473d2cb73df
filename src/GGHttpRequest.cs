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
			UserModel.getInstance().processReply(reply.id, reply.data);
			if (reply.id == XConstant.ACT_TOAST)
			{
				Toast.show(parse<CommonVector>(reply.data).aString[0], 1.5f);
			}
			foreach (GameStateListener listener in GameStateListener.getListeners())
			{
				if (listener == null)
				{
					continue;
				}
				try
				{
					listener.ProcessKEvent(reply.id, reply.data);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			}
		}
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

	public static T parse<T>(byte[] data)
	{
		return Serializer.Deserialize<T>(new MemoryStream(data ?? new byte[0]));
	}
}
