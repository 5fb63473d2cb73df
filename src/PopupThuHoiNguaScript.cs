/*
 * Spends the use-item fetched with id 95 to take back the points of a chosen horse, following the
 * same flow as the hero popup. showYourself instantiates the prefab and calls initData.
 * selectSender opens a horse picker with nothing excluded, or first fetches the horse list and
 * opens the picker from the GET_LIST_HORSE reply. initSender shows the horse and requests a status
 * whose reply fills the reward preview. tayDiem asks for confirmation, and sendData sends the
 * request. The result reply updates the item count, clears the selection in
 * UserModel.currentThuHoiNguaId, shows the rewards and marks the horse list for reload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using weldarel;



public class PopupThuHoiNguaScript : GameStateListener
{

    public GameObject empty1;
    public GameObject herobj1;
    public Text labelQtyItem;

    /// <summary>
    /// While true, selectSender, tayDiem and onClose return at once. It is set while the horse list
    /// is fetched and cleared by the list, status and result handlers.
    /// </summary>
    bool blockView = false;
    bool isSender = false, isReceiver = false;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;

    public Image iconNgua;
    public Text nameAndBac;

    public Text Txt_Lvl;

    [SerializeField]
    private Transform m_TfBonus;
    ItemUseModel itmChuyenNgua;
    public static int isNew = 0;

    public void selectSender()
    {
        if (blockView)
        {
            return;
        }
        isSender = true;
        isReceiver = false;
        // When the horse list is not cached, the popup blocks input and fetches it; the
        // GET_LIST_HORSE handler then opens the picker.
        if (!UserModel.getInstance().getAllHorse)
        {
            blockView = true;
            GGHttpRequest.getInstance().GetListHorse();
        }
        else 
        {
            List<int> ignoreHorse = new List<int>();
            PopupListHorse.showYourSelf(ignoreHorse, delegate(System.Object data)
            {
                HorseModel hero = (HorseModel)data;
                UserModel.getInstance().currentThuHoiNguaId = hero.id;
                initSender();
            });
        }
    }

    public void initSender()
    {
        Util.hideGo(empty1);
        Util.showGo(herobj1);

        iconNgua.sprite = Util.getSpriteHorseCard(UserModel.getInstance().currentThuHoiNguaId);
        HorseModel horse = UserModel.getInstance().getHorse(UserModel.getInstance().currentThuHoiNguaId);
        // Enhanced horses get a green suffix: a star value of 2 appends "+2" after the name.
        if (horse.star > 0)
        {
            nameAndBac.text = horse.name + " " + UIText.StringColor("+" + horse.star, "green"); 
       
        }
        else
        {
            nameAndBac.text = horse.name;
        }
        Txt_Lvl.text = "Cấp độ: " + horse.level;

        GGHttpRequest.getInstance().statusThuNgua(UserModel.getInstance().currentThuHoiNguaId);
    }

    public void closePopup()
    {
        Destroy(this.gameObject);
    }

    public void tayDiem()
    {
        if (blockView)
        {
            return;
        }
        // Zero means no horse is chosen; initData and the result handler reset the id to 0.
        if (UserModel.getInstance().currentThuHoiNguaId != 0)
        {
            PopupConfirm.showYourSelf("Thu hồi điểm ngựa sẽ mất thẻ thu hồi. Bạn có chắc chắn không?", "Đồng ý", "Hủy",
                delegate{
                sendData();
            });
            
        }else
        {
            Toast.show("Bạn phải chọn ngựa", 1.5f);
        }
    }

    public void sendData()
    {
        // The item count is checked locally before sending; the server's reply supplies the new
        // count.
        if (itmChuyenNgua.count > 0)
        {
            GGHttpRequest.getInstance().thuNgua(UserModel.getInstance().currentThuHoiNguaId);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để thu hồi điểm ngựa!", 1.5F);
        }
    }

    public void onClose()
    {
        if (blockView)
        {
            return;
        }
        LoadScene("ItemUseScene");
    }



    /// <summary>
    /// Pools the children of m_TfBonus: all are hidden, each reward takes the first inactive child,
    /// and a new ItemReward prefab is created only when none is free.
    /// </summary>
    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
    {
        foreach (Transform item in m_TfBonus)
        {
            Util.hideGo(item.gameObject);
        }
        foreach (RewardModel rw in m_LstRewardModel)
        {
            GameObject go = null;
            foreach (Transform item in m_TfBonus)
            {
                if (!item.gameObject.activeSelf)
                {
                    go = item.gameObject;
                    break;
                }
            }
            if (go == null)
            {
                go = Util.createPrefabWithParent("Prefabs/Common/ItemReward", m_TfBonus);
            }
            Util.showGo(go);
            ItemRewardController con = go.GetComponent<ItemRewardController>();

            con.InitData(rw);
        }
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector cv = GGHttpRequest.parse<CommonVector>(data);
        }
        else if (actionId == XConstant.THUHOI_NGUA_RESULT)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            
            // Reply layout is [remaining item count, reward values...].
            int qty = (int)result.aLong[0];
            itmChuyenNgua.count = qty;
            Util.showGo(empty1);
            Util.hideGo(herobj1);

            setQtyItem(itmChuyenNgua.count);
            UserModel.getInstance().currentThuHoiNguaId = 0;
            blockView = false;

            // Dropping the count leaves only reward data for PopupGif: [3, a, b] becomes [a, b].
            result.aLong.RemoveAt(0);
            
            PopupGif.ShowYourself(result, false);
            Toast.show("Thu hồi điểm ngựa thành công, bạn hãy vào danh sách ngựa để cộng lại điểm!", 1.5f);
            foreach (Transform item in m_TfBonus)
            {
                Util.hideGo(item.gameObject);
            }
            // Clearing getAllHorse makes the next selectSender fetch the list again, so the
            // horse's changed points are reloaded.
            UserModel.getInstance().getAllHorse = false;
        }
        else if (actionId == XConstant.STATUS_THUHOI_NGUA_RESULT)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);

            // The status reply's aLong is turned into reward models for the preview slots.
            List<RewardModel> lstRw = RewardModel.parseListReward(result.aLong, true);
            initPhanthuong(lstRw);
            blockView = false;
        }
        else if(actionId == XConstant.GET_LIST_HORSE)
        {
                        // Unlike the hero popup, every GET_LIST_HORSE event opens the picker.
                        blockView = false;
                        isSender = true;
                        isReceiver = false;
                        List<int> ignoreHorse = new List<int>();
                        PopupListHorse.showYourSelf(ignoreHorse, delegate(System.Object data1)
                        {
                            HorseModel hero = (HorseModel)data1;
                            UserModel.getInstance().currentThuHoiNguaId = hero.id;
                            initSender();
                        });
        }
    }
    

    public void setQtyItem(int qty)
    {
        labelQtyItem.text = string.Empty + qty;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Clearing the shared id keeps an earlier selection from carrying over; the item record loaded
    /// here is what sendData checks.
    /// </summary>
    public void initData()
    {
        UserModel.getInstance().currentThuHoiNguaId = 0;
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_thungua");

        itmChuyenNgua = UserModel.getInstance().getItemUse(95);
        setQtyItem(itmChuyenNgua.count);

        labelItemName.text = itmChuyenNgua.name;
        labelDesc.text = itmChuyenNgua.desc;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds the popup under the shared popup canvas and runs initData, which the other methods
    /// depend on.
    /// </summary>
    public static void showYourself()
    {
        Object bh = Util.createPrefab("Prefabs/ItemUseScene/PopupThuHoiNgua");
        GameObject b = Instantiate(bh) as GameObject;
        b.transform.SetParent(Util.CanvasPopupPanel);
        PopupThuHoiNguaScript popup = b.GetComponent<PopupThuHoiNguaScript>();
        popup.initData();
    }
}
