using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Drives the game as the README's start does, in the test process: the server stand-in on a free
/// loopback port with the shipped world (changed as a test needs), then the player from the start
/// scene.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly GameServer.Server Server;

	public static JObject World()
	{
		return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
	}

	public Play(JObject world = null)
	{
		Server = new GameServer.Server((world ?? World()).ToString()).Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", Server.Address);
		GGDataBase.resetData();
		Player.Boot();
		Until(() => SceneIs("HomeScene"));
		Settle();
	}

	public static bool SceneIs(string name)
	{
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == name;
	}

	/// <summary>Runs frames until the condition holds, the server's replies coming in on real time.</summary>
	public static void Until(Func<bool> condition, double seconds = 10)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met in " + seconds + " s");
			Player.Frame(1f / 30f);
			Thread.Sleep(5);
		}
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Player.Frame(1f / 30f);
	}

	/// <summary>A typed command; then frames until the replies of what it sent are in.</summary>
	public string Do(string command)
	{
		string output = Player.Execute(command);
		Settle();
		return output;
	}

	/// <summary>Frames for a short real time, so that the requests sent are answered and heard.</summary>
	public static void Settle()
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.Elapsed.TotalSeconds < 0.6)
		{
			Player.Frame(1f / 30f);
			Thread.Sleep(10);
		}
	}

	public static string Show()
	{
		return Player.Show();
	}

	/// <summary>The line of the screen for the object at that path, or null when it is not shown.</summary>
	public static string Line(string screen, string path)
	{
		return screen.Split('\n').FirstOrDefault(l => l.StartsWith(path + " ") || l == path);
	}

	public static bool Shown(string path)
	{
		return Line(Show(), path) != null;
	}

	public void Dispose()
	{
		Server.Stop();
	}
}
