/*
 * Fills the battle result popup from a PbBattleResult. In episode battles a win may advance the
 * user's mission and queue a new-map event. Both teams' statistic triples then become HeroStatInfo
 * lists sorted by attack and drawn into the two PanelPoint rows, with bars scaled against the
 * highest attack and defense across both teams. It also stores the win flag in BattleModel, sets
 * the miniLoiDai result flag and pauses the music.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupBattleStats : MonoBehaviour {

	public Image imgBattleStatus;
	public Text labelSilver;
	public Text labelExp;
	public GameObject nothingItem;
	public HorizontalPoolGroup groupItem;
	public PanelPoint team1;
	public PanelPoint team2;

	private List<object> lstData = new List<object>();

	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClickBack() {
		Destroy (gameObject);
	}

	internal void initData(pbdson.PbBattleResult result) {
		Debug.Log ("Battle Type = " + BattleModel.getInstance ().battleType);
		if (BattleModel.getInstance ().battleType == BattleModel.BATTLE_EPISODE) {
			int isWin = result.teamWin == 1 ? 1 : 0;
			int missionId = BattleResultModel.getInstance().stageId;
			// Progress moves only when the user wins a mission at or beyond the current one:
			// winning mission 4 while current is 4 sets mission 5, and a higher map id afterwards
			// queues NEW_MAP.
			if (isWin > 0 && missionId + 1 > UserModel.User.mapNow.idMission) {
				int beforeMapId = UserModel.User.mapNow.idMap;
				UserModel.User.setCurrentMapMission(missionId + 1);
				if (beforeMapId
				   < UserModel.User.mapNow.idMap) {
					UserModel.getInstance().eventEffect.lstEvent.Add(UserEventEffect.NEW_MAP);
				}
				BattleResultModel.getInstance().isReAttackMission = false;
			}
		}
		// Statistics are flat triples of hero id, attack and defense, so [5, 100, 40, 7, 250, 10]
		// yields two heroes.
		List<long> team1Info = result.team1Statistic;
		List<long> team2Info = result.team2Statistic;
		// One max is shared by both teams, so the bars compare heroes across teams; in the example
		// above the attack bars come out as 0.4 and 1.0.
		long maxPointAtkTeam = 0;
		long maxPointDefTeam = 0;
		
		List<HeroStatInfo> lstInfoTeam1 = new List<HeroStatInfo>();
		List<HeroStatInfo> lstInfoTeam2 = new List<HeroStatInfo>();
		
		for (int j = 0; j < team1Info.Count; j += 3) {
			int heroId = (int)team1Info[j];
			long pointAtk = team1Info[j+1];
			long pointDef = team1Info[j+2];
			if(maxPointAtkTeam < pointAtk) {
				maxPointAtkTeam = pointAtk;
			}
			if(maxPointDefTeam < pointDef) {
				maxPointDefTeam = pointDef;
			}
			HeroStatInfo mHeroStatInfo = new HeroStatInfo(heroId, pointAtk, pointDef);
			lstInfoTeam1.Add(mHeroStatInfo);
		}
		for (int j = 0; j < team2Info.Count; j += 3) {
			int heroId = (int)team2Info [j];
			long pointAtk = team2Info[j+1];
			long pointDef = team2Info[j+2];
			if(maxPointAtkTeam < pointAtk) {
				maxPointAtkTeam = pointAtk;
			}
			if(maxPointDefTeam < pointDef) {
				maxPointDefTeam = pointDef;
			}
			HeroStatInfo mHeroStatInfo = new HeroStatInfo(heroId, pointAtk, pointDef);
			lstInfoTeam2.Add(mHeroStatInfo);
		}
		// Sorts by attack in descending order, so the strongest attacker fills the first slot.
		lstInfoTeam1.Sort((HeroStatInfo x, HeroStatInfo y) => {
			return -(x.pointAtk.CompareTo (y.pointAtk));
		});
		
		lstInfoTeam2.Sort((HeroStatInfo x, HeroStatInfo y) => {
			return -(x.pointAtk.CompareTo (y.pointAtk));
		});
		
		BattleModel.getInstance().isWin = result.teamWin == 1 ? true : false;

		if (!BattleModel.getInstance ().isWin) {
			// showResult is set only after a loss.
			UserModel.getInstance().miniLoiDai.showResult = true;
		} else {
			UserModel.getInstance().miniLoiDai.showResult = false;
		}
		
		pbdson.CommonVector aBonus = new pbdson.CommonVector ();
		aBonus.aLong.AddRange (result.aBonus);
		GGSoundManager.Sound.pauseMusic ();
		battle.common.entity.HeroBattleEntity[] listTeam1 = BattleModel.getInstance().mode.getTeam(true);
		battle.common.entity.HeroBattleEntity[] listTeam2 = BattleModel.getInstance().mode.getTeam(false);

		team1.teamName.text = BattleModel.getInstance().nameTeam1;
		team2.teamName.text = BattleModel.getInstance().nameTeam2;
		// The names are swapped when the attacker is not this user.
		if (BattleModel.getInstance ().attackerId != UserModel.getInstance().baseInfo.id) {
			team1.teamName.text = BattleModel.getInstance().nameTeam2;
			team2.teamName.text = BattleModel.getInstance().nameTeam1;
		}
		int countHero1 = 0;
		int indexHero = 0;
		for (int i = 0; i < lstInfoTeam1.Count; i++) {
			HeroStatInfo mHeroStat = lstInfoTeam1[i];

			battle.common.entity.HeroBattleEntity heroTmp1;
			// Finds the hero's slot in the team array by id.
			for (int k = 0; k < listTeam1.Length; k++) {
				if (listTeam1 [k] != null
				   && listTeam1 [k].id == mHeroStat.heroId) {
					heroTmp1 = listTeam1 [k];
					indexHero = k;
					break;
				}
			}
			if (listTeam1 [indexHero] != null) {
				// A hero counts as dead when its third point value is zero or below; in modeType
				// 0, a lstTeamDead1 flag of 1 also marks it dead.
				bool isDead = listTeam1 [indexHero].point [2] > 0 ? false : true;
				if (BattleModel.getInstance ().modeType == 0) {
					if (BattleModel.getInstance ().lstTeamDead1 [indexHero] == 1) {
						isDead = true;
					}
				}
				// Rows fill in sorted order through countHero1, independent of the hero's team
				// slot.
				team1.lstHero[countHero1].gameObject.SetActive(true);
				team1.lstHero[countHero1].initData(listTeam1 [indexHero].id, listTeam1 [indexHero].heroClass, isDead, mHeroStat.pointAtk, mHeroStat.pointDef,
				                                   (float)mHeroStat.pointAtk / (float)maxPointAtkTeam, (float)mHeroStat.pointDef / (float)maxPointDefTeam);
				countHero1++;
			}
		}

		// Team 2 repeats the same steps against listTeam2 and lstTeamDead2.
		countHero1 = 0;
		indexHero = 0;
		for (int i = 0; i < lstInfoTeam2.Count; i++) {
			HeroStatInfo mHeroStat = lstInfoTeam2[i];
			
			battle.common.entity.HeroBattleEntity heroTmp1;
			for (int k = 0; k < listTeam2.Length; k++) {
				if (listTeam2 [k] != null
				   && listTeam2 [k].id == mHeroStat.heroId) {
					heroTmp1 = listTeam2 [k];
					indexHero = k;
					break;
				}
			}
			if (listTeam2 [indexHero] != null) {
				bool isDead = listTeam2 [indexHero].point [2] > 0 ? false : true;
				if (BattleModel.getInstance ().modeType == 0) {
					if (BattleModel.getInstance ().lstTeamDead2 [indexHero] == 1) {
						isDead = true;
					}
				}
				team2.lstHero[countHero1].gameObject.SetActive(true);
				team2.lstHero[countHero1].initData(listTeam2 [indexHero].id, listTeam2 [indexHero].heroClass, isDead, mHeroStat.pointAtk, mHeroStat.pointDef,
				                                   (float)mHeroStat.pointAtk / (float)maxPointAtkTeam, (float)mHeroStat.pointDef / (float)maxPointDefTeam);
				countHero1++;
			}
		}
	}
}

/// <summary>
/// One hero's totals taken from a statistic triple.
/// </summary>
public class HeroStatInfo {
	public int heroId;
	public long pointAtk;
	public long pointDef;
	
	public HeroStatInfo(int mHeroId, long mPointAtk, long mPointDef) {
		this.heroId = mHeroId;
		this.pointAtk = mPointAtk;
		this.pointDef = mPointDef;
	}
}
