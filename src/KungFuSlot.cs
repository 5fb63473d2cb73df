using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KungFuSlot : MonoBehaviour
{

    public KungFuModel mKungFu;           
    public PopupKungfuUpgrade mPopupUpgrade;           

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Gives this slot's skill back to the popup and empties the slot. It does nothing if either
    /// reference is null, so a second call has no effect.
    /// </summary>
    public void subKungFu()
    {
        if (mKungFu != null && mPopupUpgrade != null)
        {
            mPopupUpgrade.subKungFu(mKungFu);
            mKungFu = null;          
        }
    }
}
