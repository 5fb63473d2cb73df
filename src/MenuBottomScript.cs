/*
 * Bottom menu buttons. Each scene button loads its scene through Game.Instance.netControl only
 * when isSameScene returns false for it, so tapping the current scene's button does nothing.
 */
using UnityEngine;

public class MenuBottomScript : MonoBehaviour
{
    public void onWorldMapClick()
    {
        if (!Game.Instance.netControl.isSameScene("WorldMapScene"))
        {
            Game.Instance.netControl.loadScene("WorldMapScene");
        }
    }
    public void onSortHeroCardScene()
    {
        if (!Game.Instance.netControl.isSameScene("SortHeroCard"))
        {
            Game.Instance.netControl.loadScene("SortHeroCard");
        }
    }


    public void onHomeSceneClick()
    {
        if (!Game.Instance.netControl.isSameScene("HomeScene"))
        {
            Game.Instance.netControl.loadScene("HomeScene");
        }
    }
    public void NapClick()
    {
        PopupBenifetStoreIAP.ShowYourself(2);
    }
    /// <summary>
    /// PvP opens only at or above XConstant.UNLOCK_PVP_LV; below that, a toast shows the required
    /// level.
    /// </summary>
    public void pvpBtnClicked()
    {
        if (UserModel.User.baseInfo.level >= XConstant.UNLOCK_PVP_LV)
        {
            bool isSameScene = Game.Instance.netControl.isSameScene("PvpScene");
            if (!isSameScene)
            {
                Game.Instance.netControl.loadScene("PvpScene");
            }
        }
        else
        {
            Toast.show("Bạn cần đạt cấp độ " + XConstant.UNLOCK_PVP_LV, 1.5f);
        }
    }
    public void onStage()
    {
    }
}
