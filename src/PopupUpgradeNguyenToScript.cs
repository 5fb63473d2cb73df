/*
 * Shows one material (itemNT) and the ore it needs with a have/max count, plus a button whose
 * action depends on status. Status 1 fuses the material by sending upgradeOreFusion, and the popup
 * closes when the ORE_FUSION event arrives. Otherwise the ore id and counts are stored on
 * UserModel's singleton, where PopupMapByStone reads them, and the maps that drop the ore are
 * requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupUpgradeNguyenToScript : GameStateListener
{
    public Text name_NT;
    public ItemUIScript itemNT;
    public ItemUIScript itemNL;
    public ItemUIScript item_Quang;
    public int m_slotPos = 0;
    public int m_statusMa = 0;
    int m_materialId = 0;
    int quangId = 0;
    public Text txt_desc;
    public Text txt_Nhan;
    int m_numberQuang = 0;
    public GameObject btn_Nhan;
    int m_numberQuangMax = 50;

    // Use this for initialization
    void Start()
    {

    }

    public void fillData(int idNguyenTo, int idQuang, int numberQuang, int maxQuang, string desc, int status)
    {
        m_numberQuang = numberQuang;
        m_numberQuangMax = maxQuang;
        itemNT.setItemAllTexture((int)EquipScene.EQUIP_TYPE.TYPE_ITEM, idNguyenTo);
        itemNT.fillTextNum(-1);
        m_materialId = idNguyenTo;
        quangId = idQuang;
        m_statusMa = status;
        item_Quang.setItemAllTexture((int)EquipScene.EQUIP_TYPE.TYPE_ITEM, idQuang);
        item_Quang.fillTextString(m_numberQuang + "/" + m_numberQuangMax);
        // Status 0 and other values set different button labels; the button is shown in both
        // cases.
        if (m_statusMa == 0)
        {
            txt_Nhan.text = "Nhận";
            btn_Nhan.gameObject.SetActive(true);
        }
        else
        {
            txt_Nhan.text = "Ghép";
            btn_Nhan.gameObject.SetActive(true);
        }
        ItemUseModel itemUse = (ItemUseModel)GGDataBase.DB.dataItemUse[idNguyenTo].ShallowCopy();
        name_NT.text = itemUse.name;
        txt_desc.text = string.Empty + desc;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clickGhepNguyenTo()
    {
        if (m_statusMa == 1)
        {
            // Sends the slot in m_slotPos together with the material id.
            GGHttpRequest.getInstance().upgradeOreFusion(m_slotPos, m_materialId);
        }
        else
        {
            // Stored before the request so that PopupMapByStone.fillData can show this ore's id
            // and have/max count.
            UserModel.getInstance().m_idItem = quangId;
            UserModel.getInstance().m_StoneHave = m_numberQuang;
            UserModel.getInstance().m_StoneMax = m_numberQuangMax;
            GGHttpRequest.getInstance().findMaterialByMap(quangId);
		}
    }

    public void clickQuang()
    {
        if (m_statusMa == 0)
        {
            GGHttpRequest.getInstance().findMaterialByMap(quangId);
        }
        else
        {

        }
    }

    public void CancelClick()
    {
        Destroy(this.gameObject);
    }

    public void close()
    {
        Destroy(this.gameObject);
    }

	public override void ProcessKEvent (int eventId,  byte[] data)
	{
		Debug.Log("---------- EVENT ID: " + eventId);
		base.ProcessKEvent (eventId, data);
		// Any ORE_FUSION event closes this popup.
		if (eventId == XConstant.ORE_FUSION)
		{
			Destroy(gameObject);
		}
	}
}
