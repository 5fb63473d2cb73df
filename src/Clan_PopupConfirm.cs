/*
 * A yes/no popup: confirming runs the optional callback and then destroys the popup, while
 * cancelling only destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Clan_PopupConfirm : MonoBehaviour
{
	public delegate void Confirm_Callback();
	public Confirm_Callback callback;
	public Text title;

	public virtual void onConfirmClick(){
		if(callback != null)
        	callback();
		Destroy(this.gameObject);
	}

	public void onCancelClick(){
		Destroy(this.gameObject);
	}
}
