using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the refining tiers of a gold item: the tier and what it adds, in green once the
/// item has reached it.
/// </summary>
public class InfoLuyenScript : MonoBehaviour
{
	public Text des;
	public Text chiso;

	public void InitData(InfoLuyenModel info)
	{
		string stat = info.type == 0 ? "Tấn công" : info.type == 1 ? "Phòng thủ" : "Máu";
		string value = stat + ": +" + info.chiSo;
		if (info.kichhoat)
		{
			des.text = UIText.StringColor("*Bậc: " + info.bac, "#FFFFFFFF");
			chiso.text = UIText.StringColor(value, "green");
		}
		else
		{
			des.text = "*Bậc: " + info.bac;
			chiso.text = value;
		}
	}
}
