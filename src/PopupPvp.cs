/*
 * Battle result popup. initDataPvp copies silver, sao and cup from PvpResultModel into labels.
 * close resets the battle model and destroys the popup. replay parses the stored battle info again
 * and loads BattleScene.
 */
using UnityEngine;
using pbdson;
using UnityEngine.UI;
using TawGameFramework;

public class PopupPvp : GameStateListener
{
    public Text silver;
    public Text sao;
    public Text cup;
    public Text exp;
    public PvpInfor inforEnemy;
    public PvpInfor inforMe;
    public UserItem[] mUser;
    public Image title;
    public int currentType;
    int TYPE_PVP = 0;
    int TYPE_LOIDAI = 1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }



    public void initDataPvp()
    {
        silver.text = PvpResultModel.getInstance().silver + "";
        sao.text = PvpResultModel.getInstance().sao + "";
        cup.text = PvpResultModel.getInstance().cup + "";

    }

    public void close()
    {

        BattleModel.resetData(true);
        // Only the TYPE_PVP value (0) clears PvpResultModel.isShow; TYPE_LOIDAI (1) leaves it
        // unchanged.
        if (currentType == TYPE_PVP)
        {
            PvpResultModel.getInstance().isShow = false;
        }
        Destroy(this.gameObject);
    }

    public void replay()
    {
        BattleModel.getInstance().parseDataReplay(BattleModel.getInstance().battleInfo);
        LoadScene("BattleScene");

    }
}
