/*
 * Lists every skill in the database with the same type as a given skill, excluding that skill
 * itself. Each entry is shown at a given level in a pooled scroll view. Tapping an entry forwards
 * its value to the caller's callback and closes the popup.
 */
using UnityEngine;
using pbdson;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupListVoCongChangeScript : GameStateListener {
	public OnPublicDataCallback onCellClickCB;
	public VerticalPoolGroup scrollview;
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
	public void fillData(int ignorgIdGem, int level)
	{
		// ignorgIdGem must resolve to a database skill, because its type is read without a null
		// check.
		KungFuModel mKF = GGDataBase.getInstanse().getKungFu(ignorgIdGem);
		int kfType = mKF.type;
        Debug.Log("TYPE: " + mKF.type);
		List<object> lstId1 = new List<object>();
		// Only ids 1 to 49 are scanned. An entry is kept only if it exists, has a positive resKey,
		// is not the excluded skill and has the same type.
		for (int i = 1; i < 50; i++)
		{
			KungFuModel mKF1 = GGDataBase.getInstanse().getKungFu(i);

            if (mKF1 != null 
                && mKF1.resKey > 0
				&& mKF1.resKey != ignorgIdGem
				&& mKF1.type == mKF.type)
			{
				lstId1.Add(mKF1);
                Debug.Log("AAA: " + mKF1.resKey + " | " + mKF1.name);
			}
		}
		// The binder runs for each pooled cell and sets its parent, its mode value 8 and the
		// shared level before wiring the click callback.
		scrollview.howToUseCellData((GameObject go, object data2) =>
		{
			StorageItemSelect item = go.GetComponent<StorageItemSelect>();
			item.ParentObject = this.transform;
            item.currentType = 8;
            item.fillData2((KungFuModel)data2, level);
			item.onClickCB = (data1) =>
			{
				int kungFu = (int)data1;
                onCellClickCB(kungFu);
				this.closePopup();
			};
		});

		// The filtered models become the scroll view's data. If no skill matches, the list is
		// empty.
		scrollview.setAdapter(lstId1, true);
	}

	public static GameObject ShowYourSelf(int ignorgIdGem, int level, OnPublicDataCallback onCellClickCallback = null)
	{
		GameObject newPopup = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupListVoCongChange", Util.CanvasPopupPanel);
		PopupListVoCongChangeScript myScript = newPopup.GetComponent<PopupListVoCongChangeScript>();
		myScript.onCellClickCB = onCellClickCallback;
		myScript.fillData(ignorgIdGem, level);
		return newPopup;
	}
}
