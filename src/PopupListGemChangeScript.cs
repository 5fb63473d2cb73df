/*
 * Shows six cells of gem types, leaving out the current type. Tapping a cell passes the type to
 * the caller's callback and closes the popup.
 */
using UnityEngine;
using pbdson;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupListGemChangeScript : GameStateListener
{
	public List<GemItemEquip> lstGem;
	public OnPublicDataCallback onCellClickCB;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

    public void closePopup()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Builds types 1 to 7 without ignorgIdGem. For example, 3 gives 1,2,4,5,6,7. If ignorgIdGem is
    /// outside 1 to 7, all seven stay in the list and only the first six are shown. lstGem needs at
    /// least six cells.
    /// </summary>
    public void fillData(int ignorgIdGem, int level)
    {
        List<int> list1 = new List<int>();
        for (int j = 0; j < 7; j++)
        {
            if (ignorgIdGem - 1 != j)
            {
                list1.Add(j + 1);
            }
        }

        for (int i = 0; i < 6; i++)
        {

            lstGem[i].fillData(list1[i], level);
            lstGem[i].onClickCB = (data1) =>
            {
                // The clicked cell's value is forwarded unchanged, then the popup destroys itself.
                int gem_thuon = (int)data1;
                onCellClickCB(gem_thuon);
                this.closePopup();
            };
        }
    }


    public static GameObject ShowYourSelf(int ignorgIdGem, int level, OnPublicDataCallback onCellClickCallback = null)
    {
        GameObject newPopup = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupListGemChange", Util.CanvasPopupPanel);
        PopupListGemChangeScript myScript = newPopup.GetComponent<PopupListGemChangeScript>();
        myScript.onCellClickCB = onCellClickCallback;
        myScript.fillData(ignorgIdGem, level);
        return newPopup;
    }
}
