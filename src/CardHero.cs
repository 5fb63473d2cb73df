/*
 * Drives one hero's card in battle. initHero reads the battle entity to fill the health and
 * stamina bars, the star stones and the card sprites. setHealth and setStamina then update the
 * bars as the fight goes on and trigger the death animation or the full-anger visuals. addEffect
 * and removeEffect keep listEffect to at most one spawned effect object per type, and a negative
 * type on removal means the same effect. ExecuteInEditMode makes the component run in the editor
 * as well.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

[ExecuteInEditMode]
public class CardHero : MonoBehaviour {
	/// <summary>
	/// Indexed by hero class minus one, so class 1 uses element 0; listBgr is indexed the same way.
	/// </summary>
	public Sprite[] listClass;
	public Sprite[] listBgr;

	public SpriteRenderer iconHero;
	public SkeletonAnimation aniBoss;
	public SpriteRenderer sprAnger;
	public GameObject effectNo;
	public GameObject textSilverW;
	public ProgressHealth proHealth;
	public ProgressHealth proStamina;
	public GameObject layerHp;
	public IconMahoaBattle m_MaHoa;
	public GameObject goSupper;

	public int maxHealth = 0;
	public int currentHealth = 0;
	/// <summary>
	/// The stamina bar fills as currentStamina / 100, so a value of 50 draws a half bar.
	/// </summary>
	private int maxStamina = 100;
	private int currentStamina = 0;
	public int numKill = 0;
	public battle.common.entity.HeroBattleEntity mHero;
	/// <summary>
	/// Holds at most one entry per effect type, and each entry owns the instantiated object that is
	/// destroyed when the entry is removed.
	/// </summary>
	private List<EffectTurn> listEffect = new List<EffectTurn> ();
	private int EFF_STUN = 1;
	/// <summary>
	/// A health of zero or below counts as dead.
	/// </summary>
	public bool isDead()
	{
		if (currentHealth <= 0)
		{
			return true;
		}
		return false;
	}
	public void initHero(battle.common.entity.HeroBattleEntity mHero)
	{
		this.mHero = mHero;
		// A maxHp of zero falls back to the base health as the maximum.
		if (mHero.maxHp != 0) {
			maxHealth = mHero.maxHp;
		} else {
			maxHealth = mHero.getPoint(battle.dependence.BattleConfig.BASE_HP);
		}

		currentHealth = mHero.getPoint(battle.dependence.BattleConfig.HP);
		// Example: 300 of 1200 HP gives 0.25 on the bar.
		float percenHp = (float)currentHealth / (float)maxHealth;
		proHealth.setPercentHP(percenHp,0f);
		currentStamina = mHero.getPoint(battle.dependence.BattleConfig.ANGER);
		float percenStamina = (float)currentStamina / (float)maxStamina; 
		proStamina.setPercentHP (percenStamina, 0f);
		m_MaHoa.setMaHoaLevel (mHero.star);
		// hien thi anh theo mau, ngoc,team
		SpriteRenderer[] listRenderer = this.GetComponentsInChildren<SpriteRenderer>();
		// Child sprites in the CardBattle layer are told apart by sorting order: 1 is the hero
		// picture, 6 the class icon and -10 the background.
		for (int x = 0; x < listRenderer.Length; x++)
		{
			if (listRenderer[x].sortingLayerName == "CardBattle")
			{
				if (listRenderer[x].sortingOrder == 1)
				{
					// load hinh hero card nho
					if(mHero.skinId > 0) {
						listRenderer[x].sprite = Util.getSpriteHeroSkin (mHero.skinId);
					} else {
						listRenderer[x].sprite = Util.getSpriteHeroCard (mHero.id);
					}
				}
				if (listRenderer[x].sortingOrder == 6)
				{
					listRenderer[x].sprite = listClass[mHero.heroClass-1];
				}
				if (listRenderer[x].sortingOrder == -10)
				{
					listRenderer[x].sprite = listBgr[mHero.heroClass-1];
				}
			}
		}

		// Boss cards hide the health layer.
		if (Util.isBoss(mHero.id)) {
			layerHp.SetActive (false);
		}

		this.setStamina (this.currentStamina);
	}
	public EffectTurn getEffect(int type)
	{
		// Returns the first entry of the given type, or null; callers treat null as the effect
		// being absent.
		for (int x = 0; x < listEffect.Count; x++)
		{
			if (type == listEffect[x].type)
			{
				return listEffect[x];
			}
		}
		return null;
	}
	void LateUpdate (){
		for (int x = 0; x < listEffect.Count; x++) {
		}
	}
	public void addEffect(int type, int time)
	{
		Debug.Log ("addd effect " + type + " " + mHero.id + " time " +time);
		// Dead heroes take no new effects.
		if (currentHealth > 0)
		{
			string[] listField = GGDataBase.getInstanse ().listEffectName.ToArray ();
			// Types beyond the effect name table are ignored, and so are entries whose path is
			// empty (checked below).
			if (type > listField.Length-1) {
				return;
			}
			// Types 12 and 13 also show goSupper; removeEffect hides it only when called with -12
			// or -13.
			if (type == 13 || type == 12) {
				goSupper.SetActive (true);
			}

			if (type < listField.Length)
			{
				string path = listField[type];
				if (path.Length == 0)
				{
					return;
				}
				GameObject objPointDame = Util.getEffectPrefab(path) as GameObject;
				// The new object is parented to the card at its local origin with unit scale, so
				// it sits on the card.
				GameObject gamObjDame = Instantiate(objPointDame);
				gamObjDame.transform.parent = this.transform;
				gamObjDame.transform.localPosition = Vector3.zero;
				gamObjDame.transform.localScale = new Vector3(1f,1f);
				// An existing effect of the same type is destroyed first, so reapplying an effect
				// replaces it rather than stacking it.
				if (getEffect(type) == null)
				{
					EffectTurn item = new EffectTurn();
					item.mObject = gamObjDame;
					item.type = type;
					listEffect.Add(item);
				}
				else
				{
					removeEffect(type);

					EffectTurn item = new EffectTurn();
					item.mObject = gamObjDame;
					item.type = type;
					listEffect.Add(item);
				}
			}
		}
	}
	public void setHealth(int currentHealth,bool isEnemy)
	{
		// Updates go ahead while the stored health is not negative, so a card set to exactly zero
		// still accepts later values.
		if (this.currentHealth >= 0)
		{
			this.currentHealth = currentHealth;
			float percenHp = (float)currentHealth / (float)maxHealth;
			proHealth.setPercentHP(percenHp,0f); 
			// On death the stun effect is dropped. Enemy cards in PVP play DeathSilver and show
			// the silver reward, other cards play Death, and then every remaining effect is
			// destroyed.
			if (currentHealth <= 0)
			{
				removeEffect (EFF_STUN);
				Animator anim = this.GetComponent<Animator> ();
				if (BattleModel.getInstance ().battleType == BattleModel.BATTLE_PVP
				   && isEnemy) {
					TextMesh txtS = textSilverW.GetComponent<TextMesh> ();
					txtS.text = "" + BattleModel.getInstance ().silverPerHero;
					anim.Play("DeathSilver");
				} else {
					anim.Play("Death");
				}
				for (int x = 0; x < listEffect.Count; x++)
				{
					EffectTurn item = listEffect[x];
					if (item != null)
					{
						listEffect.Remove(item);
						Destroy(item.mObject);
						// Remove shifts later items down, so stepping x back rechecks the same
						// index; null entries stay in the list and are skipped.
						x--;
					}
				}
			}
		}
	}

	void Start () {
		// sorting layer cho text Add Silver
		MeshRenderer mesh = textSilverW.GetComponent<MeshRenderer> ();
		// Order 11 puts the silver text above the card sprites at orders 1 and 6.
		mesh.sortingLayerName = "CardBattle";
		mesh.sortingOrder = 11;
	}

	Rect ResizeGUI(Rect _rect) {
		// Scales a rect by screen height against 1136: at a height of 568, a 200x100 rect becomes
		// 100x50 and its position is halved too.
		float rateX = Screen.height / 1136.0f;
		float rectW = rateX * _rect.width;
		float rectH = rateX * _rect.height;
		float rectX = _rect.x * rateX;
		float rectY = _rect.y * rateX;
		return new Rect(rectX, rectY, rectW, rectH);
	}

	public void removeEffect(int type)
	{
		// refresh lai anh sil
		if (type == -13 || type == -12) {
			Debug.Log("Doi lai avatar");
			goSupper.SetActive (false);
		}

		// A negative type removes the same effect as its positive value, so -12 and 12 both clear
		// type 12.
		type = Mathf.Abs (type);
		EffectTurn item = getEffect(type);
		if (item != null)
		{
			listEffect.Remove(item);
			Destroy(item.mObject);
		}
	}

	public void changeAvatar(bool special) {
		if (special) {
			iconHero.sprite = Util.getSpriteHeroCardSpecial(mHero.id);
		} else {
			iconHero.sprite = Util.getSpriteHeroCard (mHero.id);
		}
	}

	public void setStamina(int currentStamina) {
		// Runs only for a living card and only when the value actually changes, so passing the
		// current value does nothing.
		if (currentHealth > 0 && currentStamina != this.currentStamina) {
			bool isMax = false;
			bool isIdle = false;
			if (this.currentStamina >= this.maxStamina && currentStamina < this.maxStamina) {
				isIdle = true;
			}
			if (currentStamina >= this.maxStamina && this.currentStamina < this.maxStamina) {
				isMax = true;
			}

			this.currentStamina = currentStamina;
			float percenStamina = (float)currentStamina / (float)maxStamina; 
			proStamina.setPercentHP (percenStamina, 0f);
			// At or above 100, a boss loops its Cast animation and other cards show effectNo, with
			// team 1 also starting the HeroAngel guide. Below 100, bosses loop Idle and other
			// cards hide effectNo and reset the anger tint to white.
			if(this.currentStamina >= maxStamina) {	
				if (Util.isBoss (mHero.id)) {
					aniBoss.skeleton.SetBonesToSetupPose();
					aniBoss.state.SetAnimation(0, "Cast", true);
				} else {
					effectNo.SetActive (true);
					if (mHero.team == 1) {
						GuideManager.getInstance().initGuideScene("HeroAngel");
					}
				}
			} else {
				if (Util.isBoss (mHero.id)) {
					aniBoss.skeleton.SetBonesToSetupPose();
					aniBoss.state.SetAnimation(0, "Idle", true);
				} else {
					sprAnger.color = new Color (1, 1, 1, 1);
					effectNo.SetActive (false);
				}
			}
		}
	}

	public void useSkill(int use) {
		// Tints the anger sprite green while use is positive and white otherwise.
		if (use > 0) {
			sprAnger.color = new Color (0, 1, 0, 1);
		} else {
			sprAnger.color = new Color (1, 1, 1, 1);
		}
	}
}

/// <summary>
/// Pairs an instantiated effect object with its effect type, for lookup and destruction.
/// </summary>
public class EffectTurn
{
	public GameObject mObject;
	public int type;
}
