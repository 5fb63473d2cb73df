/*
 * One medal cell. InitItem first hides the status parts. For status 1 it shows the countdown: -1
 * and 0 get fixed labels, and other values a formatted time. For status 0 it shows the
 * description. The used mark appears when the medal matches the player's idMedal.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemMedal : MonoBehaviour
{
    public Image iconMedal;
    public Text stt_desc;
    public Text stt_countdown;
    public GameObject stt_used;
    OnPublicDataCallback onClickCallback;
    MedalModel model;

    public void InitItem(MedalModel data,OnPublicDataCallback callback = null)
    {
        this.onClickCallback = callback;
        this.model = data;
        Util.hideGo(stt_used);
        Util.hideGo(stt_desc.gameObject);
        Util.hideGo(stt_countdown.transform.parent.gameObject);

        iconMedal.sprite = Util.createSpriteMedal(data.idMedal);
        if(data.status == 1){
            Util.showGo(stt_countdown.transform.parent.gameObject);
            
            if(data.countdown == -1){
                this.stt_countdown.text = "Vĩnh viễn";
            }else if(data.countdown == 0){
                this.stt_countdown.text = "Hết hạn";
            }else{
                this.stt_countdown.text = Timer.calculatingTimeDisplay(data.countdown, "hh/mm/ss");
            }
            
        }else if(data.status == 0){
            this.stt_desc.text = data.descMedal;
            Util.showGo(stt_desc.gameObject);
        }

        if (data.idMedal == UserModel.getInstance().baseInfo.idMedal)
        {
            Util.showGo(stt_used);
        }
    }

    /// <summary>
    /// Calls the callback with the model only if one was given.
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
