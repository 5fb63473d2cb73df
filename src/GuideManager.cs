/// <summary>
/// The new player's guide: each screen asks for its guide steps when it opens. The game ships no
/// guide steps, so no screen shows a guide.
/// </summary>
public class GuideManager
{
	static GuideManager instance;

	public static GuideManager getInstance()
	{
		if (instance == null)
		{
			instance = new GuideManager();
		}
		return instance;
	}

	public void initGuideScene(string sceneName)
	{
	}
}
