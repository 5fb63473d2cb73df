/*
 * Lists CallHeroModel entries in a pooled vertical list and keeps the clicked entry in heroNow.
 * showYourSelf creates the prefab and hands the list and callback to InitPopup.
 */
using System.Collections.Generic;
using pbdson;

public class PopupListHeroCallScript : GameStateListener
{
    public VerticalPoolGroup listHero=null;
    private OnPublicDataCallback onItemClick = null;
    public CallHeroModel heroNow=null;
    private List<object> adapter = new List<object>();
    public void InitPopup(List<CallHeroModel> lstHero = null, OnPublicDataCallback callback = null)
    {
        // A null list returns before anything changes, so the pool keeps its earlier adapter and
        // binder.
        if (lstHero == null)
        {
            return;
        }
        adapter.Clear();
        for (var i=0;i< lstHero.Count; i++)
        {
            adapter.Add(lstHero[i]);
        }
        onItemClick = callback;
        // Each bound cell fills a CardHeroItem. A click on that cell stores its entry in heroNow.
        listHero.howToUseCellData((go, data) =>
        {
            var script = go.GetComponent<CardHeroItem>();
            script.fillData((CallHeroModel)data);

            script.onItemClickCallback = data2 =>
            {
                var _hero = (CallHeroModel)data2;
                heroNow = _hero;
            };

        });
        listHero.setAdapter(adapter, true);
    }
    public void closeClick()
    {
        GetComponent<TweenPopup>().onHide();
    }
    /// <summary>
    /// Closes the popup the same way as closeClick, through its TweenPopup.
    /// </summary>
    public void nhanHero()
    {
        GetComponent<TweenPopup>().onHide();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public static void  showYourSelf(List<CallHeroModel> lstHeroItem = null, OnPublicDataCallback Callback = null)
    {
        var a = Util.createPrefabWithParent("Prefabs/CardHeroScene/PopupListHeroCall", Util.CanvasPopupPanel);
        var script = a.GetComponent<PopupListHeroCallScript>();
        script.InitPopup(lstHeroItem, Callback);
    }
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.LOG_REPLAY)
        {
        }

    }
}
