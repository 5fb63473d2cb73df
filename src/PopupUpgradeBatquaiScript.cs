/*
 * Shows the arrangement's upgrade screen: its level, three stat bonuses, the item count against
 * the amount needed, the required level, and one row per level. showYourself builds the prefab and
 * requests the status, and the STATUS_BATQUAITRAN reply fills the screen. A successful upgrade
 * reply requests the status again, so the screen redraws after each upgrade.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupUpgradeBatquaiScript : GameStateListener {
    public Text txt_Atk;
    public Text txt_Def;
    public Text txt_Hp;
    public Text txt_Bac;
    public Text txt_lvlYeucau;
    public Text txt_batquaiDan;
    public VerticalPoolGroup scrollview;
    /// <summary>
    /// Current level from the last status reply. initData compares each row's level against this
    /// field, not against its first parameter.
    /// </summary>
    int currentBatquai;
    


	void Start () {
	
	}

    public void initData(int bacBatquai, int lvlNext,int currentBatquaiDan, int numberBqNext, int chiSo1, int chiSo2, int chiSo3, pbdson.ListCommonVector lstCommon) {
        txt_Bac.text = "Bậc: " + bacBatquai;
        txt_Atk.text = "+"+chiSo1;
        txt_Def.text = "+" + chiSo2;
        txt_Hp.text = "+" + chiSo3;
        txt_lvlYeucau.text = "Yêu cầu\n lvl: " + lvlNext;
        txt_batquaiDan.text = currentBatquaiDan + "/" + numberBqNext;

        List<object> lstCommon2 = new List<object>();
        for (int i = 0; i < lstCommon.aVector.Count; i++) {
            pbdson.CommonVector common = lstCommon.aVector[i];
            InfoLuyenBatquaiModel info = new InfoLuyenBatquaiModel();
            int bac = (int)common.aLong[0];
            info.bac = bac;
            // Rows at or below the current level are marked active: at level 3, the rows for
            // levels 1 to 3 are active and the rows from 4 onward are not.
            if (bac <= currentBatquai) {
                info.kichhoat = true;
            }

            // aLong[1] of each row is not read; the three stats sit at indexes 2 to 4.
            info.chiSo1 = (int)common.aLong[2];
            info.chiSo2 = (int)common.aLong[3];
            info.chiSo3 = (int)common.aLong[4];
            lstCommon2.Add(info);
        }
        scrollview.howToUseCellData((GameObject go,object data2) => {
            InfoLuyenBatquaiScript scr = go.GetComponent<InfoLuyenBatquaiScript>();
            scr.InitData((InfoLuyenBatquaiModel)data2);
        });
        scrollview.setAdapter(lstCommon2,true);
    }





 void Update () {
	}

	public static void showYourself(){
		GameObject obj = Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupUpgradeBatQuai",Util.CanvasPopupPanel);
        PopupUpgradeBatquaiScript scr = obj.GetComponent<PopupUpgradeBatquaiScript>();
        GGHttpRequest.getInstance().getStatusBatquaiTran();
    }


	public void closeClick(){
		Destroy (gameObject);
	}

    public void upGradeBatquaiClick() {
        GGHttpRequest.getInstance().upgradeBatquaiTran();
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.STATUS_BATQUAITRAN) {
            pbdson.ListCommonVector lstComm = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
            pbdson.CommonVector comm = lstComm.aVector[0];
            // The first vector carries the summary: level, three stats, item count at index 4,
            // required level at 5 and needed count at 6. The level goes into the field before
            // initData runs, since initData relies on it.
            currentBatquai = (int)comm.aLong[0];
            int chiSo1 = (int)comm.aLong[1];
            int chiSo2 = (int)comm.aLong[2];
            int chiSo3 = (int)comm.aLong[3];
            int currentBatquaiDan = (int)comm.aLong[4];
            int numberBqNext = (int)comm.aLong[6];
            int lvlNext = (int)comm.aLong[5];
            // Removing the summary leaves only the per-level rows for the list.
            lstComm.aVector.RemoveAt(0);
            initData(currentBatquai, lvlNext, currentBatquaiDan, numberBqNext, chiSo1, chiSo2, chiSo3, lstComm);

        } else if (eventId == XConstant.UPGRADE_BATQUAITRAN) {
            Toast.show("Nâng cấp bát quái trận thành công!",1.5f);
            GGHttpRequest.getInstance().getStatusBatquaiTran();
        }
    }
}
