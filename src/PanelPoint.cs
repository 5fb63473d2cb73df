using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a team's name, total and hero icons, which PopupBattleStats fills. It has no logic of its
/// own.
/// </summary>
public class PanelPoint : MonoBehaviour {
	public Text teamName;
	public Text totalPoint;
	public HeroIcon[] lstHero;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
