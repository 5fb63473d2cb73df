/// <summary>
/// The common base of the models that list screens hold and test by kind: the things a player
/// can hold (Creator and its item models), clan members, candidates.
/// </summary>
public class AModel
{
}
