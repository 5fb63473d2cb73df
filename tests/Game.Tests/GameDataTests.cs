using System.Collections.Generic;
using Xunit;

public class GameDataTests
{
	[Fact]
	public void Loads_the_tables_of_src_Resources_Database()
	{
		GGDataBase.resetData();
		GGDataBase db = GGDataBase.DB;

		// db_hero, hero 1: stats, friends, and the skills stored as JSON text; its normal attack
		// has no image, so it takes "danh_thuong".
		HeroModel hero = db.getHero(1);
		Assert.Equal("Lạc Phong", hero.name);
		Assert.Equal(1200, hero.hp);
		Assert.Equal(150, hero.atk);
		Assert.Equal(80, hero.def);
		Assert.Equal(2.5f, hero.sAtk);
		Assert.Equal(new int[] { 2, 3 }, hero.heroFriend);
		Assert.Equal("Thanh Phong Kiếm", db.getItem(hero.item).name);
		Assert.Equal("Thiết Sa Chưởng", db.getKungFu(hero.kungfu).name);
		Assert.Equal("Chém Ngang", hero.normalAtk.name);
		Assert.Equal("danh_thuong", hero.normalAtk.skillImage);
		Assert.Equal("{\"target\":1,\"damage\":100}", hero.normalAtk.data);
		Assert.Equal("Phong Lôi Trảm", hero.activeSkill.name);
		Assert.Equal("skill_phong_loi", hero.activeSkill.skillImage);

		// db_map, map 1: two missions named after the map; mission 1's bonus [1,1,2, 3,2,1] is
		// usable item 1 x2 and item 2 at level 1, mission 2's [4,0,1000] is 1000 silver.
		Assert.Equal(new int[] { 1, 2 }, db.getMap(1).dataMission.Keys);
		MapMissionModel mission = db.getMission(1, 1);
		Assert.Equal("Đồi Lạc Thủy", mission.name);
		Assert.Equal(50, mission.exp);
		Assert.Equal(500, mission.silver);
		Assert.Equal(new int[] { 1, 2 }, mission.idHero);
		Assert.Equal(new List<long> { 1, 1, 2, 3, 2, 1 }, mission.m_LstBonusDebug);
		Assert.Equal(2, mission.m_LstRewardModel.Count);
		Assert.Equal(new int[] { 1, 1, 2 }, new int[] { mission.m_LstRewardModel[0].creatorType, mission.m_LstRewardModel[0].resKey, mission.m_LstRewardModel[0].numb_show });
		Assert.Equal(new int[] { 3, 2, 1 }, new int[] { mission.m_LstRewardModel[1].creatorType, mission.m_LstRewardModel[1].resKey, mission.m_LstRewardModel[1].numb_show });
		RewardModel silver = Assert.Single(db.getMission(1, 2).m_LstRewardModel);
		Assert.Equal(4, silver.creatorType);
		Assert.Equal(1000, silver.numb_show);

		// db_minigame: the tabs in file order, and the spin rewards.
		Assert.Equal(new string[] { "Uống Rượu", "Quà Tặng", "Chiêu Hồn", "Huyết Tế", "Bầu Vua", "Song Đấu", "Liên Đấu" }, db.dataMiniGame.tabMiniGame.Values);
		Assert.Equal("Thủ Thành", db.dataMiniGame.tabBattleground[2]);
		Assert.Equal("Luyện Binh", db.dataMiniGame.tabQuanDoanh[2]);
		Assert.Equal(new int[] { 1, 2, 3 }, db.dataMiniGame.rollReward[1]);

		// db_horse_food read against db_horse: food 2 is eaten by two of the three horses, so they
		// are listed; food 1 is eaten by all, so its description stays plain.
		Assert.Equal("Vật phẩm dùng để tăng kinh nghiệm cho ngựa (Xích Phong, Bạch Vân)", db.horseFood[2].desc);
		Assert.Equal("Vật phẩm dùng để tăng kinh nghiệm cho ngựa", db.horseFood[1].desc);

		// db_config goes to UserModel.
		Assert.Equal(5, UserModel.maxVip);
	}
}
