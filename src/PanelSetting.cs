/*
 * The battle settings bar. Start reads BattleModel to show the round counter, the auto or manual
 * button and the speed button. The click handlers change the shared BattleModel values and save
 * them with saveSetting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSetting : MonoBehaviour {

	private BattleScene controller;
	public Image btnSpeed,btnAuto,btnSkip;
	public Text turn;
	public GameObject panelTurn;

	private int currentSpeed = 1;

	// Use this for initialization
	void Start () {
		this.controller = GameObject.Find ("GameController").GetComponent<BattleScene>();
		// The skip button appears only in replays.
		if (!BattleModel.getInstance().isReplay ) {
			btnSkip.gameObject.SetActive(false);
		}
		turn.text = ""+BattleModel.getInstance().mode.round+"/"+BattleModel.getInstance().mode.maxRound;
		// mustAuto shows the auto sprite even when autoSkill is off, and btnAutoClick refuses to
		// toggle while it is set.
		if (BattleModel.getInstance().autoSkill || BattleModel.getInstance().mustAuto) {
			btnAuto.sprite = Util.createSprite("Images/battle/btn_auto");
		}else {
			btnAuto.sprite = Util.createSprite("Images/battle/btn_manual");
		}

		// Any stored speed other than 2 or 4 shows the speed1 sprite.
		currentSpeed = (int)BattleModel.getInstance().speedGame;
		if (currentSpeed == 2) {
			btnSpeed.sprite = Util.createSprite("Images/battle/speed2");
		} else if (currentSpeed == 4) {
			btnSpeed.sprite = Util.createSprite("Images/battle/speed4");
		} else {
			btnSpeed.sprite = Util.createSprite("Images/battle/speed1");
		}
		if (BattleModel.getInstance().modeType == 0) {
		}
	}

	public void btnSpeedClick() {
		// Cycles the speed 1, 2, 4, then back to 1.
		if (currentSpeed == 1) {
			currentSpeed = 2;
			btnSpeed.sprite = Util.createSprite("Images/battle/speed2");
		} else if (currentSpeed == 2) {
			currentSpeed = 4;
			btnSpeed.sprite = Util.createSprite("Images/battle/speed4");

		}else {
			btnSpeed.sprite = Util.createSprite("Images/battle/speed1");
			currentSpeed = 1;
		}
		BattleModel.getInstance().speedGame = currentSpeed;

		BattleModel.getInstance().saveSetting();
	}
	
	public void btnAutoClick() {
		if (BattleModel.getInstance ().mustAuto) {
			return;
		}
		BattleModel.getInstance().autoSkill = !BattleModel.getInstance().autoSkill;
		if (BattleModel.getInstance().autoSkill) {
			btnAuto.sprite = Util.createSprite("Images/battle/btn_auto");
		}else {
			btnAuto.sprite = Util.createSprite("Images/battle/btn_manual");
		}
		
		BattleModel.getInstance().saveSetting();
	}
	
	public void btnSkipClick() {
		// isReplay is cleared before backScene loads, so Start in a later battle hides the skip
		// button unless the flag is set again.
		BattleModel.getInstance().isReplay = false;
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(BattleModel.getInstance().backScene);
	}

	public void updateTurn() {
		turn.text = ""+BattleModel.getInstance().mode.round+"/"+BattleModel.getInstance().mode.maxRound;
	}

	public void updateTurn(string text) {
		turn.text = text;
	}
}
