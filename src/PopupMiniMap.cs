using UnityEngine;

/// <summary>
/// The kingdom war's castle search: the list of every castle with its owner; a castle's row
/// scrolls the map to it.
/// </summary>
public class PopupMiniMap : MonoBehaviour
{
	public CatalogBuild catalogBuild;

	/// <summary>
	/// Opens the list, filled with the map's castles as they stand now.
	/// </summary>
	public void show()
	{
		gameObject.SetActive(true);
		KingdomWarScene scene = GameObject.Find("Script").GetComponent<KingdomWarScene>();
		catalogBuild.fillDataBuild(scene.mMap.Nodes);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
