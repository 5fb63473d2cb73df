/*
 * A Unity popup shows a kingdom-war castle battle. It builds attacker and defender soldier sprites
 * from server lists, plays clash animations when the server reports a fight, and polls the server
 * for updates. showYourself creates the popup from a prefab, copies the counts and fees onto it
 * and calls fillData, which fills the labels, requests the player lists once and stores three
 * polling actions. Update drives checkUpdate, which resends those actions about every ten seconds,
 * or closes the popup once the scene's attacked castle differs from castleId. Server replies
 * arrive in ProcessKEvent, which rebuilds the soldier lists and starts coroutines that move,
 * strike, kill or return soldiers through timed waits, sharing indexIdOpp, indexIdAtk,
 * isShowPlayAtk and the saved start positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;
using System.Linq;
using System;
using com.ootii.Messages;
using Action = pbdson.Action;

/// <summary>
/// Receives server replies through the ProcessKEvent override, which calls the base handler first
/// and then branches on the event id.
/// </summary>
public class PopupBattleKingdomWarScript:GameStateListener {

	/// <summary>
	/// Attacker Solder sprites, one per name. A soldier is hidden rather than removed when its name
	/// stops coming back, so the list only grows, and after each BATTLE_PLAYER reply it is sorted
	/// to share indexes with lstMySo.
	/// </summary>
	private List<Solder> lstMySolder=new List<Solder>();
	/// <summary>
	/// Defender Solder sprites, kept the same way as lstMySolder and aligned with lstMyOpp.
	/// </summary>
	private List<Solder> lstErmySolder=new List<Solder>();

	/// <summary>
	/// Only the atk coroutine reads these two.
	/// </summary>
	private Solder mySolder,oppSolder;
	/// <summary>
	/// Attacker models from the first vector of a BATTLE_PLAYER reply; the second vector fills
	/// lstMyOpp.
	/// </summary>
	private List<solderModel> lstMySo=new List<solderModel>();
	private List<solderModel> lstMyOpp=new List<solderModel>();
	/// <summary>
	/// -1000 means not found; the tests below use &lt;= -1000 for that case.
	/// </summary>
	private int indexIdMe=-1000;
	private int indexIdOpp=-1000;
	private int indexIdAtk=-1000;

	public GameObject[] lstPointAtk;
	public GameObject[] lstPointDef;
	private bool isShowPlayAtk=true;
	private float TIMECHECK=10;
	private float timeCoundown=10;
	/// <summary>
	/// Polling interval in seconds and its accumulator, advanced by Time.deltaTime in checkUpdate.
	/// </summary>
	private float TIMECHECKUPDATE=10;
	private float timeCoundownUPDATE=0;
	/// <summary>
	/// Start positions saved when a soldier walks out, so a winner can walk back to them.
	/// </summary>
	private Vector2 currentMySolder;
	private Vector2 currentOppSolder;

	public int castleId;
	private int NumberAtk;
	private int NumberDef;
	private int atkMe;
	private int defMe;
	private int Point1;
	private int Point2;
	private int Point3;
	public Text txt_number_def;
	public Text txt_number_def2;
	public Text txt_luotCong;
	public Text txt_luotThu;
	public Text txt_Point1;
	public Text txt_Point2;
	public Text txt_Point3;
	private int idOpp;

	public GameObject panelPoint;

	public int nationAtk;
	public int nationDef;
	public Image img_nationAtk,img_nationDef;
	public Text nation1,nation2;
	private int feeBuyDef;
	private int feeBuyAtk;
	/// <summary>
	/// Set by battle2Opp when the player has attack turns left, and cleared by callBattle 2.5
	/// seconds after the server names an opponent. While set, battleShowPlayer does nothing.
	/// </summary>
	private bool isBlock=false;
	/// <summary>
	/// Filled by fillData and resent by checkUpdate. A second fillData call would append the three
	/// actions again, and each poll would then send them twice.
	/// </summary>
	private List<Action> lstActionUpdate=new List<Action>();


	/// <summary>
	/// closePopup sets this flag back to true.
	/// </summary>
	void Start () {
		KingdomWarScene.showBattles=false;
	}

	private IEnumerator atk(){
		yield return new WaitForSeconds(2.5f);
		oppSolder.atk();
		mySolder.atk();
	}
	/// <summary>
	/// Walks both soldiers from their current spots to the centre over 2 seconds: the defender to
	/// (30,0) and the attacker to (-30,0). du holds one duration per leg. atk2Opp then plays the
	/// strike and outcome. Out-of-range indexes do nothing.
	/// </summary>
	public void battleOpp(int indexMySolder,int indexOppSolder,int indexWin,bool isShowBattle){
		List<Vector2> point=new List<Vector2>();
		if(indexOppSolder>=0&&indexMySolder>=0&&lstErmySolder.Count>indexOppSolder&&lstMySolder.Count>indexMySolder){
			Vector2 oppPostion=new Vector2(lstErmySolder[indexOppSolder].transform.position.x,lstErmySolder[indexOppSolder].transform.position.y);
			currentOppSolder=oppPostion;
			point.Add(oppPostion);
			Vector2 postTo=new Vector2(30,0);
			point.Add(postTo);
			List<float> du=new List<float>();
			du.Add(2);
			lstErmySolder[indexOppSolder].fillSolder(lstMyOpp[indexOppSolder].sceneName,point,du);
			lstErmySolder[indexOppSolder].runSolder();

			List<Vector2> point1=new List<Vector2>();
			Vector2 mypostion=new Vector2(lstMySolder[indexMySolder].transform.position.x,lstMySolder[indexMySolder].transform.position.y);
			currentMySolder=mypostion;
			point1.Add(mypostion);
			Vector2 postTo1=new Vector2(-30,0);
			point1.Add(postTo1);
			List<float> du1=new List<float>();
			du1.Add(2);
			lstMySolder[indexMySolder].fillSolder(lstMySo[indexMySolder].sceneName,point1,du1);
			lstMySolder[indexMySolder].runSolder();

			StartCoroutine(atk2Opp(indexMySolder,indexOppSolder,indexWin,isShowBattle));
		}
	}
	public void battleRandom(string name1,string name2,int idWin){
	}

	public void battleShowPlayer(){
		if(!isBlock){
			StartCoroutine(battle2Opp());
		}
	}

	/// <summary>
	/// With defenders present, this asks the server to show the battle, and the reply comes back as
	/// BATTLE_SHOW_PLAYER. With none, it reports the castle as taken, passing -2 as the opponent
	/// id, and closes.
	/// </summary>
	public IEnumerator battle2Opp(){
		if(lstErmySolder.Count>0){
			if(atkMe>0){
				isBlock=true;
			}
			GGHttpRequest.getInstance().showBattle(castleId);
			yield return new WaitForSeconds(2.5f);
		}else{
			isBlock=false;
			GGHttpRequest.getInstance().WarBattleNpc(castleId,-2);
			Toast.show("Thành đã được chiếm!",1.5f);
			closePopup();

		}
	}

	/// <summary>
	/// The timeline is a 2.5 s walk, both strike, then the optional WarBattleNpc request and 5.5 s
	/// of fighting. The loser (indexWin 0 means the attacker) plays encounter and die. 0.7 s later
	/// the winner walks from the centre back to the saved start. It reads currentOppSolder and
	/// currentMySolder at the end, so a clash started in between would change where the winner
	/// returns.
	/// </summary>
	private IEnumerator atk2Opp(int index1,int index2,int indexWin,bool isShowBattle){
		yield return new WaitForSeconds(2.5f);
		lstErmySolder[index2].atk();
		lstMySolder[index1].atk();
		if(isShowBattle){
			GGHttpRequest.getInstance().WarBattleNpc(castleId,idOpp);
		}
		yield return new WaitForSeconds(5.5f);
		if(indexWin==0){
			lstMySolder[index1].encounter();
			yield return new WaitForSeconds(0.9f);
			lstMySolder[index1].die();

			yield return new WaitForSeconds(0.7f);
			List<Vector2> point=new List<Vector2>();
			Vector2 postTo1=new Vector2(-30,0);
			point.Add(postTo1);
			point.Add(currentOppSolder);
			List<float> du1=new List<float>();
			du1.Add(2);
			lstErmySolder[index2].fillSolder(lstMyOpp[index2].sceneName,point,du1);
			lstErmySolder[index2].runSolder();
			yield return new WaitForSeconds(2.5f);
			// Storing the start in pointFrom1 keeps checkSort's depth order right after the
			// soldier idles.
			lstErmySolder[index2].pointFrom1=currentOppSolder;
			lstErmySolder[index2].idleSolder();
		}else{
			lstErmySolder[index2].encounter();
			yield return new WaitForSeconds(0.9f);
			lstErmySolder[index2].die();

			yield return new WaitForSeconds(0.7f);
			List<Vector2> point=new List<Vector2>();
			Vector2 postTo1=new Vector2(-30,0);
			point.Add(postTo1);
			point.Add(currentMySolder);
			List<float> du1=new List<float>();
			du1.Add(2);
			lstMySolder[index1].fillSolder(lstMySo[index1].sceneName,point,du1);
			lstMySolder[index1].runSolder();
			yield return new WaitForSeconds(2.5f);
			lstMySolder[index1].pointFrom1=currentMySolder;
			lstMySolder[index1].idleSolder();
		}
	}

	/// <summary>
	/// Plays one known defender's side of a clash. It walks to (30,0), strikes, and after 5.5 s
	/// either dies and is hidden or walks back. A hidden defender stays in lstErmySolder and is
	/// shown again if its name returns in a later BATTLE_PLAYER reply. The shared indexes are reset
	/// only when indexDef was in range.
	/// </summary>
	private IEnumerator showDefNotHide(int indexDef,bool isWin){
		isShowPlayAtk=false;
		if(indexDef>=0&&lstErmySolder.Count>indexDef){
			List<Vector2> point1=new List<Vector2>();
			Vector2 oppPostion=new Vector2(lstErmySolder[indexDef].transform.position.x,lstErmySolder[indexDef].transform.position.y);
			currentOppSolder=oppPostion;
			point1.Add(oppPostion);
			Vector2 postTo1=new Vector2(30,0);
			point1.Add(postTo1);
			List<float> du1=new List<float>();
			du1.Add(2);
			Debug.Log(lstMySo.Count+" "+indexDef);
			if(lstMySo.Count>indexDef){
			Debug.Log(lstMySo[indexDef].sceneName+" "+indexDef);
				for(int i=0;i<lstMyOpp.Count;i++){
					Debug.Log(lstMyOpp[i].sceneName);
				}
			}
			lstErmySolder[indexDef].fillSolder(lstMyOpp[indexDef].sceneName,point1,du1);
			lstErmySolder[indexDef].runSolder();
			yield return new WaitForSeconds(2.5f);
			lstErmySolder[indexDef].atk();
			yield return new WaitForSeconds(5.5f);
			if(!isWin){
				lstErmySolder[indexDef].encounter();
				yield return new WaitForSeconds(0.9f);
				lstErmySolder[indexDef].die();
				yield return new WaitForSeconds(1.7f);
				Util.hideGo(lstErmySolder[indexDef].gameObject);
			}else{
				yield return new WaitForSeconds(0.7f);
				List<Vector2> point=new List<Vector2>();
				Vector2 postTo=new Vector2(30,0);
				point.Add(postTo);
				point.Add(currentOppSolder);
				lstErmySolder[indexDef].fillSolder(lstMyOpp[indexDef].sceneName,point,du1);
				lstErmySolder[indexDef].runSolder();
				yield return new WaitForSeconds(2.5f);
				lstErmySolder[indexDef].pointFrom1=currentOppSolder;
				lstErmySolder[indexDef].idleSolder();
			}
			indexIdOpp=-1000;
			indexIdAtk=-1000;
			isShowPlayAtk=true;
		}
	}

	/// <summary>
	/// Sends the fight request for the opponent stored by BATTLE_SHOW_PLAYER after the walk-in
	/// time, then lets battleShowPlayer run again.
	/// </summary>
	private IEnumerator callBattle(){
		yield return new WaitForSeconds(2.5f);
		GGHttpRequest.getInstance().WarBattleNpc(castleId,idOpp);
		isBlock=false;
	}

	/// <summary>
	/// Attacker mirror of showDefNotHide, walking to (-30,0). Unlike it, this resets the shared
	/// indexes and isShowPlayAtk even when indexAtk is out of range.
	/// </summary>
	private IEnumerator showAtkNotHide(int indexAtk,bool isWin){
		Debug.Log("BBBB");
		isShowPlayAtk=false;
		if(indexAtk>=0&&lstMySolder.Count>indexAtk){
			Debug.Log("CCCC");
			List<Vector2> point1=new List<Vector2>();
			Vector2 mypostion=new Vector2(lstMySolder[indexAtk].transform.position.x,lstMySolder[indexAtk].transform.position.y);
			currentMySolder=mypostion;
			point1.Add(mypostion);
			Vector2 postTo=new Vector2(-30,0);
			point1.Add(postTo);
			List<float> du=new List<float>();
			du.Add(2);
			lstMySolder[indexAtk].fillSolder(lstMySo[indexAtk].sceneName,point1,du);
			lstMySolder[indexAtk].runSolder();
			yield return new WaitForSeconds(2.5f);
			lstMySolder[indexAtk].atk();
			yield return new WaitForSeconds(5.5f);
			if(!isWin){
				lstMySolder[indexAtk].encounter();
				yield return new WaitForSeconds(0.9f);
				lstMySolder[indexAtk].die();
				yield return new WaitForSeconds(1.7f);
				Util.hideGo(lstMySolder[indexAtk].gameObject);
			}else{
				yield return new WaitForSeconds(0.7f);
				List<Vector2> point=new List<Vector2>();
				Vector2 postTo1=new Vector2(-30,0);
				point.Add(postTo1);
				point.Add(currentMySolder);
				List<float> du1=new List<float>();
				du1.Add(2);
				lstMySolder[indexAtk].fillSolder(lstMySo[indexAtk].sceneName,point,du1);
				lstMySolder[indexAtk].runSolder();
				yield return new WaitForSeconds(2.5f);
				lstMySolder[indexAtk].pointFrom1=currentMySolder;
				lstMySolder[indexAtk].idleSolder();
			}
		}
		indexIdOpp=-1000;
		indexIdAtk=-1000;
		isShowPlayAtk=true;
	}

	/// <summary>
	/// Animates a combatant with no sprite in the lists by creating a new one each call, placed at
	/// lstPointDef[0]. AtkorDef 0 enters from x=100 to 30 with the defender's nation. Any other
	/// value enters from -100 to -30 with the attacker's nation. A winner walks back off screen and
	/// is hidden. A losing attacker dies, is hidden, then also walks back and is hidden again. The
	/// object is hidden, not destroyed.
	/// </summary>
	private IEnumerator showAtkDefAndHide(string userName,int AtkorDef,bool isWin){
		isShowPlayAtk=false;
		List<Vector2> point=new List<Vector2>();
		Vector2 oppPostion;
		if(AtkorDef==0){
			 oppPostion=new Vector2(100,0);
		}else{
			 oppPostion=new Vector2(-100,0);

		}
		point.Add(oppPostion);
		Vector2 postTo1;
		if(AtkorDef==0){
			postTo1=new Vector2(30,0);
		}else{
			 postTo1=new Vector2(-30,0);

		}
		point.Add(postTo1);
		List<float> du=new List<float>();
		du.Add(2);
		// GameObject.Find returns null when this path is missing or inactive, so the panel must be
		// present and active here and in checkSort and ProcessKEvent.
		Transform panel=GameObject.Find("Content/PanelCenter/Mid").transform;
		float canvasXPositon=lstPointDef[0].transform.localPosition.x;
		float canvasYPositon=lstPointDef[0].transform.localPosition.y;
		GameObject go=Util.createPrefabWithParent("Prefabs/KingdomWar/solder",panel);

		Solder script=go.GetComponent<Solder>();
		script.pointFrom1=new Vector2(canvasXPositon,canvasYPositon);
		script.txt_Name.text=userName;
		if(AtkorDef==0){
			script.myNations=nationDef;
		}else{
			script.myNations=nationAtk;
		}
		script.idleSolder();
		script.isDestroy=false;
		script.fillSolder(userName,point,du);
		script.runSolder();
		yield return new WaitForSeconds(2.5f);
		script.atk();
		yield return new WaitForSeconds(4.5f);
		if(!isWin){
			script.encounter();
			yield return new WaitForSeconds(0.9f);
			script.die();
			yield return new WaitForSeconds(1.7f);
			Util.hideGo(script.gameObject);
			if(AtkorDef!=0){
				List<Vector2> point0=new List<Vector2>();
				point0.Add(postTo1);
				point0.Add(oppPostion);
				script.fillSolder(userName,point0,du);
				script.runSolder();
				yield return new WaitForSeconds(2f);
				Util.hideGo(script.gameObject);
			}
		}else{
			yield return new WaitForSeconds(0.7f);
			List<Vector2> point0=new List<Vector2>();
			point0.Add(postTo1);
			point0.Add(oppPostion);
			script.fillSolder(userName,point0,du);
			script.runSolder();
			yield return new WaitForSeconds(2f);
			Util.hideGo(script.gameObject);
		}
		indexIdAtk=-1000;
		indexIdOpp=-1000;
		isShowPlayAtk=true;
	}

	/// <summary>
	/// Nation codes 1, 2 and 3 set a name label; -1 applies only to the defender. Any other code
	/// leaves the label unchanged. BATTLE_PLAYER is sent once now, and its reply builds the
	/// soldiers. The three stored actions are only sent later, by the poll.
	/// </summary>
	public void fillData(){
		int number2=NumberDef;
		int number1=NumberAtk;
		int a=Point1;

		txt_number_def.text="Số quân công: "+number1;
		txt_number_def2.text="Số quân thủ: "+number2;
		txt_luotCong.text=""+atkMe;
		txt_luotThu.text=""+defMe;
		txt_Point1.text="Ngô:  "+Point1+" điểm";
		txt_Point2.text="Ngụy: "+Point2+" điểm";
		txt_Point3.text="Thục: "+Point3+" điểm";
		if(nationAtk==1){
			nation1.text=UIText.StringColor("Ngô","yellow");
		}else if(nationAtk==2){
			nation1.text=UIText.StringColor("Ngụy","yellow");
		}else if(nationAtk==3){
			nation1.text=UIText.StringColor("Thục","yellow");
		}
		if(nationDef==1){
			nation2.text=UIText.StringColor("Ngô","yellow");
		}else if(nationDef==2){
			nation2.text=UIText.StringColor("Ngụy","yellow");
		}else if(nationDef==3){
			nation2.text=UIText.StringColor("Thục","yellow");
		}else if(nationDef==-1){
			nation2.text=UIText.StringColor("NPC","yellow");
		}
		List<Action> lstAction=new List<Action>();

		CommonVector game=new CommonVector();
		CommonVector game1=new CommonVector();
		game1.aLong.Add(castleId);
		lstAction.Add(GGHttpRequest.getInstance().genAction (XConstant.BATTLE_PLAYER,game1));
		GGHttpRequest.Http.sendSomeRequest(lstAction);
		lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.BATTLE_PLAYER,game1));
		lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.BATTLE_STATUS,game1));
		lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.KINGDOMWAR_SHOW_ATK_BATTLE,game1));
	}

	/// <summary>
	/// Toggles the points panel's visibility.
	/// </summary>
	public void showPointClick(){
		if(panelPoint.gameObject.activeSelf){
			panelPoint.gameObject.SetActive(false);
		}else{
			panelPoint.gameObject.SetActive(true);
		}
	}

	void Update () {
		checkUpdate();
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so quitBattle is still sent, and any handler
	/// that called this keeps running to its end.
	/// </summary>
	public void closePopup(){
		KingdomWarScene.showBattles=true;
		Destroy (gameObject);
		GGHttpRequest.getInstance().quitBattle();
	}
	/// <summary>
	/// numberAtk and numberDef become the player's own turn counts (atkMe, defMe), while
	/// numberAtkCastle and numberDefCastle become the castle's troop counts. The prefab must carry
	/// this script.
	/// </summary>
	public static void showYourself (int idCastle,int nationAtk,int numberAtk,int feeAtk,int nationDef,int numberDef,int feeDef,int numberAtkCastle,int numberDefCastle,int point1,int point2,int point3)
	{
		GameObject go=Util.createPrefabWithParent("Prefabs/KingdomWar/PopupBattleKingofWar",Util.CanvasPopupPanel);
		PopupBattleKingdomWarScript script=go.GetComponent<PopupBattleKingdomWarScript>();
		script.castleId=idCastle;
		script.NumberAtk=numberAtkCastle;
		script.NumberDef=numberDefCastle;
		script.atkMe=numberAtk;
		script.defMe=numberDef;
		script.Point1=point1;
		script.Point2=point2;
		script.Point3=point3;
		script.nationAtk=nationAtk;
		script.nationDef=nationDef;
		script.feeBuyAtk=feeAtk;
		script.feeBuyDef=feeDef;

		script.fillData();
	}

	/// <summary>
	/// Collects active Solder children and orders them by pointFrom1.y from high to low. Each is
	/// moved to last sibling in that order, so lower soldiers draw on top. Example: y values 50,
	/// -20 and 10 end as siblings in order 50, 10, -20, and -20 is drawn last.
	/// </summary>
	public void checkSort(){
		timeCoundown=0;
		Transform panel=GameObject.Find("Content/PanelCenter/Mid").transform;
		int child=panel.childCount;
		List<Solder> lstobj=new List<Solder>();
		List<Solder> lstobj1=new List<Solder>();
		for(int i=0;i<child;i++){
			Solder solderTemp=panel.GetChild(i).gameObject.GetComponent<Solder>();
			if(solderTemp!=null&&solderTemp.gameObject.activeSelf){
				lstobj.Add(solderTemp);
			}
		}
		lstobj1=lstobj.OrderByDescending(obj =>obj.pointFrom1.y).ToList();
		Debug.Log(lstobj1.Count);
		for(int i=0;i<lstobj1.Count;i++){
			lstobj1[i].transform.SetAsLastSibling();
		}
	}
	/// <summary>
	/// Closes the popup instead of polling once the scene's attacked castle no longer matches
	/// castleId.
	/// </summary>
	public void checkUpdate(){
		if(timeCoundownUPDATE>=TIMECHECKUPDATE){
			timeCoundownUPDATE=0;
			if(castleId!=KingdomWarScene.idCastleAtk){
				Debug.Log("CASTLE: "+KingdomWarScene.idCastleAtk);
				closePopup();
			}else{
				GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);

			}
		}else{
			timeCoundownUPDATE+=Time.deltaTime;

		}
	}

	/// <summary>
	/// Checks the local gold before asking for confirmation. The BUY_ATK_KINGDOMWAR reply then sets
	/// the new turn count and the next fee.
	/// </summary>
	public void buyAtkClick(){
		if(UserModel.User.baseInfo.gold>= feeBuyAtk){
			PopupConfirm.showYourSelf("Bạn muốn mua lượt tấn công với " + UIText.StringColor(feeBuyAtk + " vàng", "yellow") + " không?", "Đồng ý", "Hủy", (object obj) =>
				{
					GGHttpRequest.getInstance().buyAtkKingdomwar();
				}, null, null, null);
		}else{
			Toast.show("Không đủ Vàng để mua lượt tấn công!",1.5f);
		}
	}
	public void buyDefClick(){
		if(UserModel.User.baseInfo.gold>=feeBuyDef){
			PopupConfirm.showYourSelf("Bạn muốn mua lượt phòng thủ với " + UIText.StringColor(feeBuyDef + " vàng", "yellow") + " không?", "Đồng ý", "Hủy", (object obj) =>
			{
					GGHttpRequest.getInstance().buyDefKingdomwar();
			}, null, null, null);
		}else{
			Toast.show("Không đủ Vàng để mua lượt phòng thủ!",1.5f);
		}
	}

	public override void ProcessKEvent(int eventId,byte[] data){

		base.ProcessKEvent(eventId,data);
		// Every sprite is hidden first; the loops below show again those whose names came back.
		// aLong and aString are read as parallel arrays, so aString needs at least as many entries
		// as aLong. With fewer than two vectors, both model lists stay empty.
		if(eventId==XConstant.BATTLE_PLAYER){
			ListCommonVector games1=GGHttpRequest.parse<ListCommonVector>(data);
			Debug.Log("SIZE"+games1.aVector.Count);
			lstMySo.Clear();
			lstMyOpp.Clear();
			for(int i=0;i<lstMySolder.Count;i++){
				if(lstMySolder[i]!=null){
					Util.hideGo(lstMySolder[i].gameObject);
				}
			}
			for(int i=0;i<lstErmySolder.Count;i++){
				if(lstErmySolder[i]!=null){
					Util.hideGo(lstErmySolder[i].gameObject);

				}
			}
			if(games1.aVector.Count>=2){
				CommonVector games=games1.aVector[0];
				CommonVector games2=games1.aVector[1];
				for(int i=0;i<games.aLong.Count;i++){
					solderModel temp =new solderModel();
					temp.idSolder=(int)games.aLong[i];
					temp.sceneName=games.aString[i];
					if(games.aString[i].Equals(UserModel.User.baseInfo.screenname)){
						// indexIdMe is set only here and never cleared, so it keeps its last value
						// when the player's name is absent.
						indexIdMe=i;
					}
					lstMySo.Add(temp);
				}
				for(int i=0;i<games2.aLong.Count;i++){
					solderModel temp =new solderModel();
					temp.idSolder=(int)games2.aLong[i];
					temp.sceneName=games2.aString[i];
					lstMyOpp.Add(temp);
					Debug.Log("i: "+games2.aLong[i]);
				}
				// An empty defender list closes the popup, but the rest of this handler still runs
				// because Destroy is deferred.
				if(games2.aLong.Count<=0){
					GGHttpRequest.getInstance().WarBattleNpc(castleId,-2);
					Toast.show("Thành đã được chiếm!",1.5f);
					closePopup();
				}
			}



			// k starts as the number of attacker soldiers made so far, hidden ones included, as each
			// keeps its slot; so each new soldier takes the next free slot in lstPointAtk. Example:
			// three soldiers made means the next new soldier uses lstPointAtk[3]. This needs
			// lstPointAtk to hold at least as many points as attackers have come.
			int k=lstMySolder.Count;
			Debug.Log("AAA"+lstMySo.Count);
			Debug.Log("BBB"+lstMySolder.Count);
			// t counts the defender soldiers made so far in the same way, and indexes
			// lstPointDef for each new defender.
			int t=lstErmySolder.Count;

			Transform panel=GameObject.Find("Content/PanelCenter/Mid").transform;
			// Every sprite whose name matches a model is shown; a new sprite is made only when
			// none matched.
			for(int i=0;i<lstMySo.Count;i++){
				int current=0;
				for(int j=0;j<lstMySolder.Count;j++){
					if((lstMySolder[j].txt_Name.text.ToString()).Equals(lstMySo[i].sceneName)){
						Util.showGo(lstMySolder[j].gameObject);
						current++;
					}
				}
				if(current==0){
					float canvasXPositon=lstPointAtk[k].transform.localPosition.x;
					float canvasYPositon=lstPointAtk[k].transform.localPosition.y;
					k++;
					GameObject go=Util.createPrefabWithParent("Prefabs/KingdomWar/solder",panel);

					Solder script=go.GetComponent<Solder>();
					script.pointFrom1=new Vector2(canvasXPositon,canvasYPositon);
					script.txt_Name.text=lstMySo[i].sceneName;
					script.myNations=(nationAtk);
					script.idleSolder();
					script.isDestroy=false;
					lstMySolder.Add(script);

				}
			}
			for(int i=0;i<lstMyOpp.Count;i++){
				int current1=0;
				for(int j=0;j<lstErmySolder.Count;j++){
					if((lstErmySolder[j].txt_Name.text.ToString()).Equals(lstMyOpp[i].sceneName)){
						Util.showGo(lstErmySolder[j].gameObject);
						current1++;
					}
				}
				if(current1==0){
					float canvasXPositon=lstPointDef[t].transform.localPosition.x;
					float canvasYPositon=lstPointDef[t].transform.localPosition.y;
					t++;
					GameObject go=Util.createPrefabWithParent("Prefabs/KingdomWar/solder",panel);
					Solder script=go.GetComponent<Solder>();
					script.pointFrom1=new Vector2(canvasXPositon,canvasYPositon);
					script.txt_Name.text=lstMyOpp[i].sceneName;
					script.myNations=(nationDef);
					script.idleSolder();
					script.isDestroy=false;
					lstErmySolder.Add(script);
				}
			}
			// The soldier lists are put in the order of the model lists, the soldiers whose names
			// did not come back last, as the clashes index both with the same number.
			lstMySolder=lstMySolder.OrderBy(s=>{int i=lstMySo.FindIndex(m=>m.sceneName.Equals(s.txt_Name.text));return i<0?int.MaxValue:i;}).ToList();
			lstErmySolder=lstErmySolder.OrderBy(s=>{int i=lstMyOpp.FindIndex(m=>m.sceneName.Equals(s.txt_Name.text));return i<0?int.MaxValue:i;}).ToList();
			checkSort();
		}else if(eventId==XConstant.BATTLE_SHOW_PLAYER){
			CommonVector games1=GGHttpRequest.parse<CommonVector>(data);

			if(games1.aLong.Count>0){
				idOpp=(int)games1.aLong[0];
				string oppName = games1.aString[0];

				Debug.Log("ID: "+idOpp);
				for(int i=0;i<lstMyOpp.Count;i++){
					if(idOpp==lstMyOpp[i].idSolder){
						indexIdOpp=i;
						Debug.Log("INDEX OPP: "+indexIdOpp);
					}
				}
				StartCoroutine(showAtkNotHide(indexIdMe,true));
				// indexIdOpp is not reset before the search, so a value left from an earlier event
				// that has not yet been reset counts as found.
				if(indexIdOpp<=-1000){
					StartCoroutine(showAtkDefAndHide(oppName,0,true));
				}else{
					Debug.Log("AAAAA");
					StartCoroutine(showDefNotHide(indexIdOpp,true));
				}
				StartCoroutine(callBattle());
			}else{
				// This local list shadows the polling field, which stays unchanged.
				List<Action> lstActionUpdate=new List<Action>();
				lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.KINGDOMWAR_HOME_STATUS,null));
				lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.KINGDOMWAR_TOWER_STATUS,null));
				lstActionUpdate.Add(GGHttpRequest.getInstance().genAction (XConstant.PLAYER_MOVE_STATUS,null));
				Debug.Log("4>>>>>>");
				if(lstActionUpdate.Count>0){
					GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);
				}
				Toast.show("Thành đã được chiếm!",1.5f);
				closePopup();
			}

		}else if(eventId==XConstant.BATTLE_STATUS){
			// Expects at least nine values, read by position: [1] attackers, [3] defenders, [4] to
			// [6] the three nations' points, [7] and [8] the player's attack and defend turns. [0]
			// and [2] are only read into locals.
			CommonVector games=GGHttpRequest.parse<CommonVector>(data);
			int idZone=(int)games.aLong[0];
			int numberAtk=(int)games.aLong[1];
			int numberExtra=(int)games.aLong[2];
			int numberDef=(int)games.aLong[3];
			int pointNgo=(int)games.aLong[4];
			int pointNgu=(int)games.aLong[5];
			int pointThuc=(int)games.aLong[6];
			atkMe=(int)games.aLong[7];
			defMe=(int)games.aLong[8];
			txt_number_def.text="Số quân công: "+numberAtk;
			txt_number_def2.text="Số quân thủ: "+numberDef;
			txt_luotCong.text=""+atkMe;
			txt_luotThu.text=""+defMe;
			txt_Point1.text="Ngô:  "+pointNgo+" điểm";
			txt_Point2.text="Ngụy: "+pointNgu+" điểm";
			txt_Point3.text="Thục: "+pointThuc+" điểm";
		}else if(eventId==XConstant.BUY_ATK_KINGDOMWAR){
			// [1] is the new attack turn count and [2] the fee for the next purchase.
			CommonVector games=GGHttpRequest.parse<CommonVector>(data);
			long cid1=games.aLong[0];
			int a=(int) games.aLong[1];
			feeBuyAtk=(int) games.aLong[2];
			Debug.Log(a);
			txt_luotCong.text=string.Empty+a;
		}else if(eventId==XConstant.BUY_DEF_KINGDOMWAR){
			CommonVector games=GGHttpRequest.parse<CommonVector>(data);
			long cid1=games.aLong[0];
			int a=(int) games.aLong[1];
			feeBuyDef=(int) games.aLong[2];
			Debug.Log(a);
			txt_luotThu.text=string.Empty+a;
		}else if(eventId==XConstant.KINGDOMWAR_SHOW_ATK_BATTLE){
			// Uses the last three longs (attacker id, defender id, win flag) and the last two
			// strings (attacker name, defender name), so aString needs at least two entries. A win
			// flag of 1 means the attacker lost. For example, win 1 makes the attacker's animation
			// die while the defender walks back.
			CommonVector games=GGHttpRequest.parse<CommonVector>(data);
			Debug.Log("DEM: "+games.aLong.Count);
			if(games.aLong.Count>=3){
				int cidMe=(int) games.aLong[games.aLong.Count-3];
				int cidopp=(int) games.aLong[games.aLong.Count-2];
				int win=(int) games.aLong[games.aLong.Count-1];
				string lastAtt=games.aString[games.aString.Count-2];
				string oppName =games.aString[games.aString.Count-1];
				bool isLoseAtk;
				bool isLoseDef;
				if(win==1){
					isLoseAtk=true;
					isLoseDef=false;
				}else{
					isLoseAtk=false;
					isLoseDef=true;
				}
				for(int i=0;i<lstMyOpp.Count;i++){
					if(cidopp==lstMyOpp[i].idSolder){
						indexIdOpp=i;
						Debug.Log("INDEX OPP: "+indexIdOpp);
					}
				}
				for(int i=0;i<lstMySo.Count;i++){
					if(cidMe==lstMySo[i].idSolder){
						indexIdAtk=i;
					}
				}
				// An attacker with no sprite gets a temporary one entering from the left, as
				// AtkorDef 1.
				if(indexIdAtk<=-1000){
					StartCoroutine(showAtkDefAndHide(lastAtt,1,!isLoseAtk));
				}else{
					StartCoroutine(showAtkNotHide(indexIdAtk,!isLoseAtk));
				}
				if(indexIdOpp<=-1000){
					StartCoroutine(showAtkDefAndHide(oppName,0,!isLoseDef));
				}else{
					StartCoroutine(showDefNotHide(indexIdOpp,!isLoseDef));
				}
			}
		}
	}
}
