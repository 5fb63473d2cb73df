/*
 * Runs a popup that changes a gem's type. The player first picks an owned gem, then a target type
 * offered for that gem's id and level; after confirming, the server converts it and uses up one of
 * item-use entry 94. isSender and isReceiver control each step, and picking a new gem clears the
 * target. The THE_DOINGOC_RESULT reply resets every selection, stores the new item count and
 * requests a fresh gem list. initData, called from showYourself, must run before sendData reads
 * itmChuyenHon.
 */
using System.Collections.Generic;
using pbdson;
using UnityEngine;
using UnityEngine.UI;

public class PopupDoiNgocScript : GameStateListener
{
	public GameObject empty1;
	public GameObject empty2;

	public GameObject gemobj1;
	public GameObject gemobj2;

	private bool blockView = false;
	private bool isSender = false;
	private bool isReceiver = false;

	ItemUseModel itmChuyenHon = null;

	public Text labelDesc;
	public Text labelItemName;
	public Image imgItem;
	public Text labelQtyItem;

	/// <summary>
	/// IdGem holds the chosen gem's resKey and Level its level, both taken in initSender.
	/// typeGemReiver is the target type, and idGemSelected is the owned gem's id. All four go back
	/// to 0 after a result.
	/// </summary>
	int IdGem;
	int Level;
	int typeGemReiver;
	int idGemSelected;

	public Image iconNgoc;
	public Image iconStart;
	public Text txt_level;
	public Text name;
	public Text chiso;

	public Image iconNgoc1;
	public Image iconStart1;
	public Text txt_level1;
	public Text name1;
	public Text chiso1;

	void Start()
    {

    }

    void Update()
    {

    }

	public void closePopup () {
		Destroy(this.gameObject);
	}


	/// <summary>
	/// Needs a chosen gem first, because the type picker is filtered by that gem's IdGem and Level.
	/// The callback returns the target gem definition id as an int.
	/// </summary>
	public void selectReceiver ()
    {
		if (blockView) return;

        if (!isSender)
        {
            Toast.show("Cần chọn ngọc nguyên liệu!", 1.5f);
            return;
        }

        PopupListGemChangeScript.ShowYourSelf(IdGem, Level, new OnPublicDataCallback((object data) =>
        {
            int _gem = (int)data;
            typeGemReiver = _gem;
            initReceiver();
            Debug.Log("GEM RECEIVE: " + typeGemReiver);
        }));

    }

	public void selectSender ()
    {
		if (blockView) return;
		// Any earlier target is dropped, since it depended on the gem being replaced.
		isReceiver = false;
		List<int> _lstNotAllow = new List<int>();
		// Passes 2 and an empty exclusion list, so no owned gem is held back from the picker.
		PopupListGem.ShowYourSelf(2, _lstNotAllow, new OnPublicDataCallback((object data) => {

            idGemSelected = (int)data;
            initSender();

        }));
	}

    public void initReceiver ()
    {
        isReceiver = true;
        Util.showGo(gemobj2);
        Util.hideGo(empty2);

        // Looks the target up in the gem definitions (GGDataBase), not among the user's gems.
        GemModel ss = GGDataBase.getInstanse().getGem(typeGemReiver);
        Debug.Log("GEM RESKY:" + ss.resKey);

        iconNgoc1.sprite = Util.createSpriteGem(ss.resKey);
        iconStart1.sprite = Util.getSpriteIconByType(ss.point_type);
        // The preview multiplies the target's point by the chosen gem's Level; for example, point
        // 8 at Level 4 shows "32".
        chiso1.text = "" + ss.point*Level;
        txt_level1.text = Level + "";
        name1.text = ss.name;
    }

    /// <summary>
    /// Reads the owned gem from UserModel and hides any earlier target view. It saves Level and
    /// IdGem for selectReceiver.
    /// </summary>
    public void initSender ()
    {
        isSender = true;
        Util.hideGo(empty1);
        Util.showGo(gemobj1);

        Util.hideGo(gemobj2);
        Util.showGo(empty2);

        GemModel ss = UserModel.getInstance().getGem(idGemSelected);
        Debug.Log("GEM RESKY:" + ss.resKey);

        iconNgoc.sprite = Util.createSpriteGem(ss.resKey);
        iconStart.sprite = Util.getSpriteIconByType(ss.point_type);
        // The chosen gem's stat comes from getCurrentPoint, while the target preview uses point
        // times Level.
        chiso.text = ss.getCurrentPoint().ToString();
        txt_level.text = ss.level + "";

        name.text = ss.name;
        Level = ss.level;

        IdGem = ss.resKey;
    }

    public void Doingoc()
    {
        // Checks the gem first and the target second, and shows a separate toast for whichever is
        // missing.
        if (blockView) return;
        if (isSender)
        {

            if (isReceiver)
            {
                PopupConfirm.showYourSelf("Đổi ngọc sẽ mất thẻ đổi ngọc và thay đổi thuộc tính ngọc. Bạn có chắc chắn không?", "Đồng ý", "Hủy", new OnPublicDataCallback((object data1) =>
                {
                    sendData();
                }));
            }
            else
            {
                Toast.show("Bạn phải chọn loại ngọc muốn đổi!", 1.5f);
            }
        }
        else
        {
            Toast.show("Bạn phải chọn ngọc!", 1.5f);
        }
	}

    public void sendData()
    {
        if (itmChuyenHon.count > 0)
        {
            Debug.Log("GEMSS: " + typeGemReiver);
            // Sends the owned gem's id and the target type id. The local count check above only
            // stops a request when the cached count is 0.
            GGHttpRequest.getInstance().doiNgoc(idGemSelected, typeGemReiver);
        }
        else
            Toast.show("Bạn đã hết vật phẩm để đổi thuộc tính ngọc!", 1.5f);
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.THE_DOINGOC_RESULT)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            // The single reply value is the remaining count of item-use entry 94.
            int status = (int)result.aLong[0];
            itmChuyenHon.count = status;
            isReceiver = false;
            isSender = false;
            Util.showGo(empty1);
            Util.hideGo(gemobj1);
            Util.showGo(empty2);
            Util.hideGo(gemobj2);
            setQtyItem(itmChuyenHon.count);
            UserModel.getInstance().currentPhanraId = 0;
            // Clears getAllGem and requests the gem list again, so the changed gem is reloaded
            // from the server.
            UserModel.getInstance().getAllGem = false;
            GGHttpRequest.getInstance().getGemList();
            blockView = false;
            IdGem = 0;
            typeGemReiver = 0;
            Level = 0;
            idGemSelected = 0;
            Toast.show("Đổi ngọc thành công, Vào hòm đồ để xem ngọc!", 1.5f);
        }
    }


    public void initData()
    {
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_doingoc");
        itmChuyenHon = UserModel.getInstance().getItemUse(94);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }

    public static void showYourself()
    {
        Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupDoiNgoc");
        GameObject clone = (GameObject)Instantiate(prefab);
        clone.transform.SetParent(Util.CanvasPopupPanel);
        clone.GetComponent<PopupDoiNgocScript>().initData();
    }

    public void setQtyItem(int qty)
    {
        labelQtyItem.text = "" + qty;
    }
}
