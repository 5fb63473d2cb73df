/*
 * Shows a list of HeroModel entries in a pooled grid and routes clicks on them to the editor
 * scene. fillDataHero copies the heroes into the shared adapter list, then onShowHero binds the
 * cell callback once and hands the adapter to m_VPool. Each bound cell fills a CatalogHeroItem
 * and, on click, sends the hero's id to EditorScene.updateHeroToSlot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class CatalogHeroController : MonoBehaviour {
	[SerializeField]
	private GridPoolGroup m_VPool;
	/// <summary>
	/// Cleared and refilled on every fillDataHero call, so the pool is always handed this same list
	/// instance.
	/// </summary>
	List<object> adapter = new List<object>();
	/// <summary>
	/// Guards initPoolHero so the cell binder is registered only on the first show.
	/// </summary>
	private bool isInitPool;
	public PopupChoseHero popup;
	public OnPublicDataCallback onChooseItemCallback;
	public void fillDataHero(List<HeroModel> lst)
	{
		adapter.Clear();
		for (int i = 0; i < lst.Count; i++) {
			adapter.Add (lst [i]);
		}
		onShowHero ();
	}

	void onShowHero()
    {
        initPoolHero();
        m_VPool.setAdapter(adapter, false);
    }

	void initPoolHero()
	{
		if (isInitPool) {
			return;
		}
		isInitPool = true;
		m_VPool.howToUseCellData (delegate(GameObject go, object data) {
			CatalogHeroItem h = go.GetComponent<CatalogHeroItem>();
			if (data is HeroModel) {
                
				h.initDataHero ((HeroModel)data);
			}
			h.onItemClickCallback = delegate (object _data) {
               if(onChooseItemCallback!=null)
                {
                    HeroModel _u=(HeroModel)_data;
                   
                    // Only ids above zero, and only while the active scene is named "EditorScene",
                    // reach updateHeroToSlot; onChooseItemCallback must be non-null here but is
                    // not itself invoked.
                    if(_u.id>0)
                    {
                        if (SceneManager.GetActiveScene().name.Equals("EditorScene"))
                        {

                            GameObject.Find("Script").GetComponent<EditorScene>().updateHeroToSlot(_u.id);
                        }
                    }
                   
                }
            };
		});
	}

    private static Transform createHeroForm() {
		Transform Hero = Util.CanvasPanel.Find ("PanelCenter/Form/Hero"); 
		return Hero;
    }
    public static void showYourSelfHero(List<HeroModel> lst, OnPublicDataCallback onChooseHeroCallback)
    {
       
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
