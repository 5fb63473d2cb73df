using UnityEngine;

/// <summary>
/// Popup with no logic of its own. It only closes itself.
/// </summary>
public class PopupKhacChe : MonoBehaviour {

    public PopupKhacChe () {}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

     public void onClose(){
		Destroy (gameObject);
	}
}
