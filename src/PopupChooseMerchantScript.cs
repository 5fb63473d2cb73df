/*
 * Merchant chooser in which each of three buttons opens the merchant list for shop 1, 2 or 3. The
 * static DungeonSceneScript.typeMerchant is set to 1 while this popup is shown. It goes back to 0
 * when closePopup destroys the popup.
 */
using UnityEngine;

public class PopupChooseMerchantScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void initPopup() {
    }

    public void merchant1Click() {
        PopupMerchantListScript.ShowYourself(1);
    }

    public void merchant2Click() {
        PopupMerchantListScript.ShowYourself(2);
    }

    public void merchant3Click() {
        PopupMerchantListScript.ShowYourself(3);
    }

    public static void showYourself() {
        Object p = Util.createPrefab("Prefabs/Dungeon/PopupChooseMerchant");
        GameObject go = Instantiate(p) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupChooseMerchantScript>().initPopup();
        DungeonSceneScript.typeMerchant = 1;
    }

    public void closePopup() {
        Destroy(gameObject);
        DungeonSceneScript.typeMerchant = 0;
    }
}
