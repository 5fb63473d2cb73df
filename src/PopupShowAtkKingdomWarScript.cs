/*
 * Shows a popup with the NPC count out of 100 and the points of the three nations. showYourself
 * creates the prefab under the popup canvas and fills its texts, and closePopup destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupShowAtkKingdomWarScript : MonoBehaviour {
	public Text txt_numberDef;
	public Text txt_pointThuc;
	public Text txt_pointNgo;
	public Text txt_pointNguy;

	void Start () {
	}
	void Update () {
	}

	/// <summary>
	/// point1, point2 and point3 go to the Ngô, Ngụy and Thục labels in that order, which is not
	/// the order the fields are declared in.
	/// </summary>
	void initPopup(int numberDef, int point1, int point2, int point3){
		txt_numberDef.text = "NPC: " + numberDef + "/100";
		txt_pointNgo.text = "Ngô: " + point1 + " điểm";
		txt_pointNguy.text = "Ngụy: " + point2 + " điểm";
		txt_pointThuc.text = "Thục: " + point3 + " điểm";
	}

	public static void showYourself(int numberDef, int point1, int point2, int point3){
		Object alertController = Util.createPrefab ("Prefabs/KingdomWar/PopupShowAtkKingdomWar");
		GameObject go = GameObject.Instantiate (alertController) as GameObject;
		go.transform.SetParent (Util.CanvasPopupPanel);
		PopupShowAtkKingdomWarScript popup = go.GetComponent<PopupShowAtkKingdomWarScript>();
		popup.initPopup(numberDef,point1,point2,point3);
	}

	public void closePopup(){
		Destroy (gameObject);
	}
}
