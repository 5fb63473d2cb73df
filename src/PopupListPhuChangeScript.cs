/*
 * Shows two candidate types at the given level, leaving out the current type. Tapping one reports
 * the chosen type through the caller's callback and closes the popup.
 */
using UnityEngine;
using pbdson;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupListPhuChangeScript : GameStateListener
{
	public List<CophuItemScript> lstPhu;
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
    /// Keeps the types from 1 to 3 that differ from ignorgIdGem and fills two cells. If ignorgIdGem
    /// is not 1, 2 or 3, types 1 and 2 are shown.
    /// </summary>
    public void fillData(int ignorgIdGem, int level)
    {
		List<int> list1 = new List<int>();
		// list phu co goc nhau khac nhau
		for (int j = 0; j < 3; j++)
		{
            int typePhu = j + 1;
			if (ignorgIdGem - 1 != j)
			{
                list1.Add(typePhu);
			}
		}

		for (int i = 0; i < 2; i++)
		{
            // change to grep idres
            int typeCophu = list1[i];
            // The cell's display id depends on type and level. For example, type 3 at level 2
            // gives 38, and any level other than 1 or 2 takes the third id of its type.
            int id = 0;
            if (typeCophu == 1)
            {
                if (level == 1)
                { id = 33; }
                else if (level == 2)
                { id = 36; }
                else { id = 39; }
            }
            else if (typeCophu == 2)
            {
                if (level == 1)
                { id = 34; }
                else if (level == 2)
                { id = 37; }
                else { id = 40; }
            }
            else
            {
                if (level == 1)
                { id = 35; }
                else if (level == 2)
                { id = 38; }
                else { id = 41; }
            }

			lstPhu[i].fillData(id, 1, false);
            // typeCophu is declared inside the loop body, so each closure keeps its own cell's
            // type. The callback reports that type number, not the value passed by the cell.
            lstPhu[i].onAllClickCallback = (data1) =>
            {
                int res = (int)data1;
                onCellClickCB(typeCophu);
                this.closePopup();
            };
		}
    }
    

    public static GameObject ShowYourSelf(int ignorgIdGem, int level, OnPublicDataCallback onCellClickCallback = null)
    {
        GameObject newPopup = Util.createPrefabWithParent("Prefabs/EquipScene/PopupListPhuChange", Util.CanvasPopupPanel);
        PopupListPhuChangeScript myScript = newPopup.GetComponent<PopupListPhuChangeScript>();
        myScript.onCellClickCB = onCellClickCallback;
        myScript.fillData(ignorgIdGem, level);
        return newPopup;
    }
}
