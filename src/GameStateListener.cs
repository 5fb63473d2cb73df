using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A screen that hears the server: every live listener gets each reply in ProcessKEvent, in the
/// order the listeners came alive.
/// </summary>
public class GameStateListener : MonoBehaviour
{
	static readonly List<GameStateListener> listeners = new List<GameStateListener>();

	protected virtual void Awake()
	{
		listeners.Add(this);
	}

	/// <summary>
	/// The listeners still alive, oldest first; destroyed ones are dropped.
	/// </summary>
	public static List<GameStateListener> getListeners()
	{
		listeners.RemoveAll(l => l == null);
		return new List<GameStateListener>(listeners);
	}

	public virtual void ProcessKEvent(int eventId, byte[] data)
	{
	}

	/// <summary>
	/// A reply's message, decoded.
	/// </summary>
	protected static T parse<T>(byte[] data)
	{
		return GGHttpRequest.parse<T>(data);
	}

	public void LoadScene(string name, bool fake = false)
	{
		SceneManager.LoadScene(name);
	}

	public bool isSameScene(string name)
	{
		return SceneManager.GetActiveScene().name == name;
	}
}
