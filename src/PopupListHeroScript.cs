/*
 * Shows a pooled, name-sorted list of heroes or hero souls. On a click it reports the entry to a
 * caller-supplied callback and then closes. The static showYourSelf variants create the prefab,
 * set the id filter and callback, and start loading. If the user's hero list is not loaded yet,
 * getAllHero asks the server and runs again on the HERO_LIST event. Each fill method installs a
 * cell binder once, copies the list into the shared adapter and sets the empty label. Static
 * helpers build id filter lists from a UserModel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pbdson;
using System.Linq;

public class PopupListHeroScript : GameStateListener
{
    [SerializeField]
    private VerticalPoolGroup m_VPool;
    [SerializeField]
    private GameObject txtNoHero;
    /// <summary>
    /// Hero id used on the SOUL_CALL_HERO event. It stays -1 unless a caller sets it.
    /// </summary>
    public int heroCall =-1;
    private OnPublicDataCallback onCellClickCB = null;
    /// <summary>
    /// All three pool initializers share this flag. Whichever runs first installs the only cell
    /// binder for this instance, and later calls return at once.
    /// </summary>
    private bool isInitPool = false;
    /// <summary>
    /// Id filter: getAllHero skips the ids in this list, while getAllHeroSoul keeps only the ids in
    /// it.
    /// </summary>
    List<int> lstIgnoreHero = new List<int>();
    /// <summary>
    /// Reused by every fill: it is cleared and refilled before setAdapter.
    /// </summary>
    List<object> adapter = new List<object>();

    public void onClose()
    {
        var script = gameObject.GetComponent<TweenPopup>();
        script.onHide();
    }

    public void setIgnoreHero(List<int> lst)
    {
        // Cleared first, so a null or empty argument leaves no filter rather than keeping the
        // previous one.
        lstIgnoreHero.Clear();

        if (lst == null || lst.Count <= 0)
            return;

        lstIgnoreHero.AddRange(lst);
    }

    public void getAllHero()
    {
        // When the hero list is not loaded yet, only a request is sent. The HERO_LIST handler
        // calls this method again to build the list.
        if (!UserModel.User.getAllHero)
        {
            GGHttpRequest.Http.getHeroList();
        }
        else
        {
            List<HeroModel> lst = new List<HeroModel>();
            foreach (KeyValuePair<int, HeroModel> entry in UserModel.User.dataHero)
            {
                var hero = entry.Value as HeroModel;
                if (lstIgnoreHero.Contains(hero.id))
                    continue;

                lst.Add(hero);
            }
            // OrderBy is stable, so heroes with equal names keep their enumeration order.
            List<HeroModel> newList = lst.OrderBy(o => o.name).ToList();

            fillData(newList);
            // The guide for this popup starts only on the path where the list was actually built.
            GuideManager.getInstance().initGuideScene("PopupListHeroScript");
        }
    }
    public void getAllHeroSoul()
    {
        if (!UserModel.User.getAllSoul)
        {
            GGHttpRequest.Http.getSoulList();
        }
        else
        {
            List<HeroModel> lst = new List<HeroModel>();
            foreach (KeyValuePair<int, HeroModel> entry in UserModel.User.dataHeroSoul)
            {
                var hero = entry.Value as HeroModel;
                // Here the filter includes instead of excluding: a soul is listed only if its id
                // is in lstIgnoreHero, so an empty filter shows nothing.
                if (lstIgnoreHero.Contains(hero.id))
                    lst.Add(hero);
            }
            List<HeroModel> newList = lst.OrderBy(o => o.name).ToList();
            fillDataSoulNotCallHero(newList);
        }
    }

    void fillData(List<HeroModel> lst)
    {
        initPool();

        adapter.Clear();
        for (var i = 0; i < lst.Count; i++)
            adapter.Add(lst[i]);

        // The empty label follows the adapter, so a filter that removes every hero makes it
        // visible.
        if (adapter.Count == 0)
            txtNoHero.gameObject.SetActive(true);
        else
            txtNoHero.gameObject.SetActive(false);

        m_VPool.setAdapter(adapter);
    }


    void fillDataSoul(List<HeroModel> lst)
    {
        initPoolSoul();

        adapter.Clear();
        for (var i = 0; i < lst.Count; i++)
            adapter.Add(lst[i]);

        if (adapter.Count == 0)
            txtNoHero.gameObject.SetActive(true);
        else
            txtNoHero.gameObject.SetActive(false);

        m_VPool.setAdapter(adapter);
    }
    void fillDataSoulNotCallHero(List<HeroModel> lst)
    {
        initPoolSoulNotCallHero();

        adapter.Clear();
        for (var i = 0; i < lst.Count; i++)
            adapter.Add(lst[i]);

        if (adapter.Count == 0)
            txtNoHero.gameObject.SetActive(true);
        else
            txtNoHero.gameObject.SetActive(false);

        m_VPool.setAdapter(adapter);
    }
    /// <summary>
    /// This overload uses the plain hero binder from initPool and leaves the empty label as it was.
    /// </summary>
    public void fillData(List<string[]> lst)
    {
        initPool();

        adapter.Clear();
        for (var i = 0; i < lst.Count; i++)
            adapter.Add(lst[i]);

        m_VPool.setAdapter(adapter);
    }

    void initPoolSoul()
    {
        if (isInitPool)
            return;

        isInitPool = true;

        var index = 0;

        m_VPool.howToUseCellData((go, data) =>
        {
            var script = go.GetComponent<CardHeroItemScript>();
            if (data is HeroModel)
            {
                script.fillDataSoul((HeroModel)data, index);
                index++;
            }
            else if (data is string[])
            {

            }
            // A click passes the cell's bound data to the callback, if one is set, and then closes
            // the popup.
            script.onItemClickCallback = o =>
            {
                if (onCellClickCB != null)
                    onCellClickCB(data);

                onClose();
            };
        });
    }
    void initPoolSoulNotCallHero()
    {
        if (isInitPool)
            return;

        isInitPool = true;

        var index = 0;

        m_VPool.howToUseCellData((go, data) =>
        {
            var script = go.GetComponent<CardHeroItemScript>();
            if (data is HeroModel)
            {
                script.fillDataSoulNotCallHero((HeroModel)data, index);
                index++;
            }
            else if (data is string[])
            {

            }
            script.onItemClickCallback = o =>
            {
                if (onCellClickCB != null)
                    onCellClickCB(data);

                onClose();
            };
        });
    }
    void initPool()
    {
        if (isInitPool)
            return;

        isInitPool = true;

        // The binder captures this counter, which grows by one for each HeroModel cell bound.
        // Nothing resets it, so it keeps counting across rebinds and refills.
        var index = 0;

        m_VPool.howToUseCellData((go, data) =>
        {
            var script = go.GetComponent<CardHeroItemScript>();
            if (data is HeroModel)
            {
                script.fillData((HeroModel)data, index);
                index++;
            }
            else if (data is string[])
            {

            }
            // Same click rule as the soul binders: call the callback with the bound data, then
            // onClose.
            script.onItemClickCallback = o =>
            {
                if (onCellClickCB != null)
                    onCellClickCB(data);

                onClose();
            };
        });
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void closeClick()
    {
        Destroy(gameObject);
    }
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.RANK_SILVER_INFOR)
        {
            var res = GGHttpRequest.parse<CommonVector>(data);
            // Stores the three rank silver values from slots 0-2 on the user model.
            UserModel.getInstance().silverAddRank = (int)res.aLong[0];
            UserModel.getInstance().silverAdded = (int)res.aLong[1];
            UserModel.getInstance().totalSilverRank = (int)res.aLong[2];
        }
        else if (eventId == XConstant.HERO_LIST)
        {
            // Rebuilds the list now that the reply has arrived. If getAllHero still finds the list
            // unloaded, it sends another request.
            getAllHero();
        }
        else if (eventId == XConstant.SOUL_CALL_HERO)
        {
            var res = GGHttpRequest.parse<CommonVector>(data);
            var rate = (int)res.aLong[0];
            Debug.Log("Call Hero 2" + heroCall+"|"+rate);
            // Slot 0 becomes heroCall's soul value. The hero is then added locally, the call popup
            // is shown and the soul list is requested again. getAllHero is set to false, so the
            // next getAllHero call asks the server.
            UserModel.User.getHeroSoul(heroCall).soul = (int)res.aLong[0];
            UserModel.User.addHero((int)heroCall);
            PopUpCallHero.ShowYourself(heroCall,1);
            GGHttpRequest.Http.getSoulList();
            UserModel.User.getAllHero = false;
        }
    }
    /// <summary>
    /// Ids to leave out of a normal pick: heroes that are in battle, in Batquai, or have level_hero
    /// 0.
    /// </summary>
    public static List<int> getListIgnoreHero(UserModel user)
    {
        List<int> lst = new List<int>();

        foreach (KeyValuePair<int, HeroModel> entry in user.dataHero)
        {
            var hero = entry.Value as HeroModel;
            if (hero.isBattle || hero.isInBatquai()|| hero.level_hero ==0 )
                lst.Add(hero.id);
        }
        return lst;
    }
    /// <summary>
    /// Returns soul ids that share classId but differ from heroId. If this list is given to
    /// showYourSelfSoul, getAllHeroSoul's include rule lists exactly those souls.
    /// </summary>
    public static List<int> getListIgnoreHero(UserModel user,int classId,int heroId)
    {
        List<int> lst = new List<int>();

        foreach (KeyValuePair<int, HeroModel> entry in user.dataHeroSoul)
        {
            var hero = entry.Value as HeroModel;
            if (hero.classType ==classId &&  hero.id!=heroId )
            {
                lst.Add(hero.id);
            }
        }
        return lst;
    }
    /// <summary>
    /// Unlike getListIgnoreHero, heroes with level_hero 0 stay in. It returns HeroModel objects
    /// sorted by name instead of ids.
    /// </summary>
    public static List<HeroModel> getListHero(UserModel user)
    {
        List<HeroModel> lst = new List<HeroModel>();
        foreach (KeyValuePair<int, HeroModel> entry in user.dataHero)
        {
            var hero = entry.Value as HeroModel;
            if (hero.isBattle || hero.isInBatquai())
                continue;
            else
            {
                lst.Add(hero);
            }
        }
        List<HeroModel> newList = lst.OrderBy(o => o.name).ToList();
        return newList;
    }
    /// <summary>
    /// Adds one-star heroes to the getListIgnoreHero rule.
    /// </summary>
    public static List<int> getListIgnoreHeroTwoStar(UserModel user)
    {
        List<int> lst = new List<int>();
        foreach (KeyValuePair<int, HeroModel> entry in user.dataHero)
        {
            var hero = entry.Value as HeroModel;
            if (hero.isBattle || hero.isInBatquai() || hero.level_hero == 0 || hero.star ==1)
                lst.Add(hero.id);
        }
        return lst;
    }
    /// <summary>
    /// Uses the same condition as getListIgnoreHeroTwoStar.
    /// </summary>
    public static List<int> getListIgnoreHeroTwoStar2(UserModel user)
    {
        List<int> lst = new List<int>();
        foreach (KeyValuePair<int, HeroModel> entry in user.dataHero)
        {
            var hero = entry.Value as HeroModel;
            if (hero.isBattle || hero.isInBatquai() || hero.level_hero == 0 || hero.star == 1)
                lst.Add(hero.id);
        }
        return lst;
    }
    
    /// <summary>
    /// Leaves out every hero whose starOver is 0, whatever its battle or Batquai state.
    /// </summary>
    public static List<int> getListIgnoreHeroMahoa(UserModel user)
    {
        List<int> lst = new List<int>();
        foreach (KeyValuePair<int, HeroModel> entry in user.dataHero)
        {
            var hero = entry.Value as HeroModel;
            if (hero.starOver == 0)
                lst.Add(hero.id);
        }
        return lst;
    }
    /// <summary>
    /// Call it to show popup listHero
    /// </summary>
    /// <param name="onCellClickCallback">when item clicked it call this</param>
    public static void showYourSelf(List<int> lstIgnoreHero = null, OnPublicDataCallback onCellClickCallback = null)
    {
        Debug.Log("1 lan");
        var a = Util.createPrefabWithParent("Prefabs/CardHeroScene/PopupListHero", Util.CanvasPopupPanel);
        PopupListHeroScript PopupListHeroScript = a.GetComponent<PopupListHeroScript>();
        // The filter is set before getAllHero because getAllHero may build the list at once from
        // loaded data. The callback is read only on a click, so assigning it afterwards still
        // works.
        PopupListHeroScript.setIgnoreHero(lstIgnoreHero);
        PopupListHeroScript.getAllHero();
        PopupListHeroScript.onCellClickCB = onCellClickCallback;
    }
    public static void showYourSelf(List<HeroModel> lst, OnPublicDataCallback onCellClickCallback = null)
    {
        Debug.Log("2 lan");
        var a = Util.createPrefabWithParent("Prefabs/CardHeroScene/PopupListHero", Util.CanvasPopupPanel);
        PopupListHeroScript PopupListHeroScript = a.GetComponent<PopupListHeroScript>();
        // Shows the given list as it is, with no filter, no sorting and no server request.
        PopupListHeroScript.fillData(lst);
        PopupListHeroScript.onCellClickCB = onCellClickCallback;
    }
    public static void showYourSelfSoul(List<int> lstIgnoreHero, OnPublicDataCallback onCellClickCallback = null)
    {
        var a = Util.createPrefabWithParent("Prefabs/CardHeroScene/PopupListHero", Util.CanvasPopupPanel);
        PopupListHeroScript PopupListHeroScript = a.GetComponent<PopupListHeroScript>();
        // The list here acts as getAllHeroSoul's include list. If souls are not loaded yet,
        // getSoulList is only requested.
        PopupListHeroScript.setIgnoreHero(lstIgnoreHero);
        PopupListHeroScript.getAllHeroSoul();
        PopupListHeroScript.onCellClickCB = onCellClickCallback;
    }
}
