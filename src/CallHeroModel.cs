/// <summary>
/// One hero drawn by a summon card (CALL_CARD_HERO): the hero, and whether the player already had
/// it, so that it came as souls instead.
/// </summary>
public class CallHeroModel
{
	public HeroModel hero;

	public bool isSoul;
}
