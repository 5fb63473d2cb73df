/*
 * Shows the skin-summon result popup. ShowYourself instantiates the HeroSkin prefab under the
 * popup canvas and calls initData, which loads the skin and its hero from UserModel. close then
 * opens a confirmation that names the skin and its remaining time, and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpCallSkin : MonoBehaviour
{
    public Image iconHero;
    public Image iconHero1;
    public Image heroType;
    public Text labelName;
	/// <summary>
	/// Set by initData; close reads its name and expired, so initData must run first.
	/// </summary>
	SkinModel skin;

    public void close()
    {
		TimeStruct Expireddate = skin.expired;
		string tmpStr1 = string.Empty;
		// A Time over 86400 is formatted as "dd/hh", anything else as "hh/mm/ss"; the result is
		// colored red in the message.
		if (Expireddate.Time > 86400)
		{
			tmpStr1 += Timer.calculatingTimeDisplay(Expireddate.Time, "dd/hh");
		}
		else
		{
			tmpStr1 += Timer.calculatingTimeDisplay(Expireddate.Time, "hh/mm/ss");
		}
		PopupConfirm.showYourSelf("Bạn sở hữu skin tướng " + skin.name + " trong "+UIText.StringColor(tmpStr1,"red")+". Hãy vào màn hình tướng để sử dụng!", "Đóng",string.Empty);
        Destroy(this.gameObject);
    }

    public void initData(int idSkin, int type)
    {
        iconHero.sprite = Util.getSpriteHeroSkin(idSkin);
        iconHero1.sprite = Util.getSpriteHeroSkin(idSkin);
		skin = UserModel.getInstance().getSkinHero(idSkin);
		// If the skin or its hero is not found, the class icon and label keep their prefab values.
		if (skin != null) {
			HeroModel hero = UserModel.getInstance().getHero(skin.idHero);
			if (hero != null) {
				heroType.sprite = Util.getClassType(hero.classType);
				labelName.text = "<color='yellow'>" + skin.name + "</color>";
				if (type == 2) {
					labelName.text += "\n<size='20'><i>(Đã có skin này, skin sẽ được tăng thêm thời gian gia hạn.)</i></size>";
				}
			}
		}
    }

    public static void ShowYourself(int idSkin, int type)
    {
        var obj = Util.createPrefab("Prefabs/Effects/HeroSkin");
        var popupShowUpdate = Instantiate(obj) as GameObject;
        popupShowUpdate.transform.SetParent(Util.CanvasPopupPanel);
        var purchaseNotify = popupShowUpdate.GetComponent<PopUpCallSkin>();
        purchaseNotify.initData(idSkin, type);

        AudioClip audioClip = Resources.Load("Sounds/effect/chikung") as AudioClip;
        GGSoundManager.Sound.playSFX(audioClip, false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
