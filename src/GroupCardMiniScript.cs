/*
 * Drives a fixed row of mini hero cards. initListHero fills the first cards from the given models
 * and marks the dead and selected ones. It also wires every card's click so that a living hero
 * becomes the only checked card and is reported through m_SelectHerosCb.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupCardMiniScript : MonoBehaviour {

	
	public List<CardHeroMiniScript> lstCardMe;
    public int numberCardMe;
    
	public delegate void DelegateHeroSelected(CardMiniModel HerosCard);
	public DelegateHeroSelected m_SelectHerosCb;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void fillData() {

    }

    public void uncheckAll() {
        for(int i = 0; i < lstCardMe.Count; i++) {
            var card = lstCardMe[i];
            card.setCheck(false);
        }
    }

    /// <summary>
    /// Expects no more models than there are cards, because model i goes to card i.
    /// </summary>
    public void initListHero(int idCheck,List<CardMiniModel> lstCardHero) {
        numberCardMe = lstCardHero.Count;
        for (int i = 0; i < lstCardHero.Count; i++) {
            var carHero = lstCardHero[i];
            Util.showGo(lstCardMe[i].gameObject);
            lstCardMe[i].initData(carHero);
            lstCardMe[i].setHp(carHero.Hp, carHero.maxHp);
            // A card counts as dead only at exactly 0 HP.
            if (carHero.Hp == 0) {
                lstCardMe[i].setDead(true);
            } else {
                lstCardMe[i].setDead(false);
            }
            if (carHero.idHero == idCheck) {
                lstCardMe[i].setCheck(true);
            } else {
                lstCardMe[i].setCheck(false);
            }

        }
        for (int i = 0; i < lstCardMe.Count; i++) {
            CardHeroMiniScript script = lstCardMe[i];
            script.onItemClickCallback = delegate(object _data) {
                Debug.Log("DATA: " + _data);
                CardMiniModel cardSelected = (CardMiniModel)_data;
                // Clicks on cards with 0 HP change nothing. Otherwise uncheckAll runs first, so at
                // most one card stays checked.
                if (cardSelected.Hp > 0) {
                    uncheckAll();
                    script.setCheck(true);
                    if (m_SelectHerosCb!=null) {
                        m_SelectHerosCb(cardSelected);
                    }
                    
                }
            };
        }
    }
}
