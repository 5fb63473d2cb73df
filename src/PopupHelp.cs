/*
 * Shows a help popup: showYourself instantiates the prefab under the shared popup panel,
 * initPopupHelp fills both labels and plays the show tween, and btnClose plays the hide tween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupHelp : MonoBehaviour {

	public Text title_lb;
	public Text content_lb;
	public TweenPopup effectPopup;

	public void initPopupHelp(string title, string content){
		title_lb.text = title;
		// Turns each two-character backslash-n sequence in the text into a real line break.
		content_lb.text = content.Replace("\\n", "\n");
		effectPopup.onShow ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void btnClose(){
		effectPopup.onHide ();
	}

	public static void showYourself(string title, string content){
		UnityEngine.Object goPre = Util.createPrefab("Prefabs/Common/PopupHelp");
		GameObject go = GameObject.Instantiate (goPre) as GameObject;
		go.transform.SetParent (Util.CanvasPopupPanel);
		PopupHelp script = go.GetComponent<PopupHelp>();
		script.initPopupHelp(title, content);
	}
}
