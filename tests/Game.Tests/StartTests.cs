using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartSceneOpensGameWhichLoadsTheDataAndLivesAcrossScenes()
	{
		GGDataBase.resetData();
		Player.Boot();
		Player.Step(0.1f);

		Assert.True(Game.Instance.netControl.isSameScene("StartScene"));
		Assert.Contains("\nGame\n", Player.Show());
		Game game = Game.Instance;

		Game.Instance.netControl.loadScene("StartScene", true);
		Player.Step(0.1f);

		Assert.Same(game, Game.Instance);
		Assert.Single(Object.FindObjectsOfType<Game>());
	}
}
