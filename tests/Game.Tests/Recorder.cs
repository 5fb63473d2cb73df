/*
 * Serves a loopback HTTP endpoint that decodes each protobuf request body as a batch of actions,
 * keeps them, and replies with the protobuf-encoded answer from the given server, whose address
 * goes into GAME_SERVER.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using pbdson;
using ProtoBuf;

/// <summary>
/// Sits between the game and the server stand-in and keeps the requests the game sends.
/// </summary>
sealed class Recorder : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<pbdson.Action> sent = new List<pbdson.Action>();

	public Recorder(GameServer.Server server)
	{
		// Port 0 makes the OS pick a free loopback port, read back here and released for the
		// HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(address);
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				// Once Dispose closes the listener, GetContext throws and the thread ends.
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				ListAction batch = Serializer.Deserialize<ListAction>(context.Request.InputStream);
				// Locked because Sent reads this list from other threads.
				lock (sent) sent.AddRange(batch.aAction);
				MemoryStream body = new MemoryStream();
				Serializer.Serialize(body, server.Answer(batch));
				context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", address);
	}

	/// <summary>The numbers of each request of that id sent, in order.</summary>
	public List<long[]> Sent(int id)
	{
		// For example, two actions with this id yield two arrays, in arrival order.
		lock (sent) return sent.Where(a => a.id == id).Select(a => a.data.aLong.ToArray()).ToList();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
