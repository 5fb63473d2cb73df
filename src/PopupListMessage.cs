/*
 * Lists messages in a scrollable popup, one cell per string. The two static entry points differ
 * only in the prefab they load. Each skips a null or empty list, parents the popup under the
 * shared popup panel and fills it, and Start then plays the popup's show tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupListMessage : MonoBehaviour
{
    // Begin Field SerializeField
    [SerializeField]
    private GameObject m_GoScrollContent;
    // End Field SerializeField
    // Begin Method Public
    public void buttonCloseClick()
    {
        // Closes at once, without a hide tween.
        GameObject.Destroy(gameObject);
    }
    // End Method Public

    private void fillData(List<string> lstMessage)
    {
        // The cell prefab is loaded once and instantiated per message under the scroll content, so
        // the cells appear in list order.
        UnityEngine.Object goCell = Util.createPrefab("Prefabs/Common/CellLoginMessage");
        foreach (var message in lstMessage)
        {
            GameObject goTemp = GameObject.Instantiate(goCell, m_GoScrollContent.transform) as GameObject;
            CellLoginMessage cellScript = goTemp.GetComponent<CellLoginMessage>();
            cellScript.SetMessage(message);
        }
    }
    public static void showYourSelf(List<string> lstMessage)
    {
        if (lstMessage == null || lstMessage.Count == 0)
        {
            return;
        }

        GameObject goPopup = (GameObject)GameObject.Instantiate(Util.createPrefab("Prefabs/Common/PopupListMessage"));
        goPopup.transform.SetParent(Util.CanvasPopupPanel);

        var popupScript = goPopup.GetComponent<PopupListMessage>();
        popupScript.fillData(lstMessage);
    }

    /// <summary>
    /// Same flow as showYourSelf, with the smaller prefab.
    /// </summary>
    public static void showYourSelfMini(List<string> lstMessage)
    {
        if (lstMessage == null || lstMessage.Count == 0)
        {
            return;
        }

        GameObject goPopup = (GameObject)GameObject.Instantiate(Util.createPrefab("Prefabs/Common/PopupListMessageMini"));
        goPopup.transform.SetParent(Util.CanvasPopupPanel);

        var popupScript = goPopup.GetComponent<PopupListMessage>();
        popupScript.fillData(lstMessage);
    }

    void Start()
    {
        gameObject.GetComponent<TweenPopup>().onShow();
    }
    
    void Update()
    {}
}
