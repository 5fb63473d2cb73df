/*
 * The skill panel for one hero of the player's team. showSkill sets the head icon and shows the
 * panel, and press-and-hold on a skill button opens a help panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSkill : MonoBehaviour {
	public Image iconHero;
	public GameObject panelHelp;
	public Text txtSkillName;
	public Text txtSkillDesc;
	private BattleScene mBattle;
	private int posSkill;
	private bool isSelect = false;
	private float tmpTime = 0;
	private float timeSelect = 0.5f;
	// Use this for initialization
	void Start () {
		mBattle = GameObject.Find("GameController").GetComponent<BattleScene>();
	}

	public void showSkill(int pos)
	{
		BattleScene mBattle = GameObject.Find ("GameController").GetComponent<BattleScene> ();
		posSkill = pos;
		// pos indexes the array from getTeam(true) directly.
		int idHero = BattleModel.getInstance().mode.getTeam(true)[pos].id;
		iconHero.sprite = Util.getSpriteHeroHead (idHero);
		gameObject.SetActive(true);
	}

	void Update () {
	}


	public void btnSkillHelp(int index)
	{
		// tmpTime grows only when this is called repeatedly while the button is held; after more
		// than 0.5 seconds the help panel shows.
		if (isSelect) {
			tmpTime += Time.deltaTime;
			if (tmpTime > timeSelect) {
				panelHelp.SetActive(true);
				txtSkillName.text = "Skill " + index;
				txtSkillDesc.text = "Skill Desc" + index;
			}
		}
	}
	public void btnDown()
	{
		isSelect = true;
	}
	
	public void btnUp()
	{
		tmpTime = 0;
		isSelect = false;
		// The help panel hides 0.2 seconds after release, invoked by method name.
		Invoke ("hideHelp", 0.2f);
	}

	public void hideHelp()
	{
		panelHelp.SetActive(false);
	}
	public void btnSkill(int index)
	{
		if (!panelHelp.activeSelf)
		{
		}
	}
}
