/*
 * Shows one hero entry: InitData draws the hero's avatar, prints the model's soul value, and
 * passes avatar clicks to onclickCB with the model when a callback is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemHeroUI : MonoBehaviour
{
    public HeroUIScript avatar;
    public Text numbLb;
    public void InitData(HeroModel model)
    {
        avatar.setItemAllTexture(6,model.id,-1,-1,false);
        avatar.onClickCallback(delegate(object data) {
            if (onclickCB != null)
            {
                onclickCB(model);
            }
        });
        numbLb.text = model.soul.ToString();
    }

    public bool isStopClick = false;
    public OnPublicDataCallback onclickCB;
    void Start()
    {

    }

    void Update()
    {

    }
}
