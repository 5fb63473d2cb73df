// Stand-in for the game's server: a plain program that answers each request of a batch from a
// world file. The world is a JSON object mapping an XConstant name to a reply
// {"type": "CommonVector", "value": {...}} (any pbdson message type) or to a list of them, each
// with an optional "id" (another XConstant name, for a push that the same request brings). A
// request with no entry gets an ACT_TOAST reply carrying an error message. It keeps no game rules.
//   dotnet run --project stubs/GameServer -- --port 8787 --world stubs/GameServer/world.json
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using pbdson;
using ProtoBuf;

namespace GameServer
{
	public class Server
	{
		readonly HttpListener listener = new HttpListener();
		readonly JObject world;
		public int Port { get; private set; }
		public string Address { get { return "http://127.0.0.1:" + Port + "/"; } }

		public Server(string worldJson, int port = 0)
		{
			world = JObject.Parse(worldJson);
			Port = port > 0 ? port : FreePort();
			listener.Prefixes.Add(Address);
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>Starts answering on a background thread.</summary>
		public Server Start()
		{
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
			return this;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				try
				{
					ListAction batch = Serializer.Deserialize<ListAction>(context.Request.InputStream);
					MemoryStream body = new MemoryStream();
					Serializer.Serialize(body, Answer(batch));
					context.Response.ContentType = "application/octet-stream";
					context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
					context.Response.StatusCode = 400;
				}
				try { context.Response.Close(); }
				catch (Exception) { return; }
			}
		}

		public ListResponse Answer(ListAction batch)
		{
			ListResponse replies = new ListResponse();
			foreach (pbdson.Action action in batch.aAction)
			{
				string name = IdName(action.id);
				JToken entry = name == null ? null : world[name];
				Console.Error.WriteLine("GameServer: " + (name ?? action.id.ToString()) + (entry == null ? " (no answer)" : ""));
				if (entry == null)
				{
					replies.aResponse.Add(Toast("Máy chủ chưa có câu trả lời cho " + (name ?? action.id.ToString())));
					continue;
				}
				foreach (JToken reply in entry is JArray list ? (IEnumerable<JToken>)list : new[] { entry })
				{
					string id = (string)reply["id"];
					replies.aResponse.Add(Encode(id == null ? action.id : IdOf(id), (string)reply["type"], reply["value"]));
				}
			}
			return replies;
		}

		static Response Encode(int id, string type, JToken value)
		{
			Type message = typeof(CommonVector).Assembly.GetType("pbdson." + type)
				?? throw new InvalidDataException("no pbdson message " + type);
			object content = (value ?? new JObject()).ToObject(message);
			MemoryStream stream = new MemoryStream();
			Serializer.NonGeneric.Serialize(stream, content);
			Response reply = new Response();
			reply.id = id;
			reply.data = stream.ToArray();
			return reply;
		}

		static Response Toast(string message)
		{
			return Encode(XConstant.ACT_TOAST, "CommonVector", new JObject { ["aString"] = new JArray(message) });
		}

		static string IdName(int id)
		{
			foreach (FieldInfo f in typeof(XConstant).GetFields(BindingFlags.Public | BindingFlags.Static))
				if (f.IsLiteral && f.FieldType == typeof(int) && (int)f.GetRawConstantValue() == id) return f.Name;
			return null;
		}

		static int IdOf(string name)
		{
			FieldInfo f = typeof(XConstant).GetField(name) ?? throw new InvalidDataException("no XConstant " + name);
			return (int)f.GetRawConstantValue();
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8787;
			string worldPath = Path.Combine(AppContext.BaseDirectory, "world.json");
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				if (args[i] == "--world") worldPath = args[i + 1];
			}
			Server server = new Server(File.ReadAllText(worldPath), port).Start();
			Console.WriteLine("GameServer stand-in on " + server.Address + " answering from " + worldPath);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
