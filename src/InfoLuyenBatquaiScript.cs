/*
 * Fills one Batquai info row with its bac and three stat bonuses from an InfoLuyenBatquaiModel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoLuyenBatquaiScript : MonoBehaviour {
    public Text des;
    public Text chiso1;
    public Text chiso2;
    public Text chiso3;

    InfoLuyenBatquaiModel infoModel;
    public void InitData(InfoLuyenBatquaiModel info) {
        infoModel = info;
        // When kichhoat is set, the tier text is wrapped in white and the three bonuses in green.
        // Otherwise all four texts stay uncolored.
        if (info.kichhoat)
        {
            des.text = UIText.StringColor("*Bậc: " + info.bac, "#FFFFFFFF");
            chiso1.text = UIText.StringColor("+" + info.chiSo1, "green");
            chiso2.text = UIText.StringColor("+" + info.chiSo2, "green");
            chiso3.text = UIText.StringColor("+" + info.chiSo3, "green");
        }
        else {
            des.text = "*Bậc: " + info.bac;
            chiso1.text = "+" + info.chiSo1;
            chiso2.text = "+" + info.chiSo2;
            chiso3.text = "+" + info.chiSo3;
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
