/*
 * Starting a Play is the whole login: its constructor waits for HomeScene, and the asserts read
 * the player, the battle heroes, the clan and the hero data filled in from the world's replies.
 */
using Xunit;

public class LoginTests
{
	[Fact]
	public void TheStartLogsInFillsThePlayerAndOpensHomeScene()
	{
		using (Play play = new Play())
		{
			Assert.True(Play.SceneIs("HomeScene"));
			Assert.NotNull(Game.Instance);
			Assert.Equal("Tiểu Long", UserModel.User.baseInfo.screenname);
			Assert.Equal(12, UserModel.User.baseInfo.level);
			Assert.Equal(2, UserModel.User.getHeroBattle().Count);
			Assert.Equal("Trần Vũ", UserModel.User.getHeroBattle()[1].name);
			Assert.Equal(7, UserModel.User.userClan.clanId);
			Assert.Equal("Lạc Phong", GGDataBase.DB.getHero(1).name);
		}
	}
}
