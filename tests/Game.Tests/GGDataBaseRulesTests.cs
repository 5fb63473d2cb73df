using Xunit;

// Row L (1-based) of the atk upgrade table in db_level holds 100 * L * column for columns 1..6;
// there are 99 rows, the last [9900, 19800, 29700, 39600, 49500, 59400].
public class GGDataBaseRulesTests
{
	[Fact]
	public void Silver_upgrade_cost_up_to_level_99_reads_the_table()
	{
		GGDataBase db = GGDataBase.getInstanse();
		Assert.Equal(0, db.getSilverUpgradeItem(0, 3, 0));
		Assert.Equal(0, db.getSilverUpgradeItem(0, 10, 40));
		// Row 10, column 3.
		Assert.Equal(3000, db.getSilverUpgradeItem(0, 3, 10));
		// Quality 5 doubles column 4 of row 10: 2 * 4000.
		Assert.Equal(8000, db.getSilverUpgradeItem(0, 5, 10));
	}

	[Fact]
	public void Silver_upgrade_cost_from_level_100_extrapolates_from_row_99()
	{
		GGDataBase db = GGDataBase.getInstanse();
		// Level 100: 9900 + 1 * 402116 - 99 * 98.
		Assert.Equal(402314, db.getSilverUpgradeItem(0, 1, 100));
		// Level 101, quality 5: 2 * 39600 + 2 * 2035940 + 100 * 98.
		Assert.Equal(4160880, db.getSilverUpgradeItem(0, 5, 101));
		// Quality 7 has no column: the last value of the last row.
		Assert.Equal(59400, db.getSilverUpgradeItem(0, 7, 101));
	}

	[Fact]
	public void Vip_skin_and_star_count_from_one_and_batquai_slots_from_zero()
	{
		GGDataBase db = GGDataBase.getInstanse();
		// db_vip required [100, 500, 2000, 5000, 10000].
		Assert.Equal(100, db.getVip(1).koin);
		Assert.Equal(10000, db.getVip(5).koin);
		Assert.Null(db.getVip(0));
		Assert.Null(db.getVip(6));
		// db_skin lists skins 1..3; outside that an empty skin.
		Assert.Equal("Chiến Bào Đỏ", db.getSkin(1).name);
		Assert.Equal("Áo Lông Hạc", db.getSkin(3).name);
		Assert.Null(db.getSkin(0).name);
		Assert.Null(db.getSkin(4).name);
		// db_star required [10, 20, 50, 100, 200].
		Assert.Equal(10, db.getStar(1));
		Assert.Equal(200, db.getStar(5));
		Assert.Equal(0, db.getStar(0));
		Assert.Equal(0, db.getStar(6));
		// db_lvlbatquai required [10, 20, ..., 80], read from slot 0.
		Assert.Equal(10, db.getLvlBQtoSlot(0));
		Assert.Equal(80, db.getLvlBQtoSlot(7));
		Assert.Equal(0, db.getLvlBQtoSlot(-1));
		Assert.Equal(0, db.getLvlBQtoSlot(8));
	}

	[Fact]
	public void Silver_to_find_a_pvp_opponent_jumps_at_level_50()
	{
		GGDataBase db = new GGDataBase();
		// 50 + 49 * 50, then 100 + 50 * 100.
		Assert.Equal(2500, db.getSilverFindPvp(49));
		Assert.Equal(5100, db.getSilverFindPvp(50));
	}
}
