/*
 * Shows a titled dungeon map popup that lists heroes with their HP and level. initPopup hides
 * every existing hero slot. addHero then reuses the first hidden slot for each hero, or creates a
 * new slot when none is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupMapDungeonScript : GameStateListener {
    [SerializeField] Text m_TxtTitle;
    [SerializeField] Transform m_TfHero;
	// Use this for initialization
	void Start () {
	
	}

    public void initPopup(string title,List<int> lstHero) {
        m_TxtTitle.text = title;
        foreach (Transform item in m_TfHero) {
            Util.hideGo(item.gameObject);
        }
        // lstHero is a flat list of triples: hero id, HP percent and level. Its length must
        // therefore be a multiple of three. For example, [12, 80, 5, 7, 0, 3] gives two heroes,
        // the second with an empty bar.
        for (int i = 0; i < lstHero.Count; i += 3) {
            int heroId = lstHero[i];
            int hpHero = lstHero[i + 1];
            int lvlHero=lstHero[i+2];
            Debug.Log(lvlHero);
            addHero(heroId, hpHero, lvlHero);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
    private void addHero(int resKey, int hpHero, int lvlHero) {
        GameObject go = null;
        foreach (Transform tf in m_TfHero) {
            if (!tf.gameObject.activeSelf) {
                go = tf.gameObject;
                break;
            }
        }
        if (go == null) {
            go = Util.createPrefabWithParent("Prefabs/Dungeon/HeroEquipDungeon", m_TfHero);
            
        } 
        Util.showGo(go);
        go.GetComponent<HeroEquipDungeonScript>().initData(resKey);
        // HP is taken as a percent of 100, so 80 fills the bar to 0.8.
        go.GetComponent<HeroEquipDungeonScript>().setHp(hpHero, 100);
        go.GetComponent<HeroEquipDungeonScript>().setLvl(lvlHero);
    }

    public static void showYourself(string title,List<int> lstHero) {
        Object p = Util.createPrefab("Prefabs/Dungeon/PopupMapDungeon");
        GameObject go = Instantiate(p) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupMapDungeonScript>().initPopup(title,lstHero);
    }
    public void closePopup() {
        Destroy(gameObject);
    }
}
