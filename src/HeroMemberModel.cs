/// <summary>
/// Pairs a member's user data with the hero id they picked; -1 means none.
/// </summary>
public class HeroMemberModel
{
    public UserModel mData;
    public int choseHero = -1;
}
