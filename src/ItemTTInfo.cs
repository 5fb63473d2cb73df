/*
 * One defense option row. It reads its time and silver from the shared user model at position id,
 * and reports the choice as id plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTTInfo : MonoBehaviour {

	public Text timeDef_txt;
	public Text silver_txt;
	public int id;
    public OnPublicDataCallback defendCB;

	public void initInfo()
	{
        timeDef_txt.text = UserModel.getInstance().miniThuThanh.timeDef[id] + " phút";
        silver_txt.text = UserModel.getInstance().miniThuThanh.silverDef[id] + "";
    }

    public void DefendClick()
    {
        // id is a 0-based array index while the callback gets a 1-based value, so row 0 sends 1.
        if(defendCB != null)
            defendCB(id + 1);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
