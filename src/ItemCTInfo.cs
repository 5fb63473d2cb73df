/*
 * Fills one target row with a tower's owner name, level, silver and a type icon. When an attack is
 * confirmed, it passes the stored tower to attackCB.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class ItemCTInfo : MonoBehaviour {

	public Text name_txt;
	public Text level_txt;
	public Text silver;
	public Image icon;

	public OnPublicDataCallback attackCB;
	private Tower data;

	public void onUpdateInfo(Tower iTower)
	{
		data = iTower;

		// The owner name is cut to 18 characters by Util.SpilitString.
		name_txt.text = UIText.StringColor(Util.SpilitString(iTower.username, 18), "#1dd134");
		level_txt.text = "Cấp: " + iTower.level;
		silver.text = "Bạc cướp được: " +  UIText.StringColor(iTower.silver + "", "#FFE72A");
		// Types other than 1, 2 and 3 leave the previous icon in place.
		switch(iTower.type)
		{
		// case 1: là lang mạc
		case 1:
			icon.sprite = Util.createSprite("Images/Scene/MiniGame/ThuThanh/icon_langmac");
			break;
		case 2:
			icon.sprite = Util.createSprite("Images/Scene/MiniGame/ThuThanh/icon_thitran");
			break;
		case 3:
			icon.sprite = Util.createSprite("Images/Scene/MiniGame/ThuThanh/icon_thanhtru");
			break;
		}
	}

	public void onAttackClick()
	{
		// attackCB runs only when the confirm button is pressed; cancel does nothing.
		PopupConfirm.showYourSelf ("Bạn có chắc chắn muốn cướp thành này chứ?", "Xác nhận", "Hủy", new OnPublicDataCallback( ((a)=> {
			attackCB(data);
		})),null);
	}
}
