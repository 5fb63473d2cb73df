/// <summary>
/// A hero of the dungeon team as its small card shows it: the hero, its HP out of maxHp (the
/// dungeon sends HP as a percentage, so maxHp is 100), and whether it is the one checked.
/// </summary>
public class CardMiniModel
{
	public int idHero;

	public long Hp;

	public long maxHp;

	public bool isCheck;
}
