/*
 * Shows a pooled list of hero soul entries in a form found at a fixed path under the main canvas,
 * and handles the server reply for summoning a hero from souls. A static showYourSelfSoul call
 * finds the form, makes it visible, fills the adapter and stores the choose callback. fillData
 * registers the pool's cell binder once and hands the adapter to the pool when TweenPopup invokes
 * its show delegate. The SOUL_CALL_HERO event updates the user's soul count and hero list for
 * heroId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardSoulFormScript : GameStateListener
{
    [SerializeField]
    private VerticalPoolGroup m_VPool;
    /// <summary>
    /// Holds either HeroModel or string[] entries; both fillData overloads clear it first, so each
    /// show replaces the previous list.
    /// </summary>
    private List<object> adapter = new List<object>();
    private OnPublicDataCallback onChooseCardSoulCallback;
    private bool isInitPool;

    public int heroId = -1;
    

    /// <summary>
    /// Number passed to each HeroModel cell. It is never reset, so it keeps counting across every
    /// HeroModel cell bound during this component's life.
    /// </summary>
    private int index;

    private void fillData(List<HeroModel> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }

        onShow();
    }

    public void fillData(List<string[]> lst)
    {
        adapter.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            adapter.Add(lst[i]);
        }

        onShow();
    }

    private void onShow()
    {
        initPool();

        // The pool receives the adapter only when TweenPopup calls this delegate, not at the time
        // onShow runs.
        gameObject.GetComponent<TweenPopup>().onShow(delegate (object data)
        {
            m_VPool.setAdapter(adapter, false);
        }, null);
    }

    private void initPool()
    {
        // The cell binder is registered only once, even though onShow runs on every fillData.
        if (isInitPool)
        {
            return;
        }
        isInitPool = true;
        m_VPool.howToUseCellData(delegate (GameObject go, object data)
        {
            CardHeroItemScript component = go.GetComponent<CardHeroItemScript>();
            // string[] entries skip filling and numbering but still get the click handler below.
            if (data is HeroModel)
            {
                component.fillDataSoul((HeroModel)data, index);
                this.index++;
            }
            component.onItemClickCallback = delegate (object _data)
            {
                // The popup opens only when a choose callback has been stored; the clicked cell's
                // data is shown in a new HeroInfoPopup under the popup canvas.
                if (this.onChooseCardSoulCallback != null)
                {
                    HeroModel heroModel = (HeroModel)_data;
                    GameObject gameObject = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
                    HeroInfoPopupScript component2 = gameObject.GetComponent<HeroInfoPopupScript>();
                    component2.fillData(heroModel, -1);
                }
            };
        });
    }

    private static Transform createPopup()
    {
        Transform transform = Util.CanvasPanel.transform.Find("Panel/PanelCenter/Form/CardHero");
        return transform;
    }

    private static Transform createSoul()
    {
        Transform transform = Util.CanvasPanel.transform.Find("Panel/PanelCenter/Form/PieceSoul");
        return transform;
    }

    public static void showYourSelfSoul(List<HeroModel> lst, OnPublicDataCallback onChooseCardSoulCallback)
    {
        Transform transform = createSoul();
        Util.showGo(transform.gameObject);
        CardSoulFormScript component = transform.GetComponent<CardSoulFormScript>();
        component.fillData(lst);
        // The callback is stored after fillData. This works because the callback is read only when
        // a cell is clicked.
        component.onChooseCardSoulCallback = onChooseCardSoulCallback;
    }

    public static void showYourSelfSoul(List<string[]> lst, OnPublicDataCallback onChooseCardSoulCallback)
    {
        Transform transform = createSoul();
        Util.showGo(transform.gameObject);
        CardSoulFormScript component = transform.GetComponent<CardSoulFormScript>();
        component.fillData(lst);
        component.onChooseCardSoulCallback = onChooseCardSoulCallback;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // heroId starts at -1 and is read here, so it must name the summoned hero before this
        // event arrives. The first aLong entry is taken as that hero's new soul count, so the
        // vector needs at least one entry.
        if (eventId == XConstant.SOUL_CALL_HERO)
        {
            pbdson.CommonVector commonVector = GGHttpRequest.parse<pbdson.CommonVector>(data);
            int soulCount = (int)commonVector.aLong[0];
            Debug.Log("Call Hero 2" + heroId + "|" + soulCount);
            UserModel.User.getHeroSoul(heroId).soul = soulCount;
            UserModel.User.addHero(heroId);
            PopUpCallHero.ShowYourself(heroId, 1);
            GGHttpRequest.Http.getSoulList();
            UserModel.User.getAllHero = false;
        }
    }
}
