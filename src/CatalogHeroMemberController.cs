/*
 * Shows a clan's members in a pooled grid, ordered from highest to lowest getLucChien of one
 * chosen hero in each member's data. fillDataMemberHero stores the hero id, sorts a copy of the
 * list and hands it to the pool through onShowMember. The cell binder is registered only once, and
 * it reads heroID only when each cell is bound, so it always uses the latest id.
 */
using UnityEngine;
using System.Collections.Generic;
using RS2;

public class CatalogHeroMemberController : MonoBehaviour {
    
    [SerializeField]
    GridPoolGroup m_VPool;
    bool isInitPool;
    List<object> adapter = new List<object>();
    
	public PopupChoseHero popup;

    public int heroID;

    public void fillDataMemberHero(List<HeroMemberModel> lst, int heroID) {
        this.heroID = heroID;
        adapter.Clear();
        HeroMemberModel[] arr = new HeroMemberModel[lst.Count];
        for (int i = 0; i < lst.Count; i++) {
            arr[i] = lst[i];
        }


        // This exchange sort puts the highest value first. For example, values 5, 9, 7 become 9,
        // 5, 7 after i=0 and 9, 7, 5 after i=1.
        for (int i = 0; i < arr.Length - 1; i++) {
            for (int j = i + 1; j < arr.Length; j++) {
                if (arr[i].mData.getHero(heroID).getLucChien() < arr[j].mData.getHero(heroID).getLucChien()) {
                    HeroMemberModel temp = arr[j];
                    arr[j] = arr[i];
                    arr[i] = temp;
                }
            }
        }

        for (int i = 0; i < arr.Length; i++) {
            adapter.Add(arr[i]);
        }


        onShowMember();
    }
    
    private void onShowMember() {
        initPoolHeroMemeber();
        m_VPool.setAdapter(adapter);
    }
    private void initPoolHeroMemeber() {
        if (isInitPool) { return; }
        isInitPool = true;
        this.m_VPool.howToUseCellData(delegate(GameObject go, object data) {
            if (data is HeroMemberModel) {
                go.GetComponent<MemberClanItem>().initData((HeroMemberModel)data,this.heroID);
            }
        });
    }
    
    void Start() {
        
    }
    
    // Update is called once per frame
    void Update() {
        
    }
}
