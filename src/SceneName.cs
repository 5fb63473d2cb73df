/// <summary>
/// The names of the scenes that screens test for.
/// </summary>
public class SceneName
{
	public const string InventoryScene = "InventoryScene";
}
