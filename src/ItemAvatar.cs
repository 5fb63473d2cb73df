/*
 * One avatar cell: InitItem sets the head sprite, marks the cell as used when its idAvatar matches
 * the player's, and keeps the callback that ItemClick calls with the model.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemAvatar : MonoBehaviour
{
    public Image iconAvatar;
    public GameObject stt_used;
    OnPublicDataCallback onClickCallback;
    AvatarModel model;
    public void InitItem(AvatarModel data,OnPublicDataCallback callback = null)
    {
        this.onClickCallback = callback;
        this.model = data;
        Util.hideGo(stt_used);

        iconAvatar.sprite = Util.getSpriteHeroHead(data.idAvatar);
        if (data.idAvatar == UserModel.getInstance().baseInfo.idAvatar)
        {
            Util.showGo(stt_used);
        }
    }

    /// <summary>
    /// Does nothing when no callback was given.
    /// </summary>
    public void ItemClick()
    {
        if (onClickCallback != null)
        {
            onClickCallback(model);
        }
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
