using UnityEngine;

/// <summary>
/// The panel that blocks taps while a screen waits; hide takes it away.
/// </summary>
public class BlockTarget : MonoBehaviour
{
	private static BlockTarget instance;

	void Awake()
	{
		instance = this;
	}

	public static void hide()
	{
		if (instance != null)
		{
			Util.hideGo(instance.gameObject);
		}
	}
}
