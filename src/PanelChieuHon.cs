/*
 * Drives two timed soul-summon spins, one per type, each with a cooldown and a gold price kept in
 * UserModel.miniChieuHon. initData asks the server for status when that cache has expired;
 * otherwise it draws the cached values. ProcessKEvent stores the status reply, or applies a spin
 * result and opens the SoulReceive popup. Update counts each cooldown down every frame. While a
 * cooldown is above zero the gold button shows, and when it reaches zero the free button returns.
 * typeSoul links a spin request to its reply, because the receive reply does not say which spin it
 * answers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChieuHon : BasePanel {
	
	public Text labelTime1;
	public Text labelTime3;
	public GameObject btnSoul1;
	public GameObject btnSoul3;
	public Text labelGold1;
	public Text labelGold3;
	public GameObject btnSoulGold1;
	public GameObject btnSoulGold3;
	public Text labelGoldMe;
	/// <summary>
	/// Set just before each quaySoul request and read when KINGDOM_SOUL_RECEIVE arrives. A reply is
	/// applied to whichever spin was sent last, so the spin-1 timer is updated when this holds
	/// SPIN_1 and the spin-3 timer for any other value.
	/// </summary>
	int typeSoul = SPIN_1;
	private const int SPIN_1 = 1;
	private const int SPIN_3 = 2;
	/// <summary>
	/// The gold label is filled at once from baseInfo. The spin widgets wait for the status reply,
	/// which calls fillData, when the cache has expired.
	/// </summary>
	public override void initData (int idTab) {
		base.initData(idTab);
		labelGoldMe.text = string.Empty + UserModel.getInstance ().baseInfo.gold;
		if (UserModel.getInstance ().miniChieuHon.expiredTimeCache ()) {
			GGHttpRequest.getInstance().getKingDomSoulStatus();
		} else {
			fillData();
		}
	}
	
	
	
	/// <summary>
	/// Picks the gold or free button for each spin from the cached remaining time, then applies the
	/// same countdown step as updateTime, so the labels are current as soon as the panel opens.
	/// </summary>
	private void fillData() {
		labelGold1.text = string.Empty + UserModel.getInstance ().miniChieuHon.gold1;
		if (UserModel.getInstance ().miniChieuHon.time1 > 0) {
			btnSoulGold1.SetActive (true);
			btnSoul1.SetActive(false);
		} else {
			labelTime1.text = string.Empty;
			btnSoulGold1.SetActive (false);
			btnSoul1.SetActive(true);
		}
		
		
		labelGold3.text = string.Empty + UserModel.getInstance ().miniChieuHon.gold3;
		if (UserModel.getInstance ().miniChieuHon.time3 > 0) {
			btnSoulGold3.SetActive (true);
			btnSoul3.SetActive (false);
		} else {
			labelTime3.text = string.Empty;
			btnSoulGold3.SetActive (false);
			btnSoul3.SetActive (true);
		}
		// Only a positive elapsed delta changes anything. A timer that drops to zero or below
		// during this step switches straight back to the free button.
		if (UserModel.getInstance ().miniChieuHon.time1 > 0) {
			long delta = Timer.calculatingTimePass(UserModel.getInstance ().miniChieuHon.time1.TimeNow);
			if(delta > 0){
				UserModel.getInstance ().miniChieuHon.time1 -= delta;
				labelTime1.text = Timer.calculatingTimeDisplay(UserModel.getInstance ().miniChieuHon.time1.Time, "hh/mm/ss", string.Empty,string.Empty,string.Empty);
				if(UserModel.getInstance ().miniChieuHon.time1 <= 0){
					labelTime1.text = string.Empty;
					btnSoulGold1.SetActive (false);
					btnSoul1.SetActive(true);
				}
			}
		}
		if (UserModel.getInstance ().miniChieuHon.time3 > 0) {
			long delta = Timer.calculatingTimePass(UserModel.getInstance ().miniChieuHon.time3.TimeNow);
			if(delta > 0){
				UserModel.getInstance ().miniChieuHon.time3 -= delta;
				labelTime3.text = Timer.calculatingTimeDisplay(UserModel.getInstance ().miniChieuHon.time3.Time, "hh/mm/ss", string.Empty,string.Empty,string.Empty);
				if(UserModel.getInstance ().miniChieuHon.time3 <= 0){
					labelTime3.text = string.Empty;
					btnSoulGold3.SetActive (false);
					btnSoul3.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// While the spin-1 cooldown is running, the player must first confirm the gold1 amount in the
	/// popup. With no cooldown, the request is sent without asking.
	/// </summary>
	public void quaySoul1() {
		Debug.Log ("vao");
		if (UserModel.getInstance ().miniChieuHon.time1 > 0) {
			PopupConfirm.showYourSelf("Bạn đã chắc chắn chiêu hồn với " + UIText.StringColor(string.Empty + UserModel.getInstance ().miniChieuHon.gold1, "#ffff00") + " vàng?", "Chiêu hồn", "Hủy", new OnPublicDataCallback((obj) =>
			                                          {
				quaySoul1Confirmed();
			}), null, null, null);
		} else {
			quaySoul1Confirmed();
		}
	}
	
	private void quaySoul1Confirmed () {
		typeSoul = SPIN_1;
		GGHttpRequest.getInstance ().quaySoul (typeSoul);
	}
	
	public void quaySoul3() {
		if (UserModel.getInstance ().miniChieuHon.time3 > 0) {
			PopupConfirm.showYourSelf("Bạn đã chắc chắn chiêu hồn với " + UIText.StringColor(string.Empty + UserModel.getInstance ().miniChieuHon.gold3, "#ffff00") + " vàng?", "Chiêu hồn", "Hủy", new OnPublicDataCallback((obj) =>
			{
				quaySoul3Confirmed();
			}), null, null, null);
		} else {
			quaySoul3Confirmed();
		}
	}
	
	private void quaySoul3Confirmed () {
		typeSoul = SPIN_3;
		GGHttpRequest.getInstance ().quaySoul (typeSoul);
	}
	
	/// <summary>
	/// Status and receive replies both arrive here as a CommonVector whose aLong list is read by
	/// position.
	/// </summary>
	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		var msg = GGHttpRequest.parse<pbdson.CommonVector>(data);
		if (eventId == XConstant.KINGDOM_SOUL_STATUS) {
			UserModel.getInstance ().miniChieuHon.setLastRequestTime();
			var res = GGHttpRequest.parse<pbdson.CommonVector> (data);
			// Status layout: aLong[0] is the spin-1 time, [1] its gold, [2] the spin-3 time, [3]
			// its gold. setLastRequestTime runs first and marks the cache as fresh for the next
			// initData.
			UserModel.getInstance ().miniChieuHon.time1 = (TimeStruct)res.aLong [0];
			UserModel.getInstance ().miniChieuHon.gold1 = res.aLong [1];
			UserModel.getInstance ().miniChieuHon.time3 = (TimeStruct)res.aLong [2];
			UserModel.getInstance ().miniChieuHon.gold3 = res.aLong [3];
			fillData ();
		} else if (eventId == XConstant.KINGDOM_SOUL_RECEIVE) {
			// Receive layout: aLong[0] is the new cooldown for the spin named by typeSoul,
			// aLong[1] is the player's new gold total, and (hero id, soul amount) pairs follow
			// from index 2.
			var res = GGHttpRequest.parse<pbdson.CommonVector> (data);
			if (typeSoul == SPIN_1) {
				UserModel.getInstance ().miniChieuHon.time1 = (TimeStruct)res.aLong [0];
				btnSoulGold1.SetActive (true);
				btnSoul1.SetActive(false);
			} else {
				UserModel.getInstance ().miniChieuHon.time3 = (TimeStruct)res.aLong [0];
				btnSoulGold3.SetActive (true);
				btnSoul3.SetActive(false);
			}
			UserModel.getInstance().baseInfo.gold = res.aLong[1];
			var listIdHero = new System.Collections.Generic.List<int>();
			// Reads pairs, so the list is expected to hold an even number of entries after the
			// first two. For example, aLong = [t, g, 5, 10, 7, 3] gives hero 5 ten souls and hero
			// 7 three. Each hero is a shallow copy of the database entry with the amount added,
			// and addHeroSoul receives that copy.
			for (int i=2; i<res.aLong.Count; i+=2) {
				int id = (int)res.aLong[i];
				int soul = (int)res.aLong[i+1];
				HeroModel hero = new HeroModel();
				hero = GGDataBase.getInstanse().getHero(id).ShallowCopy();
				hero.soul = hero.soul + soul;
				UserModel.getInstance().addHeroSoul(hero);
				listIdHero.Add(id);
			}
			labelGoldMe.text = string.Empty + UserModel.getInstance ().baseInfo.gold;
			// The popup is created under the shared popup canvas and receives the ids in reply
			// order, including repeats if an id appears twice.
			GameObject panelReceive = Util.createPrefabWithParent("Prefabs/Scene/MiniGame/SoulReceive", Util.CanvasPopupPanel);
			var panelSoulReceive = panelReceive.GetComponent<SoulReceive>();
			panelSoulReceive.initData(listIdHero.ToArray());
		}
	}
	
	
	/// <summary>
	/// Called every frame from Update. Each cooldown is reduced by the time
	/// Timer.calculatingTimePass reports since that value's TimeNow, and the label is rewritten as
	/// hh/mm/ss. At zero or below, the label clears and the free button shows again.
	/// </summary>
	void updateTime() {
		if (UserModel.getInstance ().miniChieuHon.time1 > 0) {
			long delta  = Timer.calculatingTimePass(UserModel.getInstance ().miniChieuHon.time1.TimeNow);
			if(delta > 0){
				UserModel.getInstance ().miniChieuHon.time1 -= delta;
				labelTime1.text = Timer.calculatingTimeDisplay(UserModel.getInstance ().miniChieuHon.time1.Time, "hh/mm/ss", string.Empty,string.Empty,string.Empty);
				if(UserModel.getInstance ().miniChieuHon.time1 <= 0){
					labelTime1.text = string.Empty;
					btnSoulGold1.SetActive (false);
					btnSoul1.SetActive(true);
				}
			}
		}
		if (UserModel.getInstance ().miniChieuHon.time3 > 0) {
			long delta = Timer.calculatingTimePass(UserModel.getInstance ().miniChieuHon.time3.TimeNow);
			if(delta > 0){
				UserModel.getInstance ().miniChieuHon.time3 -= delta;
				labelTime3.text = Timer.calculatingTimeDisplay(UserModel.getInstance ().miniChieuHon.time3.Time, "hh/mm/ss", string.Empty,string.Empty,string.Empty);
				if(UserModel.getInstance ().miniChieuHon.time3 <= 0){
					labelTime3.text = string.Empty;
					btnSoulGold3.SetActive (false);
					btnSoul3.SetActive(true);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		updateTime ();
	}
}
