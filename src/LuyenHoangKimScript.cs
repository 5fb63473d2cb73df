/*
 * Drives an item refining panel. The player picks an item, the panel asks the server for that
 * item's refining status, and the reply fills the stat labels and a scrolling list of tiers.
 * ChooseItemClick stores the choice in idItemCurrent and sends getStatusEssential. ProcessKEvent
 * answers ESSENTIAL_STATUS with InitData plus a rebuilt list, and answers ESSENTIAL_RESULT by
 * asking for status again. LuyenClick sends FuseEssential only once idItemCurrent is non-zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuyenHoangKimScript : GameStateListener {

	[SerializeField]
	private Text Txt_lvlLuyen, Txt_ThuocTinh, Txt_lvlYeuCau, Txt_number_MLL, Txt_number_DaLuyen, Txt_desc;
	[SerializeField]
	private Image Img_IconItem;
	[SerializeField]
	private Text Txt_lvlItem, Txt_NameItem;

	private string desc;
	private int idItemCurrent;

	public GameObject obj_Plus,obj_Item ;
	public VerticalPoolGroup scrollview;

	static BasePoolGroup.CellDataDelegate uc;

	/// <summary>
	/// Set from the second status value in ProcessKEvent before the tier rows are built, where it
	/// picks the multiplier applied to each tier value.
	/// </summary>
	private int currentType = -1; //0:tan cong - 1:phong thu - 2:HP

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void LuyenClick(){
		if (idItemCurrent != 0) {
			PopupConfirm.showYourSelf ("Bạn có chắc chắn luyện đồ hoàng kim này?", "Đồng ý", "Hủy bỏ", (object  a) => {
				GGHttpRequest.getInstance ().FuseEssential (idItemCurrent);
			});
		} else {
			Toast.show ("Chọn đồ hoàng kim để tinh luyện!", 1.5f);
		}
	}
	public void showInfoDaluyenHK(){
		Toast.show ("Bạn có thể phân tách trang bị tím để nhận đá luyện hoàng kim!",1.5f);
	}
	/// <summary>
	/// The currentType parameter shadows the field of the same name. obj_Item is shown and obj_Plus
	/// hidden, which undoes what a selection in ChooseItemClick did.
	/// </summary>
	public void InitData(int currentLvl,int currentType,int currentPoint,int nextLvl,
		int nextMLL,int nextEssential, int nextPoint, int currentMLLMe , int currentEssentialMe ){

		Txt_lvlLuyen.text = "Bậc: "+ currentLvl;
		string strType = string.Empty;
		if (currentType == 0) {
			strType = "Tấn công: ";
		} else if (currentType == 1) {
			strType = "Phòng thủ: ";
		} else if (currentType == 2) {
			strType = "Máu: ";
		}
		Txt_ThuocTinh.text = strType + string.Empty + UIText.StringColor ("+" + currentPoint,"green");
		Txt_lvlYeuCau.text = "Yêu cầu\nCấp trang bị: " + nextLvl;
		Txt_number_MLL.text = string.Empty + nextMLL+"/"+ currentMLLMe;
		Txt_number_DaLuyen.text =  string.Empty + nextEssential + "/" + currentEssentialMe ;

		Util.showGo (obj_Item);
		Util.hideGo (obj_Plus);
	}

	public void ChooseItemClick(){

		List<int> dataList = new List<int> ();
		dataList.Clear ();
		foreach (KeyValuePair<int,ItemModel> pair in UserModel.User.dataItem) {
			ItemModel model = pair.Value;
			int iD = model.id;
			int quality = model.quality;
			// Because && binds tighter than ||, an item is listed when its id is 0 or when its
			// quality is neither 5 nor 6.
			if (iD == 0 || quality != 5 && quality != 6) {
				dataList.Add (iD);
			}
		}
		PopupListItem.showYourSelf (dataList, (object data11) => {
			int iD = ((ItemModel)data11).id;
			ItemModel model = UserModel.User.getItem(iD);
			Img_IconItem.sprite = Util.getSpriteItem (model.resKey);
			Util.showGo(Txt_NameItem.gameObject);
			Util.showGo(Txt_lvlItem.gameObject);
			Txt_NameItem.text = string.Empty + model.name;
			Txt_lvlItem.text = string.Empty + model.level;
			Debug.Log("Id: "+iD);
			idItemCurrent = iD;
			Util.hideGo (obj_Item);
			Util.showGo (obj_Plus);
			GGHttpRequest.getInstance().getStatusEssential (iD);
		});
	}



	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		if (XConstant.ESSENTIAL_STATUS == eventId) {
			pbdson.ListCommonVector listCommon = GGHttpRequest.parse<pbdson.ListCommonVector> (data);
			Debug.Log (listCommon.aVector.Count);
			//Phan tu dau tien la thong tin ve trang bi luyen duoc
			pbdson.CommonVector commonVec0 = listCommon.aVector [0];
			// The first vector's aLong is read as current level, type, current point, next level,
			// next item level, next MLL, next essential, current MLL and current essential. The
			// fifth value, not the fourth, goes into InitData's nextLvl, which feeds the
			// requirement label.
			int currentLvl = (int)commonVec0.aLong [0];
			currentType = (int)commonVec0.aLong [1];
			int currentPoint = (int)commonVec0.aLong [2];
			int nextLvl = (int)commonVec0.aLong [3];
			int nextLvlItem = (int)commonVec0.aLong [4];
			int nextMLL = (int)commonVec0.aLong [5];
			int nextEssential = (int)commonVec0.aLong [6];
			int currentMLL = (int)commonVec0.aLong [7];
			int currentEssential = (int)commonVec0.aLong [8];
			InitData (currentLvl,currentType,currentPoint,nextLvlItem,nextMLL,nextEssential,nextLvl,currentMLL,currentEssential);

			//Phan tu thu hai la danh sach luyen hoang kim
			List<object> lstData = new List<object> ();

			pbdson.CommonVector commonVec = listCommon.aVector [1];
			int currentEssentialType = (int)commonVec.aLong [0];
			// The second vector holds the active tier first and then key/value pairs. Example with
			// currentType 0 and aLong [2,1,4,2,6,3,8]: tiers 1 and 2 are active with chiSo 12 and
			// 18, and tier 3 is inactive with chiSo 24.
			for (int i = 1; i < commonVec.aLong.Count; i += 2) {
				int key = (int)commonVec.aLong [i];
				int value = (int)commonVec.aLong [i + 1];
				InfoLuyenModel innerModel = new InfoLuyenModel ();
				innerModel.bac = key;

				if (currentEssentialType >= key) {
					innerModel.kichhoat = true;
				} else {
					innerModel.kichhoat = false;
				}
				// Type 0 multiplies the value by 3, type 1 keeps it, and type 2 multiplies it by
				// 10. Any other type leaves type and chiSo unset here.
				if (currentType == 0) {
					innerModel.type = 0;
					innerModel.chiSo = value * 3;
				} else if (currentType == 1) {
					innerModel.type = 1;
					innerModel.chiSo = value;
				} else if (currentType == 2) {
					innerModel.type = 2;
					innerModel.chiSo = value * 10;
				}
				lstData.Add (innerModel);
			}
			scrollview.howToUseCellData((GameObject go, System.Object data2) => {
				InfoLuyenScript itemLuyenScript = go.GetComponent<InfoLuyenScript>();
				itemLuyenScript.InitData((InfoLuyenModel)data2);
			});
			scrollview.setAdapter( lstData, true);
		}else if(eventId == XConstant.ESSENTIAL_RESULT){
			pbdson.CommonVector commonRes = GGHttpRequest.parse<pbdson.CommonVector> (data);
			// After a refine result, both getAll flags on UserModel are cleared and status is
			// requested again for the same item. The panel then redraws from the next
			// ESSENTIAL_STATUS reply.
			UserModel.getInstance ().getAllItemUse = false;
			UserModel.getInstance ().getAllItem = false;
			GGHttpRequest.getInstance().getStatusEssential (idItemCurrent);
		}
	}
}
