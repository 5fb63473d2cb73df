/// <summary>
/// A reward cell of PopupGif (prefab Prefabs/ItemUseScene/ItemGif): icon, name and number, as
/// every reward cell shows them.
/// </summary>
public class ItemGif : BaseRewardItem
{
}
