/*
 * Drives the eight-slot arrangement popup. It draws each slot from a slot-to-hero table, lets the
 * player put heroes into open slots or clear them, and shows the bonus percentages the server
 * returns. The Hashtable hash is the shared state: keys 0 to 7 map to -1 for a locked slot, 0 for
 * an empty one, or a hero id. init loads hash from the first stored sub-team string and the
 * bonuses from the second. A slot click stores slotId and opens the hero list, and the chosen hero
 * goes through setHero, which sends the whole table; the reply in ProcessKEvent redraws the bonus
 * icons and writes both arrays back through updateSubTeam.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;
using SimpleJSON;
using System;
using Spine.Unity;
using Spine;
using Stores;

public class PopupBatQuaiScript : GameStateListener {

	public GameObject[] objHero;
	public GameObject[] anim;
	public Image[] stype;
	public Text[] ltype;
	public GameObject objHelp;
	public GameObject objBatquai;
	public Text[] txtBlock;
	public GameObject[] lstStar;
	/// <summary>
	/// Slot picked by the last heroClick call. setHero reads it later, when the hero list's
	/// callback fires, so it must still hold the clicked slot at that time.
	/// </summary>
	int slotId;
    public SkeletonGraphic ani;
    public StarSCript[] lstScriptStar;
    public Image[] lstMahoa;
    public Text[] lstnumMahoa;
    public Text txt_Batquailvl;
    /// <summary>
    /// Keys and values are boxed ints; every read casts back to int.
    /// </summary>
    Hashtable hash = new Hashtable();
    
	public PopupBatQuaiScript () {}

	public void init() {
        GGHttpRequest.getInstance ().getStatusBatquaiTran ();
        ani.AnimationState.SetAnimation(0, "Idle", true);
        // The handler is added on each init call and only reacts to the 'amination' track, which
        // ProcessKEvent starts when bonuses come back.
        ani.AnimationState.Complete += delegate(TrackEntry track) {
            AnimationEndListener(track);
        };
        JSONArray o1 = JSON.Parse (UserModel.getInstance ().subTeam[0]).AsArray;
        JSONArray o2 = JSON.Parse (UserModel.getInstance ().subTeam[1]).AsArray;
        // Every slot starts locked, so slots past the end of the stored array stay locked: with a
        // stored array of 5 entries, slots 5 to 7 keep -1.
        for (int i = 0; i < 8; i++) {
            hash.Add(i, -1);
        }
        for (int i = 0; i < o1.Count; i++) {
            int k = o1[i].AsInt;
            hash[i] = k;
            Debug.Log("VALUE: "+o1[i]);
            resetData(k, i);
            
        }
		int count = -1;
		// o2 holds one percentage per bonus type in type order, so entry i belongs to type i+1: a
		// value of 12 at index 2 shows the type 3 icon labelled 12%. Positive entries fill the
		// icons from the first one, and the first of them hides the help panel.
		for(int i=0; i< o2.Count; i++){
            int k = o2[i].AsInt;
            if (k > 0) {
                count++;
                if (count == 0) {
                    hide (objHelp.transform);
                }
                stype[count].gameObject.SetActive(true);
                stype[count].sprite = getSpriteIcon(i+1);
                ltype[count].text = k +"%";
                ani.AnimationState.SetAnimation(0, "Loop", true);
            }
		}
	}

    public void AnimationEndListener(TrackEntry track)
    {
        // Spine raises Complete each time a looping track ends a cycle; once the 'amination'
        // animation finishes a cycle, Loop replaces it.
        if (track.ToString().StartsWith("amination"))
        {
            ani.AnimationState.SetAnimation(0, "Loop", true);
        }
       
    }

	public void setHero(int heroId){
        // The slot is written first so the scan below sees the new hero under slotId and any old
        // copy under another key.
        hash[slotId] = heroId;
		if (heroId > 0) {
            List<int> idKeyChange = new List<int>();
            // A hero may sit in one slot only. For example, hero 15 is in slot 2 and is chosen for
            // slot 5: slot 5 is redrawn with the hero, and slot 2 is drawn empty and set to 0.
            foreach (int key in hash.Keys) {
                int value = (int)hash[key];
                if (key == slotId && value == heroId) {
                    resetData (heroId, slotId);
                } else if (key != slotId && value == heroId) {
                    hide (_sBorder (key).transform);
                    _2DSItem (key).sprite = Util.createSprite("Images/HomeScene/plus");
                    anim[key].gameObject.SetActive(false);
                    txtBlock[key].gameObject.SetActive(false);
                    lstStar [key].gameObject.SetActive (false);
                    lstMahoa[key].gameObject.SetActive(false);
                    idKeyChange.Add (key);

                }
            }

            // Keys are changed after the foreach, because setting a Hashtable value while
            // enumerating its keys throws.
            foreach(int val in idKeyChange){
                hash [val] = 0;
            }
		
        } else {
			// A heroId of 0 clears the slot; its table entry already holds 0 from the first line.
			hide(_sBorder(slotId).transform);
			_2DSItem(slotId).sprite = Util.createSprite("Images/HomeScene/plus");
			anim[slotId].gameObject.SetActive(false);
			txtBlock[slotId].gameObject.SetActive(false);
            lstMahoa[slotId].gameObject.SetActive(false);
			lstStar [slotId].gameObject.SetActive (false);
		}
        // The full eight-slot table is sent, and the BATQUAI reply handled in ProcessKEvent
        // refreshes the bonuses and the stored arrays.
        GGHttpRequest.getInstance().batquai(hash);

	}

    /// <summary>
    /// Draws one slot from its table value. -1 shows the lock sprite and the level that opens the
    /// slot, 0 shows the plus sprite, and a hero id shows the head, class border and star row, plus
    /// a count badge when starOver is above 0. Values below -1 change nothing.
    /// </summary>
    public void resetData(int value, int index) {
        if (value == -1) {
            hide(_sBorder(index).transform);
            _2DSItem(index).sprite = Util.createSprite("Images/HomeScene/lock");
            int openLvl = GGDataBase.getInstanse().getLvlBQtoSlot(index);
            txtBlock[index].text = "LV" + openLvl;
            txtBlock[index].gameObject.SetActive(true);
                lstMahoa[index].gameObject.SetActive(false);
            anim[index].gameObject.SetActive(false);
                lstStar[index].gameObject.SetActive (false);
        }else if (value == 0){
            hide(_sBorder(index).transform);
            _2DSItem(index).sprite = Util.createSprite("Images/HomeScene/plus");
            txtBlock[index].gameObject.SetActive(false);
                lstMahoa[index].gameObject.SetActive(false);
            anim[index].gameObject.SetActive(false);
                lstStar[index].gameObject.SetActive (false);
        }else if(value > 0){
            show(_sBorder(index).transform);
            HeroModel hero = UserModel.getInstance().getHero(value);
            _2DSItem(index).sprite = Util.getSpriteHeroHead(value);
            _sBorder(index).sprite = Util.getHeroBorder(hero.classType);
            anim[index].gameObject.SetActive(true);
            lstStar[index].gameObject.SetActive (true);
            if(hero.starOver > 0){
                lstMahoa[index].gameObject.SetActive(true);
                lstnumMahoa[index].text = string.Empty + hero.starOver;
            }else{
                lstMahoa[index].gameObject.SetActive(false);
            }
            lstScriptStar[index].init(hero.star);
        }
    }
	/// <summary>
	/// Both helpers look up child objects by path under objHero[index] on each call, so renaming
	/// 'border' or 'BG/item' in the prefab affects every slot.
	/// </summary>
	public Image _sBorder(int index){
		GameObject tmp = objHero[index].transform.Find ("border").gameObject;
		return tmp.GetComponent<Image>();
	}
	public Image _2DSItem(int index){
		GameObject tmp = objHero[index].transform.Find ("BG/item").gameObject;
		return tmp.GetComponent<Image>();
	}


	public void hide(Transform transform){
		transform.gameObject.SetActive (false);
	}
	public void show(Transform transform){
		transform.gameObject.SetActive (true);
	}

	public void showPopupListHero(){
        // Locked slots (-1) never open the list; empty and filled slots do.
        int cardCounter = (int)hash[slotId];
        if (cardCounter > -1) {
             List<int> lstIgnore = new List<int>();
            // The offered list comes from getListHero, which returns heroes that are in battle,
            // already placed in the arrangement, or at level_hero 0.
            List<HeroModel> lstHero = PopupListHeroScript.getListHero(UserModel.getInstance());
			PopupListHeroBatQuai.showYourSelf (lstHero, (object data) => {
				HeroModel hero = (HeroModel)data;
				setHero(hero.id);

			}, () => {
				// The no-data callback clears the slot by sending 0 through setHero.
				setHero(0);
			});
		}else{
            int openLvl = GGDataBase.getInstanse().getLvlBQtoSlot(slotId);
            // The toast depends on the player's level. Below the slot's opening level it names
            // that level; otherwise it says an item is needed to open the slot.
            if (UserModel.getInstance().baseInfo.level < openLvl) {
                Toast.show("Bạn phải đạt level "+ openLvl + " để mở ô bát quái này!",1.5f);
            }else {
                Toast.show("Bạn phải dùng âm dương thạch để mở vị trí này trong Bát quái trận!",1.5f);
            }
        }

	}

    /// <summary>
    /// Writes the current table as an eight-entry JSON array into the first sub-team string and the
    /// server's bonus list into the second, so the next init draws the same state.
    /// </summary>
    public void updateSubTeam(CommonVector comm) {
        JSONArray m1 = new JSONArray();
        for (int i = 0; i < 8; i++)
        {
            int k = (int)hash[i];
            JSONData v = new JSONData(k);
            m1.Add(v);
        }
        UserModel.getInstance().subTeam[0] = m1.ToString();


        JSONArray m2 = new JSONArray();
        for (int i = 0; i < comm.aLong.Count; i++)
        {
            int k = (int)comm.aLong[i];
            JSONData v = new JSONData(k);
            m2.Add(v);
        }
        UserModel.getInstance().subTeam[1] = m2.ToString();
    }

	public override void ProcessKEvent(int eventId, byte[] data) {
		base.ProcessKEvent(eventId,data);
        // Fills the icons the same way as init, but starts the 'amination' track so the Complete
        // handler switches to Loop afterwards.
        if (eventId == XConstant.BATQUAI) {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            int count = -1;
            for (int i = 0; i < comm.aLong.Count; i++)
            {
                int k = (int)comm.aLong[i];
                Debug.Log("VALUE: " + k);
                // This runs once for each entry, and every call writes the same two arrays.
                updateSubTeam(comm);
                if (k > 0)
                {
                    count++;
                    if (count == 0)
                    {
                        hide(objHelp.transform);
                    }
                    // Icons are filled from index 0. Icons past the last filled one are hidden
                    // after the loop.
                    stype[count].gameObject.SetActive(true);
                    stype[count].sprite = getSpriteIcon(i+1);
                    ltype[count].text = k + "%";
                    ani.AnimationState.SetAnimation(0, "amination", true);
                }
            }
            for (int j = count + 1; j < stype.Length; j++)
            {
                hide(stype[j].transform);
            }
            // No positive bonus came back (every icon is hidden above). The help panel is shown
            // again and the animation returns to idle.
            if (count == -1) {
                show(objHelp.transform);
            ani.AnimationState.SetAnimation(0, "Idle", true);
            }

        }else if (eventId == XConstant.STATUS_BATQUAITRAN) {
            ListCommonVector lstComm = GGHttpRequest.parse<ListCommonVector>(data);
            // Only the first vector's first value, the arrangement level, is used here.
            CommonVector comm = lstComm.aVector[0];
            int lvlbatquai = (int)comm.aLong[0];
            txt_Batquailvl.text = "Cấp độ bát quái: " + lvlbatquai;
        } else if (eventId == XConstant.HERO_FULL_INFO) {
            UserData user = GGHttpRequest.parse<UserData>(data);
            // Clears needUpdate on the local model of each hero in the reply, looked up by the id
            // each PbHero carries.
            for (int i = 0; i < user.aHero.Count; i++) {
                PbHero tmpHero = user.aHero[i];
                HeroModel hero = UserModel.getInstance().getHero(tmpHero.heroId);
                hero.needUpdate = false;
            }
        }
	}
	

    /// <summary>
    /// Each heroClick method sets slotId to its slot, 0 to 7, before opening the list; the eight
    /// methods differ only in that number.
    /// </summary>
    public void heroClick0() {
        slotId = 0;
        showPopupListHero();
    }


    public void heroClick1() {
        slotId = 1;
        showPopupListHero();

    }
   

    public void heroClick2() {
        slotId = 2;
        showPopupListHero();

    }
   

    public void heroClick3() {
        slotId = 3;
        showPopupListHero();

    }

   

    public void heroClick4() {
        slotId = 4;
        showPopupListHero();

    }

   

    public void heroClick5() {
        slotId = 5;
        showPopupListHero();
    }

   

    public void heroClick6() {
        slotId = 6;
        showPopupListHero();

    }

    

    public void heroClick7() {
        slotId = 7;
        showPopupListHero();
    }




    /// <summary>
    /// Maps types 1 to 8 to an icon name and returns an empty string for any other value; its type
    /// 4 name differs from the one getSpriteIcon loads.
    /// </summary>
    public string getTypeName(int index) {
		string result = string.Empty;

		switch (index) {
		case 1:
			result = "icon_cong";
			break;
		case 2:
			result = "icon_thu";
			break;
		case 3:
			result = "icon_mau";
			break;
		case 4:
			result = "icon_baokich";
			break;
		case 5:
			result = "icon_phongbao";
			break;
		case 6:
			result = "icon_chinhxac";
			break;
		case 7:
			result = "icon_ne";
			break;
		case 8:
			result = "icon_no";
			break;
		}
		return result;
	}
    /// <summary>
    /// Loads the icon sprite for a bonus type from 1 to 8; any other value falls back to the type 1
    /// icon.
    /// </summary>
    public static Sprite getSpriteIcon(int idType) {
        if (idType == 1)
        {
            return Util.createSprite("Images/Common/Icon/icon_cong");
        }
        else if (idType == 2)
        {
            return Util.createSprite("Images/Common/Icon/icon_thu");
        }
        else if (idType == 3)
        {
            return Util.createSprite("Images/Common/Icon/icon_mau");
        }
        else if (idType == 4)
        {
            return Util.createSprite("Images/Common/Icon/icon_chimang");
        }
        else if (idType == 5)
        {
            return Util.createSprite("Images/Common/Icon/icon_phongbao");
        }
        else if (idType == 6)
        {
            return Util.createSprite("Images/Common/Icon/icon_chinhxac");
        }
        else if (idType == 7)
        {
            return Util.createSprite("Images/Common/Icon/icon_ne");
        }
        else if (idType == 8)
        {
            return Util.createSprite("Images/Common/Icon/icon_no");
        }
        else
        {
           return Util.createSprite("Images/Common/Icon/icon_cong");
        }
    }

    public void help() {
        PopupHelp.showYourself("BÁT QUÁI TRẬN", "-Bạn có thể đưa tướng vào Bát quái trận để kích hoạt Duyên phận của tướng ra trận.\n\n" +
        "-Khi sắp xếp đủ 8 tướng trong Bát quái trận theo những quy luật nhất định, toàn đội sẽ được cộng thêm sức mạnh.\n\n" +
        "-Quy luật này cần tự mình lĩnh ngộ.\n\nTướng càng nhiều sao thì bát quái trận càng mạnh.");
    }

	public void onClose(){
		Destroy (gameObject);
	}

	/// <summary>
	/// init runs in Start, so the fields wired in the scene are read on the popup's first frame.
	/// </summary>
	void Start () {
		init ();
	}

	void Update () {
		
	}
    /// <summary>
    /// Opens the upgrade popup, which requests its own status.
    /// </summary>
    public void upgradeBatquai() {

        PopupUpgradeBatquaiScript.showYourself();
    }
}
