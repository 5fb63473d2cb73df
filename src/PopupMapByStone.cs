/*
 * Lists the maps where a stone or item can be found, open maps first, under a header showing that
 * stone or item and how many the player has against the target. The header values come from fields
 * on UserModel's singleton that other code sets before opening the popup, such as
 * PopupUpgradeNguyenToScript.clickGhepNguyenTo. Clicking an open map stores its ids in
 * WorldMapScene's static fields and sets the battle return scene to EquipScene. It then closes
 * every popup and opens PopupMapMission for that mission.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupMapByStone : GameStateListener {

    [SerializeField]
    VerticalPoolGroup m_VPool;
    public ItemUIScript m_IconStone;
    public Text m_TxtnameStone;
    public Text m_TxtnumberStone;
    public string m_nameStone;
    /// <summary>
    /// These initial values are only defaults; fillData overwrites them from UserModel.
    /// </summary>
    public int m_StoneMax = 50;
    public int m_StoneHave = 12;
    /// <summary>
    /// 15 and 16 select stone icons; any other value shows an item icon. Set by showYourSelf before
    /// fillData.
    /// </summary>
    public int m_typeItem = 0;
    public int m_idItem;
    public int m_levelStone = 1;
    public int m_idStone = 1;

    /// <summary>
    /// Guards the one-time cell binding in initPool.
    /// </summary>
    bool isInitPool = false;

    OnPublicDataCallback onCellClickCB;

	// Use this for initialization
	void Start () {
	
	}

    public void close()
    {
        Destroy(gameObject);
    }

    List<object> adapter = new List<object>();

    private void fillData(List<MapByStoneModel> lst)
    {
        m_StoneMax = UserModel.getInstance().m_StoneMax;
        m_StoneHave = UserModel.getInstance().m_StoneHave;
        m_idStone = UserModel.getInstance().m_idStone;
        m_levelStone = UserModel.getInstance().m_levelStone;
        m_idItem = UserModel.getInstance().m_idItem;

        if (m_typeItem == 15)
        {
            m_IconStone.setStoneAllTexture(15, m_idStone, m_levelStone);
            m_IconStone.fillTextNum(-1);
            // The name comes from the database entry for m_idStone, shown with the stone level.
            StoneModel stone = (StoneModel)GGDataBase.DB.dataStone[m_idStone].ShallowCopy();
            m_TxtnameStone.text = stone.name + " cấp " + m_levelStone;
        }
        else if (m_typeItem == 16)
        {
            m_IconStone.setStoneAllTexture(16, m_idStone, m_levelStone);
            m_IconStone.fillTextNum(-1);
            StoneModel stone = (StoneModel)GGDataBase.DB.dataStone[m_idStone].ShallowCopy();
            m_TxtnameStone.text = stone.name + " cấp " + m_levelStone;
        }
        else
        {
            m_IconStone.setItemAllTexture(1, m_idItem);
            m_IconStone.fillTextNum(-1);
            ItemUseModel itemUse = (ItemUseModel)GGDataBase.getInstanse().getItemUse(m_idItem).ShallowCopy();
            m_TxtnameStone.text = itemUse.name;
        }
        // Shown as have/max, for example 12/50.
        m_TxtnumberStone.text = string.Empty + m_StoneHave + "/" + m_StoneMax;

        List<MapByStoneModel> lstMapByStone = sortMap(lst);

        initPool();

        adapter.Clear();
        for (int i = 0; i < lstMapByStone.Count; i++)
        {
            adapter.Add(lstMapByStone[i]);
        }
        m_VPool.setAdapter(adapter, false);
    }

    void initPool()
    {
        // Binding is registered once per popup, even if fillData runs again.
        if (isInitPool)
            return;
        isInitPool = true;

        m_VPool.howToUseCellData((go, data) =>
        {
            MapStoneScript script = go.GetComponent<MapStoneScript>();
            if (data is MapByStoneModel)
            {
                script.fillData((MapByStoneModel)data);
            }
            script.onItemClickCallback = (tmp1) =>
            {
                MapByStoneModel model = (MapByStoneModel)tmp1;
                int status = model.status;
                int mapId = model.mapId;
                int missionId = model.missionId;

                // Status 0 marks a locked map, which only shows a toast.
                if (status == 0)
                {
                    Toast.show("Map chưa được mở.", 1.5f);
                }
                else
                {
                    WorldMapScene.toUpgradeStone = true;
                    WorldMapScene.idMapToUpgrade = mapId;
                    WorldMapScene.idMissionUpgrade = missionId;
                    WorldMapScene.isShowMapStone = true;

                    BattleModel.getInstance().backScene = "EquipScene";
                    // Every child of CanvasPopupPanel is destroyed, this popup included; Unity's
                    // Destroy takes effect at the end of the frame, so childCount and the child
                    // indices stay valid through the loop.
                    for (int i = 0; i < Util.CanvasPopupPanel.childCount; i++)
                    {
                        Destroy(Util.CanvasPopupPanel.GetChild(i).gameObject);
                    }
                    PopupMapMission.showYourSelf(mapId, missionId, false);
                }
            };
        });
    }

    public List<MapByStoneModel> sortMap(List<MapByStoneModel> lstMapByStone)
    {
        List<MapByStoneModel> listMapTemp = new List<MapByStoneModel>();
        // Open maps (status 1) come first, then locked maps (status 0), each group in reverse of
        // the input order, and any other status is dropped; for A(0), B(1), C(1) the result is C,
        // B, A.
        for (int i = lstMapByStone.Count - 1; i >= 0; i--)
        {
            if (lstMapByStone[i].status == 1)
            {
                listMapTemp.Add(lstMapByStone[i]);
            }
        }

        for (int i = lstMapByStone.Count - 1; i >= 0; i--)
        {
            if (lstMapByStone[i].status == 0)
            {
                listMapTemp.Add(lstMapByStone[i]);
            }
        }
        return listMapTemp;
    }

    public static void showYourSelf(List<MapByStoneModel> lstMap = null, int idHeroNow = 0, int typeItem = 0, OnPublicDataCallback onCellClickCallback = null)
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupMapByStone", Util.CanvasPopupPanel);
        PopupMapByStone script = go.GetComponent<PopupMapByStone>();
        script.m_typeItem = typeItem;
        // Sets PopupHeroEquip.IdHeroBegin as a side effect.
        PopupHeroEquip.IdHeroBegin = idHeroNow;
        script.fillData(lstMap);
        script.onCellClickCB = onCellClickCallback;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
