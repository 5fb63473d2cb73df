/*
 * Popup that lets the player enter a new screen name, confirm it, send it to the server and apply
 * the server's reply. onOkay reads the input field and opens a confirmation dialog whose accept
 * callback is sendData, which posts the name. ProcessKEvent handles the CHANGE_NAME reply: it
 * updates the consumed item's count and the stored screen name, refreshes any open ItemUseScene
 * and hides the popup. Start plays the show tween and onCancel plays the hide tween.
 */
using Assets.Scripts.Server;
using pbdson;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PopupChangeName: GameStateListener
{
	public UnityEngine.UI.InputField inputUI;
	private string newScreenName = string.Empty;
	private string oldScreenName = string.Empty;

	public void onOkay()
	{
		newScreenName = inputUI.text;
		// The current name is read at confirmation time so the dialog can show old and new names
		// side by side.
		oldScreenName = UserModel.getInstance ().baseInfo.screenname;
		// Empty input shows a toast and never reaches the confirmation dialog.
		if (!newScreenName.Equals (String.Empty) && newScreenName != null) {
			PopupConfirm.showYourSelf("Bạn có chắc muốn đổi tên từ <color='#ffff00'>"+ oldScreenName + "</color> sang <color='#ffff00'>" + newScreenName + "</color> không?", "Đổi tên", "Hủy", delegate(object a) { sendData(); });
		} else {
			Toast.show ("Bạn phải nhập tên mới!", 1.5f);
		}
	}

	public void sendData()
	{
		GGHttpRequest.getInstance().change_name (newScreenName);
		// The item scene is refreshed as soon as the request is sent, and again when the reply
		// arrives.
		UnityEngine.Object.FindObjectOfType<ItemUseScene>().fillData(true);
	}
	public void onCancel()
	{
		GetComponent<TweenPopup>().onHide (null, null);
	}
		
	public override void ProcessKEvent (int actionId, byte[] data)
	{
		base.ProcessKEvent (actionId, data);
		if (actionId == XConstant.CHANGE_NAME) {
			CommonVector a = GGHttpRequest.parse<CommonVector> (data);
			// The reply carries the item id in aLong[0], its new count in aLong[1] and the
			// accepted name in aString[0].
			UserModel.getInstance().getItemUse((int)a.aLong [0]).count = (int)a.aLong [1];
			UserModel.getInstance ().baseInfo.screenname = a.aString [0];
			ItemUseScene useSceen = UnityEngine.Object.FindObjectOfType<ItemUseScene> ();
			if (useSceen != null) {
				useSceen.fillData (true);
			}
			Toast.show ("Đổi tên thành công!", 1.5f);
			// Closing reuses the cancel path, so the popup hides through the same tween.
			onCancel ();
		}
	}

	void Start ()
	{
		GetComponent<TweenPopup>().onShow (null, null);
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public static void showYourSelf()
	{
		// Instantiates the popup prefab under the shared popup canvas; Start then plays the show
		// tween.
		Util.createPrefabWithParent ("Prefabs/ItemUseScene/Popup_ChangeName", Util.CanvasPopupPanel);
	}
}
