/*
 * A popup where the player picks a hero and spends a consumable item to have the server reset that
 * hero's skill points. The chosen hero's id lives in the shared UserModel.currentTayKiNangId.
 * initData resets it to 0, and tayDiem treats 0 as "no hero chosen". While the hero list is
 * loading, blockView is true and makes selectSender, tayDiem and onClose return early. The
 * HERO_LIST reply in ProcessKEvent then opens the hero picker, only when isSender shows the
 * request came from selectSender. The reset reply updates the item count and clears the selection.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupTayKiNangScript : GameStateListener
{
    public GameObject empty1;
    public GameObject empty2;
    public GameObject herobj1;
    public GameObject herobj2;
    public GameObject senderObj;
    public GameObject receiverObj;
    public Text sendername;
    public Text labelQtyItem;
    public Image[] listStar;
    bool blockView = false;
    bool isSender = false;
    bool isReceiver = false;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;
    public Text label_Hon;
    public Image imgHon;
    public Image bgr_Hon;
    public static int isNew = 0;
    private ItemUseModel itmChuyenHon;
    public PopupTayKiNangScript()
    {
    }
    /// <summary>
    /// Opens the hero picker straight away when the full hero list is already loaded. Otherwise it
    /// locks the view and requests the list; the picker then opens from the HERO_LIST branch of
    /// ProcessKEvent.
    /// </summary>
    public void selectSender()
    {
        if (blockView)
            return;
        isSender = true;
        isReceiver = false;
        if (!UserModel.getInstance().getAllHero)
        {
            blockView = true;
            GGHttpRequest.getInstance().getHeroList();
        }
        else
        {
            // The ignore list is the one from getListIgnoreHeroMahoa plus the id already chosen,
            // and it is passed to the picker.
            List<int> listIgnoredHeroIds = new List<int>();
            listIgnoredHeroIds.AddRange(PopupListHeroScript.getListIgnoreHeroMahoa(UserModel.getInstance()));
            listIgnoredHeroIds.Add(UserModel.getInstance().currentTayKiNangId);

            PopupListHeroScript.showYourSelf(listIgnoredHeroIds, (object data) =>
            {
                HeroModel h = (HeroModel)data;
                UserModel.getInstance().currentTayKiNangId = h.id;
                this.initSender();
            });
        }

    }
    /// <summary>
    /// Swaps the empty1 placeholder for the hero view and initialises the chuyenhon component with
    /// the chosen id. All stars are turned off, then the first heroModel.star are turned on. For
    /// example, 5 star images and star 3 light indices 0 to 2. The hero's star must not exceed
    /// listStar.Length, or the second loop indexes past the array.
    /// </summary>
    public void initSender()
    {
        Util.hideGo(empty1);
        Util.showGo(herobj1);
        senderObj.GetComponent<chuyenhon>().init(UserModel.getInstance().currentTayKiNangId);
        HeroModel heroModel = UserModel.getInstance().getHero(UserModel.getInstance().currentTayKiNangId);
        for (int i = 0; i < listStar.Length; i++)
        {
            listStar[i].sprite = Util.createSprite("Images/ChuyenhonScene/star_off");
        }
        for (int j = 0; j < heroModel.star; j++)
        {
            listStar[j].sprite = Util.createSprite("Images/ChuyenhonScene/star_on");
        }
        sendername.text = heroModel.name;
    }
    
    public void closePopup()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// Does nothing while blocked. With no hero chosen (id 0) it only shows a toast; otherwise it
    /// asks for confirmation before sendData.
    /// </summary>
    public void tayDiem()
    {
        if (blockView)
            return;
        if (UserModel.getInstance().currentTayKiNangId != 0)
        {
            PopupConfirm.showYourSelf("Tẩy điểm kĩ năng sẽ mất đá tẩy điểm. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (object data) =>
            {
                this.sendData();
            }, null, null, null);
        }
        else
        {
            Toast.show("Bạn phải chọn tướng", 1.5f);
        }
    }
    /// <summary>
    /// Sends the chosen hero id only when the item count is above 0; the reply arrives as
    /// TAYDIEM_MAHOA_RESULT.
    /// </summary>
    public void sendData()
    {
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().tayKiNangMahoa(UserModel.getInstance().currentTayKiNangId);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để tẩy điểm kĩ năng!", 1.5f);
        }
    }

    /// <summary>
    /// Changes scene to ItemUseScene unless a request is in progress.
    /// </summary>
    public void onClose()
    {
        if (blockView)
        {
            return;
        }
        LoadScene("ItemUseScene", false);
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector sldw = GGHttpRequest.parse<CommonVector>(data);
        }
        else if (actionId == XConstant.HERO_LIST)
        {
            // isSender is cleared together with blockView, so a HERO_LIST reply that was not
            // started by selectSender opens no picker.
            if (isSender)
            {
                isSender = false;
                blockView = false;

                List<int> listIgnoredHeroIds = new List<int>();
                listIgnoredHeroIds.AddRange(PopupListHeroScript.getListIgnoreHeroMahoa(UserModel.getInstance()));
                listIgnoredHeroIds.Add(UserModel.getInstance().currentTayKiNangId);

                PopupListHeroScript.showYourSelf(listIgnoredHeroIds, (object data1) =>
                {
                    HeroModel h = (HeroModel)data1;
                    UserModel.getInstance().currentTayKiNangId = h.id;
                    this.initSender();
                });
            }
        }
        else if (actionId == XConstant.TAYDIEM_MAHOA_RESULT)
        {
            CommonVector cmv = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            int qtyItem = (int)cmv.aLong[0];
            // The item count shown comes from the second element, aLong[1], so this reply must
            // carry at least two values.
            int pRqM = (int)cmv.aLong[1];
            itmChuyenHon.count = pRqM;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            
            setQtyItem(itmChuyenHon.count);
            // Clearing the selection means tayDiem needs a new hero pick before another reset.
            // startAnimAction plays Action and sets blockView, and the next line clears it again,
            // so the view does not stay locked.
            UserModel.getInstance().currentTayKiNangId = 0;
            startAnimAction();
            blockView = false;
            
            Toast.show("Tẩy điểm mà hóa thành công, bạn hãy vào bảng ma hóa để cộng lại điểm!", 1.5f);
        }
    }

    /// <summary>
    /// Returns both hero views to the Def state and unlocks the view.
    /// </summary>
    public void startAnimDefau()
    {
        Animator ani = senderObj.GetComponent<Animator>();
        ani.Play("Def");
        Animator anir = receiverObj.GetComponent<Animator>();
        anir.Play("Def");
        if (blockView)
        {
            blockView = false;
        }
    }
    /// <summary>
    /// Plays Action on the sender view and locks the view.
    /// </summary>
    public void startAnimAction()
    {
        Animator ani = senderObj.GetComponent<Animator>();
        ani.Play("Action");
        if (!blockView)
        {
            blockView = true;
        }
    }
    /// <summary>
    /// Plays Done on the receiver view and puts the empty placeholder back in place of the hero
    /// view.
    /// </summary>
    public void startAnimDone()
    {
        Animator ani = receiverObj.GetComponent<Animator>();
        ani.Play("Done");
        Util.hideGo(herobj1);
        Util.showGo(empty1);
        Toast.show("Thu hồi hồn tướng thành công!", 1.5f);
    }
    public void setQtyItem(int qty)
    {
        labelQtyItem.text = String.Empty + qty;
    }
    void Start()
    {
        
}
    /// <summary>
    /// The selected id is reset first because UserModel keeps it between popups. The item is loaded
    /// before its count, name and description are shown.
    /// </summary>
    public void initData()
    {
        UserModel.getInstance().currentTayKiNangId = 0;
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_datay");
        itmChuyenHon = UserModel.getInstance().getItemUse(79);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }
    void Update()
    {

    }
    /// <summary>
    /// Instantiates the popup prefab under the popup canvas panel and runs initData on its script.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object gotoLoad = Util.createPrefab("Prefabs/ItemUseScene/PopupTayKiNang");

        Transform parent = Util.CanvasPopupPanel;

        GameObject bug = GameObject.Instantiate(gotoLoad) as GameObject;
        bug.transform.SetParent(parent);
        PopupTayKiNangScript script = bug.GetComponent<PopupTayKiNangScript>();
        script.initData();
    }
}
