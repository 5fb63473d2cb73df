/*
 * Shows the result of forging a Cophu: showYourSelf instantiates the Cophu_open prefab and
 * fillData sets the icon, name, level text and two percentage values, then plays the non-looping
 * "amination" track. Start runs after that call and subscribes AnimationEndListener, which reveals
 * obj_icon when the intro completes and switches to the looping "Loop" track.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using AnimationState = Spine.AnimationState;

public class Popup_Ghep_Cophu : MonoBehaviour
{
    public GameObject obj_icon;
    public SkeletonGraphic ani;
    public Image m_boder;
    public Image m_icon;
    public Text m_name;
    public Text m_desc;
    public Text m_point1;
    public Text m_point2;
    public Image m_iconPoint1;
    public Image m_iconPoint2;

    public void onClose()
    {
        Destroy(gameObject);
    }
    // Use this for initialization
    void Start () {
        ani.AnimationState.Complete += AnimationEndListener;
    }

    public void AnimationEndListener(TrackEntry track)
    {
        // The check matches the intro track's name, so completions of the looping "Loop" track do
        // not restart it.
        if (track.ToString().StartsWith("amination"))
        {
            Util.showGo(obj_icon.gameObject);
            ani.AnimationState.SetAnimation(0, "Loop", true);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void fillData(int idCophu, int point1, int point2)
    {
        int cophuId = Util.getCophuId(idCophu);
        int cophuLevel = Util.getLvlCophu(idCophu);
        m_icon.sprite = Util.createSpriteCophu2(cophuId);
        // The border sprite is chosen as level + 1 but then hidden.
        m_boder.sprite = Util.getItemBorder(Util.getLvlCophu(idCophu) + 1);
        Util.hideGo(m_boder.gameObject);
        m_name.text = Util.getNameCophu(cophuId);
        m_desc.text = "Cấp độ: " + Util.strLvlCophu(Util.getLvlCophu(idCophu));
        m_point1.text = point1 + "%";
        m_point2.text = point2 + "%";
        // getTypeCophu gives two types whose values are 1 higher than the icon index: types [3, 5]
        // give icons 2 and 4.
        m_iconPoint1.sprite = Util.getSpriteIconByType(Util.getTypeCophu(cophuId)[0]-1);
        m_iconPoint2.sprite = Util.getSpriteIconByType(Util.getTypeCophu(cophuId)[1]-1);
        ani.AnimationState.SetAnimation(0, "amination", false);
    }

    public static void showYourSelf(int idCophu, int point1, int point2)
    {
        var obj = Util.createPrefab("Prefabs/ItemUseScene/Cophu_open");
        var plusIcon = Instantiate(obj) as GameObject;
        plusIcon.transform.SetParent(Util.CanvasPopupPanel);
        plusIcon.GetComponent<Popup_Ghep_Cophu>().fillData(idCophu, point1, point2);
    }
}
