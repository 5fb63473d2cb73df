/*
 * Fills a pooled grid with either hero or item models and opens an info popup when a revealed cell
 * is clicked. The static showYourSelfHero and showYourSelfItem entry points find the form under
 * the main canvas, show it, copy the list into the shared adapter and hand it to the
 * GridPoolGroup. The pool's cell-binding lambda is registered once, on the first fill, and binds
 * each cell's CatalougeHeroItemScript. Hero and item modes on one instance share the adapter, the
 * callback field and the isInitPool flag, so whichever init runs first decides which binding that
 * instance keeps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatalougeFormHeroItemScript : MonoBehaviour
{
    [SerializeField]
    private GridPoolGroup
        m_VPool;

    /// <summary>
    /// Set by whichever of initPoolHero or initPoolItem runs first; after that neither registers a
    /// binding again, so the pool keeps the first one.
    /// </summary>
    private bool isInitPool = false;

    /// <summary>
    /// Holds the models given to the pool; it is cleared and refilled on every fill, so the grid
    /// shows only the latest list.
    /// </summary>
    private List<System.Object> adapter = new List<System.Object>();

    /// <summary>
    /// Only tested for null when a cell is clicked; the popup is opened directly and this callback
    /// is not invoked. Because it is read at click time, assigning it after the fill still takes
    /// effect.
    /// </summary>
    private OnPublicDataCallback onChooseItemCallback;

    private void fillDataHero(List<HeroModel> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }
        onShowHero();
    }

    private void onShowHero()
    {
        initPoolHero();
        m_VPool.setAdapter(adapter, false);
    }

    private void initPoolHero()
    {
        if (isInitPool == true)
        {
            return;
        }
        isInitPool = true;

        // Runs for each cell the pool binds; data that is not a HeroModel leaves the cell's
        // previous sprites in place.
        m_VPool.howToUseCellData((GameObject go, System.Object data) =>
        {
            CatalougeHeroItemScript item = go.GetComponent<CatalougeHeroItemScript>();
            if (data is HeroModel)
            {
                item.initDataHero((HeroModel)data);
            }
            else if (data is string[])
            {
            }

            // Reassigned on every bind, so a recycled cell's click always uses this handler, which
            // casts the clicked data to HeroModel and opens the hero info popup under the popup
            // canvas.
            item.onItemClickCallback = (System.Object _data) =>
            {
                if (onChooseItemCallback != null)
                {
                    HeroModel heroItem = (HeroModel)_data;

                    GameObject ob = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
                    HeroInfoPopupScript popupInfo = ob.GetComponent<HeroInfoPopupScript>();
                    popupInfo.fillData(heroItem, -1);
                }
            };

        });
    }

    private void fillDataItem(List<ItemModel> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }
        onShowItem();
    }

    private void onShowItem()
    {
        initPoolItem();
        m_VPool.setAdapter(adapter, false);
    }

    private void initPoolItem()
    {
        if (isInitPool == true)
        {
            return;
        }
        isInitPool = true;

        // Item counterpart of the hero binding: ItemModel data fills the cell, and a click opens
        // the item info popup instead.
        m_VPool.howToUseCellData((GameObject go, System.Object data) =>
        {
            CatalougeHeroItemScript item = go.GetComponent<CatalougeHeroItemScript>();
            if (data is ItemModel)
            {
                item.initDataItem((ItemModel)data);
            }
            else if (data is string[])
            {
            }

            item.onItemClickCallback = (System.Object _data) =>
            {
                if (onChooseItemCallback != null)
                {
                    ItemModel heroItem = (ItemModel)_data;

                    GameObject ob = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupItemInfor", Util.CanvasPopupPanel);
                    PopupItemInfor popupInfo = ob.GetComponent<PopupItemInfor>();
                    popupInfo.onUpdate(heroItem);
                }
            };

        });
    }

    private static Transform createHeroForm()
    {
        // Returns the Hero form found by this child path under the main canvas, or null when the
        // path does not exist.
        var formCanvas = Util.CanvasPanel.Find("PanelCenter/Form/Hero");
        if (formCanvas == null)
        {
            return null;
        }

        return formCanvas;
    }

    private static Transform createItemForm()
    {
        var formCanvas = Util.CanvasPanel.Find("PanelCenter/Form/Item");
        if (formCanvas == null)
        {
            return null;
        }

        return formCanvas;
    }

    /// <summary>
    /// The found form must carry a CatalougeFormHeroItemScript; the list is bound before the choose
    /// callback is stored, which is enough because the callback is only read on click.
    /// </summary>
    public static void showYourSelfHero(List<HeroModel> lst, OnPublicDataCallback onChooseHeroCallback)
    {
        var form = createHeroForm();
        Util.showGo(form.gameObject);

        var formScript = form.GetComponent<CatalougeFormHeroItemScript>();

        formScript.fillDataHero(lst);
        formScript.onChooseItemCallback = onChooseHeroCallback;
    }

    public static void showYourSelfItem(List<ItemModel> lstItem, OnPublicDataCallback onChooseItemCallback)
    {
        var form = createItemForm();
        Util.showGo(form.gameObject);

        var formScript = form.GetComponent<CatalougeFormHeroItemScript>();

        formScript.fillDataItem(lstItem);
        formScript.onChooseItemCallback = onChooseItemCallback;
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
