/*
 * Shows the hero-summon result popup. ShowYourself instantiates the HeroCall prefab under the
 * popup canvas, fills it with initData from the hero database and plays a sound effect; close
 * starts the "ReceiveHero" guide and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpCallHero : MonoBehaviour
{
    public Image iconHero;
    public Image iconHero1;
    public Image heroType;
    public Text labelName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void close()
    {
        GuideManager.getInstance().initGuideScene("ReceiveHero");
        Destroy(this.gameObject);
    }

    public void initData(HeroModel mHero, int type)
    {
        iconHero.sprite = Util.getSpriteHeroCard(mHero.resKey);
        iconHero1.sprite = Util.getSpriteHeroCard(mHero.resKey);
        heroType.sprite = Util.getClassType(mHero.classType);
        labelName.text = "<color='yellow'>" + mHero.name + "</color>";
        // Type 2 comes from the summon response when the hero is already owned; the label then
        // gets a second, smaller line.
        if (type == 2) {
            labelName.text += "\n<size='20'><i>(Đã có tướng này, tướng sẽ chuyển thành 10 tàn hồn)</i></size>";
        }
    }

    public static void ShowYourself(int heroId, int type)
    {
        var obj = Util.createPrefab("Prefabs/Effects/HeroCall");
        var popupShowUpdate = Instantiate(obj) as GameObject;
        popupShowUpdate.transform.SetParent(Util.CanvasPopupPanel);
        var purchaseNotify = popupShowUpdate.GetComponent<PopUpCallHero>();
        purchaseNotify.initData(GGDataBase.getInstanse().getHero(heroId), type);

        AudioClip audioClip = Resources.Load("Sounds/effect/chikung") as AudioClip;
        GGSoundManager.Sound.playSFX(audioClip, false);
    }
}
