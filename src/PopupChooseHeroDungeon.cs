/*
 * Lets the player pick five heroes for the dungeon duel. ShowYourself fills the cards from the
 * current lineup. ButtonGoToSelectClick opens a shared hero picker, whose result comes back
 * through ListHerosSelected. saveListHero asks for confirmation, sends lstHeroSelected to the
 * server and then closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupChooseHeroDungeon : GameStateListener {
    public GameObject m_GoPopupSelectHeros;
    public List<int> lstHeroSelected = new List<int>();
    public List<CardPvp> lstCard;

    public void ButtonGoToSelectClick() {
        if (m_GoPopupSelectHeros == null) {
            // The picker is built once and reused. Each opening reloads the heroes, clears the
            // picker's selection and binds the callback again.
            m_GoPopupSelectHeros = Instantiate(Util.createPrefab("Prefabs/Scene/QuanDoanh/PopupGridSelectHeros")) as GameObject;
            m_GoPopupSelectHeros.transform.SetParent(Util.CanvasPopupPanel);
            m_GoPopupSelectHeros.name = "PopupGridSelectHeros";
        }
        PopupGridSelectHeros popup = m_GoPopupSelectHeros.GetComponent<PopupGridSelectHeros>();
        popup.LoadAllHeros();
        popup.ClearHeadSelection();
        popup.m_ListSelectHerosCb = ListHerosSelected;
        m_GoPopupSelectHeros.SetActive(true);
    }

    public void ListHerosSelected(List<int> lstHeroIdCheck) {
        lstHeroSelected.Clear();
        // Keeps only the first five ids, so the picker must return at least five.
        for (int i = 0; i < 5; i++) {
            lstHeroSelected.Add(lstHeroIdCheck[i]);
        }
        fillDataHeroChoose(lstHeroIdCheck);
    }

    public void saveListHero() {
        if (lstHeroSelected.Count>=5) {
            PopupConfirm.showYourSelf("Bạn có chắc chắn muốn lưu đội hình không? ", "Đồng ý", "Hủy", delegate(object obj) {
                GGHttpRequest.getInstance().chooseHeroNew(lstHeroSelected);
                Destroy(gameObject);
            }, null, null, null);
        } else {
            Toast.show("Chọn đủ 5 tướng để tham gia!", 1.5f);
        }
    }

    public void fillDataHeroChoose(List<int> lstHeroIdCheck) {
        // Gives one id to each card in order, so the list needs at least as many ids as there are
        // cards.
        for(int i = 0; i < lstCard.Count; i++) {
            var card = lstCard[i];
            card.initHeroCard(lstHeroIdCheck[i]);
        }
    }


    public static void ShowYourself(List<int> lstCardHero) {
        GameObject goPopup = Util.createPrefabWithParent("Prefabs/Dungeon/PopupChooseHeroes", Util.CanvasPopupPanel);
        PopupChooseHeroDungeon popup = goPopup.GetComponent<PopupChooseHeroDungeon>();
        // The popup keeps the caller's list itself, not a copy, so ListHerosSelected later clears
        // and refills that same list.
        popup.lstHeroSelected = lstCardHero;
        if (lstCardHero.Count >= 5) {
            popup.fillDataHeroChoose(lstCardHero);
        } else {
            Toast.show("Bạn không đủ 5 tướng để tham gia song đấu!", 1.5f);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void closeClick() { 
        Destroy(gameObject);
    }
}
