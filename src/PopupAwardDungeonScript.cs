/*
 * Shows a dungeon reward popup. showYourself creates the prefab under the popup canvas, then
 * initAward turns the encoded reward list into gift items inside panelReward. An empty list leaves
 * the panel untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupAwardDungeonScript : MonoBehaviour {
    public Transform panelReward;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void initAward(List<long> listReward) {
        if (listReward.Count>0) {
            PopupGif.initGift2(RewardModel.parseListReward(listReward,false), panelReward, string.Empty);
        }
    }

    public static void showYourself(List<long> listReward) {
        Object p = Util.createPrefab("Prefabs/Dungeon/PopupAwardDungeon");
        GameObject go = Instantiate(p) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupAwardDungeonScript>().initAward(listReward);
    }

    public void closePopup() {
        Destroy(gameObject);
    }


}
