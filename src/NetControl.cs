using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes for the screens that go through Game.Instance.netControl.
/// </summary>
public class NetControl
{
	public void loadScene(string name, bool fake = false)
	{
		SceneManager.LoadScene(name);
	}

	public bool isSameScene(string name)
	{
		return SceneManager.GetActiveScene().name == name;
	}
}
