/*
 * Shows a list of map nodes in a pooled vertical list. fillDataBuild replaces the adapter contents
 * and rebinds it. The cell binder is registered only on the first call and passes each Node's id,
 * name and owner to the ItemBuild on the cell.
 */
using System.Collections.Generic;
using KingdomWar;
using UnityEngine;

public class CatalogBuild : MonoBehaviour {
	[SerializeField]
	VerticalPoolGroup m_VPool;
	private bool isInitPool = false;

	public OnPublicDataCallback onChooseItemCallback;
	List<object> adapter = new List<object>();

	public void fillDataBuild(List<Node> lst)
	{
		adapter.Clear();
		for(int i = 0; i < lst.Count; i++) {
			adapter.Add(lst[i]);
		}
		onShowBuild();
	}

	void onShowBuild()
	{
		initPoolBuild();
		m_VPool.setAdapter(adapter, false);
	}

	private void initPoolBuild () {
		if (isInitPool) {
			return;
		}
		isInitPool = true;
		m_VPool.howToUseCellData(delegate (GameObject go, object data) {
			ItemBuild cell = go.GetComponent<ItemBuild>();
			// Any item that is not a Node leaves its cell unchanged.
			if(data is Node) {
				Node dataNode = (Node)data;
				cell.initData(dataNode.id, dataNode.name, dataNode.owner);
			}
			return;
		});
	}
}
