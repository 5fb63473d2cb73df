/// <summary>
/// The hero that a clan mate lends the player ("tướng hỗ trợ"): its id (0 or less when none), its
/// owner, the lender's data once asked for, and the cooldown before another can be asked.
/// </summary>
public class HeroSupport
{
	public int idHero;

	public string ownerHero = string.Empty;

	public pbdson.UserData userData;

	public TimeStruct timeCD;
}
