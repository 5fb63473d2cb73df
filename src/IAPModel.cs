/// <summary>
/// Empty type with no members, so it carries no data.
/// </summary>
public class IAPModel
{
}
