using UnityEngine;

/// <summary>
/// The game's cameras, reached through Cam: main is the scene's main camera.
/// </summary>
public class CameraManager
{
	static CameraManager cam;

	public static CameraManager Cam
	{
		get
		{
			if (cam == null)
			{
				cam = new CameraManager();
			}
			return cam;
		}
	}

	public Camera main
	{
		get { return Camera.main; }
	}
}
