/*
 * Runs one building marker on the kingdom war map: a click toggles a quick menu and an info panel
 * around it, and the buttons shown are chosen from the player's position, nation and clan state
 * read from the scene map. The action buttons hand the node in data to the assigned callbacks and
 * then toggle the menu closed. Each frame, Update closes the panels on a press outside them,
 * rescales them while open, and runs two countdowns that share one text label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pb;
using pbdson;

public class BuildingKingdom : MonoBehaviour
{
	public GameObject panelQuickMenu;
	public GameObject panelInfo;
	public GameObject lightObj;
	public GameObject obj_Lock;
	public GameObject obj_ShowAtk;
	public GameObject obj_FocusMyPos;
	/// <summary>
	/// Index into mScene.mMap.Nodes, also passed to ScrollToBuild; every map lookup in this class
	/// goes through it.
	/// </summary>
	public int buildId;
	/// <summary>
	/// True while the menu is open; BuildingClick flips it and Update clears it on an outside
	/// press.
	/// </summary>
	private bool isOn = false;
	public Text nameBuild;

	public Image typeBuild;
	public Text txt_TypeBuild;
	public Text txt_Owner;
	public Text txt_NumberPlayer;

	public OnPublicDataCallback onMoveClickCB;
	public OnPublicDataCallback onAtkClickCB;
	public OnPublicDataCallback onMineClickCB;
	public OnPublicDataCallback onShowAtkClickCB;
	public OnPublicDataCallback onFocusClickCB;
	public OnPublicDataCallback onDefClickCB;
	
	private KingdomWarScene mScene;
	/// <summary>
	/// Node handed to every action callback; while it is null the action buttons do nothing.
	/// </summary>
	public Node data;

	public bool isShowFocus;
	public bool isShowDef;
	public bool isShowMove = true;
	public bool isShowAttack = true;

	public Image img_build;
	public Text txt_timeCoundownAtk;
	public TimeStruct timeCountDownAtk;
	public GameObject btn_Check;
	public GameObject btn_Khaithac;
	public GameObject btn_Move;
	public GameObject btn_Attack;

	/// <summary>
	/// Base x offsets of the two panels, pushed apart by the zoom-dependent xDelta in BuildingClick
	/// and Update.
	/// </summary>
	private const float xQuickMenu = 178f;
	private const float xInfo = -188f;

	private bool isFirstUpdateTime = false;
	private bool isFirstUpdateTime2 = false;
	public TimeStruct timeCountDownDefCastle;

	public int indexAttack = 0;
	public Spine.Unity.SkeletonGraphic ani;

	public GameObject focus;

	/// <summary>
	/// Needs Start to have set mScene first, since the open branch reads mScene without a null
	/// check.
	/// </summary>
	public void BuildingClick()
	{
		FindObjectOfType<KingdomWarScene>().ScrollToBuild(buildId, 0.5f);
		if(isOn) {
			// Closing only shrinks the panels to zero scale; they stay active, so the activeSelf
			// checks in Update keep passing afterwards.
			this.transform.SetSiblingIndex(6);
			isOn = false;
			Util.tweenScale(panelQuickMenu.transform,Vector3.zero,0.3f,GoEaseType.BackIn);
			Util.tweenScale(panelInfo.transform, Vector3.zero,0.3f,GoEaseType.BackIn);
			Util.tweenScale(lightObj.transform, Vector3.zero,0.3f,GoEaseType.BackIn);
		} else {
			// Moving the building to the last sibling draws it and its panels above the other
			// buildings while open.
			this.transform.SetAsLastSibling();
			isOn = true;
			// Starting from zero scale lets the tweens below grow the panels from nothing.
			panelQuickMenu.transform.localScale = Vector3.zero;
			panelInfo.transform.localScale = Vector3.zero;

			panelQuickMenu.SetActive(true);
			panelInfo.SetActive(true);
			lightObj.SetActive(true);

			if(mScene.myPosition!=null){
				if(mScene.myNation == mScene.mMap.Nodes[buildId].owner){
					isShowAttack = false;
				}else{
					bool a = false;
					// Attack is offered on a node of another nation only if its id is in the
					// current position's listIDNode.
					for(int i =0;i<mScene.myPosition.listIDNode.Length;i++){
						if(mScene.myPosition.listIDNode[i]==mScene.mMap.Nodes[buildId].id){
							a = true;
							break;
						}
					}
					isShowAttack = a;
				}

				// Move is offered only to a node of the player's own nation that is not the
				// current position.
				if(mScene.myPosition.id == mScene.mMap.Nodes[buildId].id ){
					isShowMove = false;
				}else if(mScene.myNation == mScene.mMap.Nodes[buildId].owner){
					isShowMove = true;
				}else{
					isShowMove = false;
				}

				if(isShowAttack)
				{
					if(mScene.bossClan == 1)
					{
						isShowFocus = true;
					}
					else
					{
						isShowFocus = false;
					}
				}
				else
				{
					isShowFocus = false;

					// With attack hidden, focus can still appear on an enemy node when bossClan is
					// 1 and a neighbour of that node belongs to the player's nation.
					if(mScene.bossClan == 1 && mScene.myNation != mScene.mMap.Nodes[buildId].owner)
					{
						for(int i = 0; i < mScene.mMap.Nodes[buildId].listIDNode.Length; i++)
						{
							// Neighbour ids are used as one-based: id 5 reads Nodes[4].
							if(mScene.mMap.Nodes[mScene.mMap.Nodes[buildId].listIDNode[i]-1].owner == mScene.myNation) 
							{
								isShowFocus = true;
								break;
							}
						}
					}
				}

				// Defend is offered with bossClan 1 wherever moving is possible or on the current
				// position itself.
				if(isShowMove ||  mScene.myPosition.id == mScene.mMap.Nodes[buildId].id) 
				{
					if(mScene.bossClan == 1)
					{
						isShowDef = true;
					}
					else
					{
						isShowDef = false;
					}
				}
				else
				{
					isShowDef = false;
				}
			}else{
				// Without a position, attack and move are hidden; when bossClan is not 1,
				// isShowFocus and isShowDef keep whatever values they had before.
				isShowAttack = false;
				isShowMove = false;
				if(mScene.bossClan == 1)
				{
					if(mScene.myNation == mScene.mMap.Nodes[buildId].owner)
					{
						isShowDef = true;
						isShowFocus = false;
					}
					else
					{
						isShowDef = false;
						isShowFocus = true;
					}
				}
			}

			// Button visibility is applied before the grow tweens start, so hidden buttons never
			// appear mid-animation.
			checkShow();

			// With orthographicSize 852, ratio is 1.5 and xDelta is 25, so the quick menu sits at
			// x 203 and the info panel at x -213; at 568 both stay at their base offsets.
			float ratio = Camera.main.orthographicSize / 568f;
			Vector3 scale = new Vector3(ratio, ratio, 1);
			Vector3 lightScale = new Vector3(1.5f, 1.5f, 1);

			float xDelta = (ratio - 1) * 50f;
			panelQuickMenu.transform.localPosition = new Vector3(xQuickMenu + xDelta, panelQuickMenu.transform.localPosition.y, 0);
			panelInfo.transform.localPosition = new Vector3(xInfo - xDelta, panelQuickMenu.transform.localPosition.y, 0);

			Util.tweenScale(panelQuickMenu.transform, scale, 0.4f, GoEaseType.BackOut);
			Util.tweenScale(panelInfo.transform, scale, 0.4f, GoEaseType.BackOut);
			Util.tweenScale(lightObj.transform, lightScale, 0.4f, GoEaseType.BackOut);
		}
	}

	/// <summary>
	/// Each action handler calls its callback and then BuildingClick, which closes the open menu
	/// because isOn is true.
	/// </summary>
	public void onMoveClick()
	{
		if(onMoveClickCB != null
			&& data != null)
		{
			onMoveClickCB(data);

			BuildingClick();
		}
	}

	public void onFocusClick()
	{
		if(onFocusClickCB != null
			&& data != null)
		{
			onFocusClickCB(data);

			BuildingClick();
		}
	}
	public void onDefClick()
	{
		if(onDefClickCB != null
			&& data != null)
		{
			onDefClickCB(data);

			BuildingClick();
		}
	}
	public void onAtkClick()
	{
		if(onAtkClickCB != null
			&& data != null)
		{
			onAtkClickCB(data);

			BuildingClick();
		}
	}

	public void onMineClick()
	{
		if(onMineClickCB != null
			&& data != null)
		{
			onMineClickCB(data);

			BuildingClick();
		}
	}

	/// <summary>
	/// Unlike the other handlers, this one leaves the menu open.
	/// </summary>
	public void onshowAtkClick()
	{
		if(onShowAtkClickCB!= null
			&& data != null)
		{
			onShowAtkClickCB(data);
		}
	}
	/// <summary>
	/// Maps the four flags to the four buttons.
	/// </summary>
	public void checkShow()
	{
		if(isShowFocus){
			Util.showGo(btn_Check.gameObject);
		}else{
			Util.hideGo(btn_Check.gameObject);
		}

		if(isShowDef){
			Util.showGo(btn_Khaithac.gameObject);
		}else{
			Util.hideGo(btn_Khaithac.gameObject);
		}

		if(isShowMove){
			Util.showGo(btn_Move.gameObject);
		}else{
			Util.hideGo(btn_Move.gameObject);
		}

		if(isShowAttack){
			Util.showGo(btn_Attack.gameObject);
		}else{
			Util.hideGo(btn_Attack.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		// Requires an object named Script that carries KingdomWarScene.
		mScene = GameObject.Find ("Script").GetComponent<KingdomWarScene> ();

		if (ani != null) {
			ani.AnimationState.Complete += AnimationEndListener;
		} 
	}

	public void AnimationEndListener (Spine.TrackEntry track) {
		if (track.ToString ().StartsWith ("Run")) {
		}
	}
	public void startAttack()
	{
		if (ani != null) {
			// Loops track 0 on the animation named animation.
			ani.AnimationState.SetAnimation(0,"animation",true);
		}
	}
	void OnDrawGizmos () {
	}

	/// <summary>
	/// Draws a line from this building to each node connected to its map node when it is selected
	/// in the editor.
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		if(mScene != null){
			Node node = mScene.mMap.Nodes [buildId];
			for (int i = 0; i < node.Connections.Count; i++)
			{
				Gizmos.DrawLine(
					transform.position,
					node.Connections[i].ConnectedNode.mPos
				);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// A held press that lands outside the building and both panels closes the menu.
		if(panelInfo != null &&
			panelQuickMenu != null &&
			panelQuickMenu.activeSelf &&
			panelInfo.activeSelf){
			if(Input.GetMouseButton(0)
				&& !RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.mousePosition, Camera.main)
				&& !RectTransformUtility.RectangleContainsScreenPoint(panelQuickMenu.GetComponent<RectTransform>(), Input.mousePosition, Camera.main) 
				&& !RectTransformUtility.RectangleContainsScreenPoint(panelInfo.GetComponent<RectTransform>(), Input.mousePosition, Camera.main)){
				isOn = false;
				Util.tweenScale(panelQuickMenu.transform,Vector3.zero,0.3f,GoEaseType.BackIn);
				Util.tweenScale(panelInfo.transform, Vector3.zero,0.3f,GoEaseType.BackIn);
				Util.tweenScale(lightObj.transform, Vector3.zero,0.3f,GoEaseType.BackIn);
			}
			else if(isOn == true){
				float ratio = Camera.main.orthographicSize / 568f;
				Vector3 scale = new Vector3(ratio, ratio, 1);
				Vector3 lightScale = new Vector3(1.5f, 1.5f, 1);

				float xDelta = (ratio - 1) * 50f;
				panelQuickMenu.transform.localPosition = new Vector3(xQuickMenu + xDelta, panelQuickMenu.transform.localPosition.y, 0);
				panelInfo.transform.localPosition = new Vector3(xInfo - xDelta, panelQuickMenu.transform.localPosition.y, 0);

				Util.tweenScale(panelQuickMenu.transform, scale, 0.1f, GoEaseType.BackOut);
				Util.tweenScale(panelInfo.transform, scale, 0.1f, GoEaseType.BackOut);
				Util.tweenScale(lightObj.transform, lightScale, 0.1f, GoEaseType.BackOut);
			}
		}
		// Defence countdown: while time remains, it shows the remaining time and subtracts the
		// elapsed time.
		long timePass = Timer.calculatingTimePass(timeCountDownDefCastle.TimeNow);
		if(timePass > 0){
			if(timeCountDownDefCastle.Time >0){
				isFirstUpdateTime = true;
				txt_timeCoundownAtk.text = "Thủ thành còn: " +  Timer.calculatingTimeDisplay(timeCountDownDefCastle.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
				timeCountDownDefCastle -= timePass;
				Util.showGo(txt_timeCoundownAtk.gameObject);
			}
			else if (timeCountDownAtk.Time <= 0){
				Util.hideGo(txt_timeCoundownAtk.gameObject);
			}
		}

		// The protection countdown runs second, so when both are active its text overwrites the
		// defence text on that frame.
		long timePass2 = Timer.calculatingTimePass(timeCountDownAtk.TimeNow);
		if (timePass2 > 0) {
			if (timeCountDownAtk.Time > 0) {
				isFirstUpdateTime2 = true;

				txt_timeCoundownAtk.text = "Thời gian bảo hộ: " + Timer.calculatingTimeDisplay(timeCountDownAtk.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
				timeCountDownAtk -= timePass2;
				Util.showGo(txt_timeCoundownAtk.gameObject);
			} else {
				// The flag is set only while counting, so the home, tower and move status requests
				// are sent once, when protection first reaches zero.
				if (isFirstUpdateTime2) {
					List<pbdson.Action> actionList = new List<pbdson.Action> ();
					actionList.Add (GGHttpRequest.getInstance ().genAction (XConstant.KINGDOMWAR_HOME_STATUS));
					actionList.Add (GGHttpRequest.getInstance ().genAction (XConstant.KINGDOMWAR_TOWER_STATUS));
					actionList.Add (GGHttpRequest.getInstance ().genAction (XConstant.PLAYER_MOVE_STATUS));
					Debug.Log("1>>>>>>");
					if (actionList.Count > 0) {
						GGHttpRequest.Http.sendSomeRequest (actionList);
					}
					isFirstUpdateTime2 = false;
				}
				if(timeCountDownDefCastle.Time <= 0){
					Util.hideGo(txt_timeCoundownAtk.gameObject);
				}
			}


		}
	}

}
