using System.Collections;
using UnityEngine;
using battle.common;
using battle.common.entity;

/// <summary>
/// The battle scene (object "GameController"): both teams of BattleModel's battle as CardHero
/// cards, the attacker's under team1, played out a round at a time (a second a round, shorter at
/// the speeds 2 and 4), the HUD's round counter kept up; at the end the statistics popup, and
/// once it is closed, the scene the battle came from (BattleModel.backScene).
/// </summary>
public class BattleScene : MonoBehaviour
{
	public Transform team1;

	public Transform team2;

	public PanelSetting panelSetting;

	public PanelSkill panelSkill;

	CardHero[] cards1 = new CardHero[DefaultMode.TEAM_SIZE];

	CardHero[] cards2 = new CardHero[DefaultMode.TEAM_SIZE];

	GameObject popupStats;

	bool ended;

	void Start()
	{
		panelSkill.gameObject.SetActive(false);
		DefaultMode mode = BattleModel.getInstance().mode;
		if (mode == null)
		{
			// No battle was set: nothing to play.
			leave();
			return;
		}
		createCards(mode.getTeam(true), team1, cards1);
		createCards(mode.getTeam(false), team2, cards2);
		StartCoroutine(play());
	}

	void createCards(HeroBattleEntity[] team, Transform parent, CardHero[] cards)
	{
		for (int i = 0; i < team.Length; i++)
		{
			if (team[i] != null)
			{
				GameObject go = Util.createPrefabWithParent("Prefabs/Battle/CardHero", parent);
				go.name = "card_" + i;
				cards[i] = go.GetComponent<CardHero>();
				cards[i].initHero(team[i]);
				cards[i].changeAvatar(false);
			}
		}
	}

	IEnumerator play()
	{
		BattleModel model = BattleModel.getInstance();
		while (true)
		{
			yield return new WaitForSeconds(1f / Mathf.Max(1f, model.speedGame));
			if (!model.mode.nextRound())
			{
				break;
			}
			updateCards(cards1, model.mode.getTeam(true), model.lstTeamDead1, false);
			updateCards(cards2, model.mode.getTeam(false), model.lstTeamDead2, true);
			panelSetting.updateTurn();
		}
		ended = true;
		popupStats = Util.createPrefabWithParent("Prefabs/Battle/PopupBattleStats", Util.CanvasPopupPanel);
		popupStats.GetComponent<PopupBattleStats>().initData(model.mode.getResult(model.battleInfo.result));
	}

	void updateCards(CardHero[] cards, HeroBattleEntity[] team, int[] dead, bool isEnemy)
	{
		for (int i = 0; i < cards.Length; i++)
		{
			if (cards[i] == null || cards[i].isDead())
			{
				continue;
			}
			cards[i].setStamina(team[i].getPoint(battle.dependence.BattleConfig.ANGER));
			cards[i].setHealth(team[i].getPoint(battle.dependence.BattleConfig.HP), isEnemy);
			if (cards[i].isDead())
			{
				dead[i] = 1;
			}
		}
	}

	void Update()
	{
		// The statistics popup closed: back to where the battle came from.
		if (ended && popupStats == null)
		{
			ended = false;
			leave();
		}
	}

	/// <summary>
	/// A tap on a hero of the player's team: its skill panel, while it stands.
	/// </summary>
	public void heroClick(int pos)
	{
		if (pos >= 0 && pos < cards1.Length && cards1[pos] != null && !cards1[pos].isDead())
		{
			panelSkill.showSkill(pos);
		}
	}

	void leave()
	{
		string scene = BattleModel.getInstance().backScene;
		Application.LoadLevel(scene.Length > 0 ? scene : "HomeScene");
	}
}
