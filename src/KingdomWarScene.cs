/*
 * Runs a map screen for a timed war between nations. Awake loads the map graph. Start binds each
 * building view on the scroll content to a graph node and sends four status requests. Server
 * replies arrive in ProcessKEvent, keyed by event id; they update node ownership, the attack and
 * defence turns, and the marching figures, then redraw the building views. Update runs the local
 * countdowns every frame. While the event is active it also animates scrolling, re-sorts the
 * marching figures and re-sends the four status requests about every ten seconds. Node ids are
 * 1-based: mMap.Nodes and lstBuilding are indexed by id - 1 throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pbdson;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Scene controller; server replies for this screen come in through the ProcessKEvent override.
/// </summary>
public class KingdomWarScene : GameStateListener
{
    public PopupMiniMap popupMini;
    public ScrollRect scrollRectMap;
    /// <summary>
    /// Scroll animation state read by scrollingMap. A positive duration means a scroll is running,
    /// and time counts the seconds spent on it. scrollingMap sets both back to zero when the scroll
    /// ends.
    /// </summary>
    float duration = 0f;
    float time = 0f;
    /// <summary>
    /// Start and end anchored positions of the scroll content for the running scroll. The scroll
    /// methods negate a building's position to get pointTo, so that building is brought to the
    /// content origin.
    /// </summary>
    Vector2 pointFrom;
    Vector2 pointTo;
    public Map mMap;
    public Node myPosition;
    public Solder mySolder;
    public Text statusRoad;
    /// <summary>
    /// Seconds one hop between adjacent nodes takes. Every home-status reply overwrites it with
    /// cm.aLong[7], and all march timings, countdowns and segment durations are derived from it.
    /// Being static, it is shared by every instance of the scene.
    /// </summary>
    public static float timeTotal = 300;
    /// <summary>
    /// Keyed by building order 0, 1, 2… as assigned in fillData, the same index as mMap.Nodes.
    /// refreshfillData loops 0..Count-1, so the keys must stay contiguous from zero.
    /// </summary>
    Dictionary<int, BuildingKingdom> lstBuilding = new Dictionary<int, BuildingKingdom>();
    /// <summary>
    /// Countdown to the next event phase, shown in Txt_TimeKingdom. Home status reloads it and
    /// Update decrements it.
    /// </summary>
    public TimeStruct countDown;
    public Text Txt_TimeKingdom;
    public Text txt_TimeAtk;
    public Text txt_TimeDef;
    public Text txt_NumberAtk;
    public Text txt_NumberDef;
    /// <summary>
    /// Remaining attack and defence turns. When a turn timer has run down and the count is below
    /// 10, Update re-requests home status. The buy handlers zero the timer once the count reaches
    /// 10.
    /// </summary>
    private int numberAtk = 10;
    private int numberDef = 10;
    public TimeStruct countDownDef;
    public TimeStruct countDownAtk;
    List<Solder> lstFriendGuid = new List<Solder>();
    public int pointDaily;
    public int pointSeason;
    /// <summary>
    /// 1-based id of the castle whose focus marker is lit, or 0 when none is. Both
    /// CIVIL_FOCUS_CASTLE and home status compare against it, so only a change toggles markers.
    /// </summary>
    public int focusCastleID;
    public int bossClan;
    /// <summary>
    /// Gold prices for one more attack or defence turn. Home status and the buy replies set them,
    /// buyAtkClick and buyDefClick check the player's gold against them, and the battle popup
    /// receives them.
    /// </summary>
    long feeBuyAtk;
    long feeBuyDef;
    public int myNation;
    /// <summary>
    /// Current-castle id from the previous home-status reply. The own figure is refilled and
    /// restarted only when a moving status reports a different value. It starts at -1, so the first
    /// moving status differs from it.
    /// </summary>
    public int idCastleEnd = -1;
    /// <summary>
    /// The first NOTIFY_KINGDOMWAR reply shows all of its strings; later replies show only the
    /// first string.
    /// </summary>
    bool isFirstNotify = true;
    /// <summary>
    /// Total seconds left on the player's whole march; it is loaded into countdownMove.
    /// </summary>
    float timeMove;
    public TimeStruct countdownMove;
    public Text txt_TimeMove;
    /// <summary>
    /// Cleared after the first home-status reply that carries position data, which also scrolls the
    /// map to the player once.
    /// </summary>
    bool isFirstOpen = true;
    /// <summary>
    /// Castle the battle popup is opened for. The attack clicks and home status set it, and the
    /// BATTLE_STATUS handler reads it.
    /// </summary>
    public static int idCastleAtk;
    public MiniMap miniMap;
    public Text txt_ChatNow;
    public Text txt_Quocgia;
    /// <summary>
    /// Static gate. While true, Update re-sends status requests periodically, BATTLE_STATUS opens
    /// the battle popup, and a castle under attack in home status triggers Battle. The show-attack
    /// click clears it; attack clicks, Battle and a battle result set it again.
    /// </summary>
    public static bool showBattles = true;
    public static bool isUpdateTown = true;
    public GameObject btn_huyHanhquan;
    public Text txt_statusWar;
    public GameObject obj_timeMove;
    /// <summary>
    /// True while home status reports status 1 or 2. Update animates the scroll, sorts figures,
    /// polls and ticks the turn and march timers only while it is set.
    /// </summary>
    bool isEvent = false;
    public Text txt_status;
    public Image iconAvatar;
    /// <summary>
    /// Seconds accumulated toward the next periodic resend (checkUpdate) and the next figure
    /// re-sort (checkSort), each with a 10-second threshold. timeCoundown starts at the threshold,
    /// so the first checkSort call sorts at once. The first resend waits a full period, because
    /// Start has already sent one.
    /// </summary>
    float timeCoundownUPDATE = 0;
    float TIMECHECK = 10;
    float timeCoundown = 10;
    float TIMECHECKUPDATE = 10;
    /// <summary>
    /// Set when the player dismisses a clan-order popup through the other callback passed with it.
    /// After that, home status shows no further clan-order popups.
    /// </summary>
    public bool blockBoss;

    /// <summary>
    /// Parses the map graph in Awake. Unity runs Awake before Start, so mMap.Nodes exists when
    /// Start's fillData indexes it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        mMap = GXMLParser.parseMapKingdom();
    }

    public void searchBuild()
    {
        popupMini.show();
    }

    /// <summary>
    /// Copies one node's state into its building view. Owner 0–3 picks the building sprite and the
    /// owner label; any other owner value leaves both unchanged. Buildings 0–2 use the "root"
    /// sprite variant, the rest use the regular one. The type icon and type label are written only
    /// when isRefesh is false, so refreshes leave them as first set.
    /// </summary>
    public void fillDataBuild(Node node, BuildingKingdom items,bool isRefesh)
    {
        string name = node.name;
        items.nameBuild.text = name;
        int typeBuild = node.typeBuild;
        int owner = node.owner;
        long timecoundownAtk = node.timecoundownAtk;
        long countDownDefCastle = node.timecountdownDef;
        items.timeCountDownAtk = (TimeStruct)timecoundownAtk;
        items.timeCountDownDefCastle = (TimeStruct)countDownDefCastle;
        items.indexAttack = node.indexAttack;
        items.data = node;
        items.txt_NumberPlayer.text = "Đóng quân: " + node.numberPlayer;

        // An attack index of 0 hides the attack animation. Any other value shows it and calls
        // startAttack, which runs again on every refresh while the index stays nonzero.
        if (items.indexAttack == 0)
        {
            Util.hideGo(items.ani.gameObject);
        }
        else
        {
            Util.showGo(items.ani.gameObject);
            items.startAttack();
        }

        if (owner == 0)
        {
            // For buildings 0–2 an unowned castle keeps whatever sprite it already has; only other
            // buildings switch to the default sprite.
            if (items.buildId != 1 && items.buildId != 2 && items.buildId != 0)
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_default");
            items.txt_Owner.text = "Thuộc: ....";
            Util.hideGo(items.obj_Lock);
            Util.hideGo(items.obj_ShowAtk);
        }
        else if (owner == 1)
        {
            if (items.buildId != 1 && items.buildId != 2 && items.buildId != 0)
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_ngo");
            else
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_root_ngo");
            items.txt_Owner.text = "Thuộc: " + UIText.StringColor("Ngô", "red");

            Util.hideGo(items.obj_Lock);
            Util.hideGo(items.obj_ShowAtk);
        }
        else if (owner == 2)
        {
            if (items.buildId != 1 && items.buildId != 2 && items.buildId != 0)
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_nguy");
            else
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_root_nguy");
            items.txt_Owner.text = "Thuộc: " + UIText.StringColor("Ngụy", "blue");

            Util.hideGo(items.obj_Lock);
            Util.hideGo(items.obj_ShowAtk);
        }
        else if (owner == 3)
        {
            if (items.buildId != 1 && items.buildId != 2 && items.buildId != 0)
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_thuc");
            else
                items.img_build.sprite = Util.createSprite("Images/KingdomWar/building/build_root_thuc");
            items.txt_Owner.text = "Thuộc: " + UIText.StringColor("Thục", "green");

            Util.hideGo(items.obj_Lock);
            Util.hideGo(items.obj_ShowAtk);
        }
        // The countdown label stays visible while either the attack or the defence countdown is
        // nonzero.
        if (timecoundownAtk == 0 && countDownDefCastle == 0)
        {
            Util.hideGo(items.txt_timeCoundownAtk.gameObject);
        }
        else
        {
            Util.showGo(items.txt_timeCoundownAtk.gameObject);
        }

        // Building types 0–4 each get an icon and a label. Any other value leaves the type icon as
        // it was.
        if (!isRefesh)
        {
            switch (typeBuild)
            {
                case 0:
                    Util.showGo(items.typeBuild.gameObject);
                    items.typeBuild.sprite = Util.createSprite("Images/KingdomWar/icon/icon_thanh");
                    items.txt_TypeBuild.text = "Thành chính";
                    break;
                case 1:
                    Util.showGo(items.typeBuild.gameObject);
                    items.typeBuild.sprite = Util.createSprite("Images/KingdomWar/icon/ico_thuongnghiep");
                    items.txt_TypeBuild.text = "Thành thương nghiệp";
                    break;
                case 2:
                    Util.showGo(items.typeBuild.gameObject);
                    items.typeBuild.sprite = Util.createSprite("Images/KingdomWar/icon/ico_nongnghiep");
                    items.txt_TypeBuild.text = "Thành nông nghiệp";
                    break;
                case 3:
                    Util.showGo(items.typeBuild.gameObject);
                    items.typeBuild.sprite = Util.createSprite("Images/KingdomWar/icon/ico_congnghiep");
                    items.txt_TypeBuild.text = "Thành công nghiệp";
                    break;
                case 4:
                    Util.showGo(items.typeBuild.gameObject);
                    items.typeBuild.sprite = Util.createSprite("Images/KingdomWar/icon/icon_quansu");
                    items.txt_TypeBuild.text = "Thành quân sự";
                    break;
            }
        }
    }

    /// <summary>
    /// Binds scroll-content children to map nodes by order. Only children that carry
    /// BuildingKingdom advance j, so the k-th building child, ignoring figures and other children,
    /// gets mMap.Nodes[k]. There must be at least as many nodes as building children. Each node's
    /// mPos receives the building's world position, and the click callbacks receive the node as an
    /// object.
    /// </summary>
    public void fillData()
    {
        int childs = scrollRectMap.content.transform.childCount;
        int j = 0;
        // Clearing first lets fillData run again, since Dictionary.Add throws on a key that
        // already exists.
        lstBuilding.Clear();
        for (int i = 0; i < childs; i++)
        {
            BuildingKingdom buildingItem = scrollRectMap.content.transform.GetChild(i).gameObject.GetComponent<BuildingKingdom>();
            if (buildingItem != null)
            {
                buildingItem.buildId = j;
                fillDataBuild(mMap.Nodes[j], buildingItem,false);
                mMap.Nodes[j].mPos = buildingItem.transform.position;
                lstBuilding.Add(j, buildingItem);
                j++;
                buildingItem.onMineClickCB = (object _data2) =>
                {
                    Node data = (Node)_data2;
                    int idCastle = data.id;
                    GGHttpRequest.getInstance().mineKingdomwar(1);
                };
                buildingItem.onAtkClickCB = (object _data2) =>
                {
                    Node data = (Node)_data2;
                    int idCastle = data.id;
                    // The castle id goes into the static idCastleAtk, and showBattles is set, so
                    // the BATTLE_STATUS reply opens the popup for this castle.
                    idCastleAtk = idCastle;
                    showBattles = true;
                    GGHttpRequest.getInstance().getBattleStatus(idCastle);
                };
                buildingItem.onShowAtkClickCB = (object _data2) =>
                {
                    Node data = (Node)_data2;
                    int idCastle = data.id;
                    idCastleAtk = idCastle;
                    // With showBattles false, a BATTLE_STATUS reply opens no popup and Update
                    // stops the periodic resend until something sets the flag again. A request is
                    // sent only for castles with owner 0.
                    showBattles = false;
                    if (data.owner == 0)
                    {
                        GGHttpRequest.getInstance().getBattleStatus(idCastle);
                    }
                };
                // Plans a march from myPosition to the clicked node, with myNation as the search
                // type. Index 0 of the path is the current node and is skipped. For a path 3→5→8
                // the request carries [5, 8]; the server answers with MOVE_KINGDOM.
                buildingItem.onMoveClickCB = (object _data) =>
                    {
                        List<Node> pathMove1 = new List<Node>();
                        List<Node> pathMove2 = new List<Node>();
                        List<Node> pathMove3 = new List<Node>();
                        Node data = (Node)_data;
                        List<Node> lstNode = new List<Node>();
                        lstNode = getAllNode(myPosition, data, myNation);
                        List<long> l = new List<long>();
                        for (int k = 1; k < lstNode.Count; k++)
                        {
                            l.Add(lstNode[k].id);
                            Debug.Log(lstNode[k].id);
                        }

                        Debug.Log("ID CASTLE: " + l.Count);
                        GGHttpRequest.getInstance().movePlayerMe(l);
                    };
                buildingItem.onFocusClickCB = (object _data2) =>
                    {
                        Node data = (Node)_data2;
                        int idCastle = data.id;
                        GGHttpRequest.getInstance().focusKingdomwar(idCastle);
                    };
                buildingItem.onDefClickCB = (object _data2) =>
                    {
                        Node data = (Node)_data2;
                        int idCastle = data.id;
                        GGHttpRequest.getInstance().focusKingdomwar(idCastle);
                    };
            }
        }
    }

    /// <summary>
    /// Redraws every building from its node with isRefesh true, so ownership, counts and timers
    /// change while type icons stay. It runs after tower status has written new values into the
    /// nodes.
    /// </summary>
    public void refreshfillData()
    {
        for (int i = 0; i < lstBuilding.Count; i++)
        {
            BuildingKingdom buildingItem = lstBuilding[i];
            if (buildingItem != null)
            {
                fillDataBuild(mMap.Nodes[buildingItem.buildId], buildingItem,true);
            }
        }
        Debug.Log("REFRESH");
        miniMap.updateData();
    }
    /// <summary>
    /// Builds the four status actions kept in lstActionUpdate, which are re-sent later by
    /// checkUpdate, UpdateStatus and the cancel-move reply. fillData runs before UpdateStatus so
    /// lstBuilding and node positions are ready for the replies' handlers.
    /// </summary>
    void Start()
    {
        iconAvatar.sprite = Util.getSpriteHeroHead(UserModel.getInstance().baseInfo.idAvatar);
        lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_HOME_STATUS, null));
        lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_TOWER_STATUS, null));
        lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.PLAYER_MOVE_STATUS, null));
        lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.NOTIFY_KINGDOMWAR, null));

        fillData();
        UpdateStatus();

    }

    public void AnimationEndListener(Spine.TrackEntry track)
    {
        if (track.ToString().StartsWith("Run"))
        {

        }
    }
    /// <summary>
    /// Each countdown is reduced only when Timer.calculatingTimePass reports a positive number of
    /// whole seconds for it. Frames within the same second leave the countdowns and their texts
    /// unchanged.
    /// </summary>
    void Update()
    {
        long second = Timer.calculatingTimePass(countDown.TimeNow);
        if (second > 0 && countDown.Time > 0)
        {
            countDown -= second;
            this.Txt_TimeKingdom.text = Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
        }
        if (isEvent)
        {

            scrollingMap();
            checkSort();
            if (showBattles)
            {
                checkUpdate();
            }

            long secondMove = Timer.calculatingTimePass(countdownMove.TimeNow);
            if (secondMove > 0 && countdownMove.Time > 0)
            {
                countdownMove -= secondMove;
                txt_TimeMove.text = Timer.calculatingTimeDisplay(countdownMove.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
            }
            // Once the attack timer has reached zero with fewer than 10 turns, every tick that
            // reports elapsed seconds re-requests home status. The reply reloads numberAtk and the
            // timer.
            long secondAtk = Timer.calculatingTimePass(countDownAtk.TimeNow);
            if (secondAtk > 0)
            {
                if (countDownAtk.Time > 0)
                {
                    txt_TimeAtk.text = Timer.calculatingTimeDisplay(countDownAtk.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
                    countDownAtk -= secondAtk;
                }
                else
                {
                    // Update on server when numberAtk < 10
                    if(numberAtk < 10)
                        GGHttpRequest.getInstance().getStatusHomeKingdomWar();
                }
            }
            // Same rule for defence turns, except the timer is decremented before its text is
            // written.
            long secondDef = Timer.calculatingTimePass(countDownDef.TimeNow);
            if (secondDef > 0)
            {
                if (countDownDef.Time > 0)
                {
                    countDownDef -= secondDef;
                    txt_TimeDef.text = Timer.calculatingTimeDisplay(countDownDef.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    // Update on server when numberDef < 10
                    if (numberDef < 10)
                        GGHttpRequest.getInstance().getStatusHomeKingdomWar();
                }
            }

            // Forces a canvas rebuild so this frame's scroll position and timer texts are laid out
            // before rendering.
            Canvas.ForceUpdateCanvases();
        }
    }
    /// <summary>
    /// About every TIMECHECK seconds, re-orders active Solder children by changing their sibling
    /// index; in Unity UI a later sibling draws on top. Figures are split by travel direction.
    /// Up-right and down-left go to group 1; up-left, down-right and purely vertical moves go to
    /// group 2. Group 2 always ends up drawn above group 1.
    /// </summary>
    public void checkSort()
    {
        if (timeCoundown >= TIMECHECK)
        {
            timeCoundown = 0;
            int childs1 = scrollRectMap.content.transform.childCount;

            List<Solder> lstSolderGo1 = new List<Solder>();
            List<Solder> lstSolderGo2 = new List<Solder>();

            List<Solder> lstSolderGoReal = new List<Solder>();
            List<Solder> lstSolderGoReal1 = new List<Solder>();
            for (int i = 0; i < childs1; i++)
            {
                Solder data = scrollRectMap.content.transform.GetChild(i).gameObject.GetComponent<Solder>();
                if (data != null && data.gameObject.activeSelf)
                {
                    // The direction is taken from pointFrom1 and pointTo1. When x is unchanged, an
                    // upward move falls to group 2 and a flat or downward move to group 1.
                    if (data.pointTo1.y > data.pointFrom1.y)
                    {
                        if (data.pointTo1.x > data.pointFrom1.x)
                        {
                            lstSolderGo1.Add(data);
                        }
                        else
                        {
                            lstSolderGo2.Add(data);
                        }
                    }
                    else
                    {
                        if (data.pointTo1.x > data.pointFrom1.x)
                        {
                            lstSolderGo2.Add(data);
                        }
                        else
                        {
                            lstSolderGo1.Add(data);
                        }
                    }
                }
            }
            // Sorted by start y from high to low and moved to the end in that order. The lowest
            // start is drawn last: for starts at y 100 and 50, the figure from 50 ends on top.
            lstSolderGoReal = lstSolderGo1.OrderByDescending(obj => obj.pointFrom1.y).ToList();
            for (int i = 0; i < lstSolderGoReal.Count; i++)
            {
                lstSolderGoReal[i].transform.SetAsLastSibling();
            }

            // Same sort, but walked backward, so in group 2 the highest start is drawn last.
            lstSolderGoReal1 = lstSolderGo2.OrderByDescending(obj => obj.pointFrom1.y).ToList();
            for (int i = lstSolderGoReal1.Count - 1; i >= 0; i--)
            {
                lstSolderGoReal1[i].transform.SetAsLastSibling();
            }
        }
        else
        {
            timeCoundown += Time.deltaTime;
        }
    }
    /// <summary>
    /// Accumulates frame time and re-sends the four status requests once TIMECHECKUPDATE seconds
    /// have built up. The sending frame resets the counter without adding its own delta, so the
    /// period is slightly over ten seconds.
    /// </summary>
    public void checkUpdate()
    {
        if (timeCoundownUPDATE >= TIMECHECKUPDATE)
        {
            timeCoundownUPDATE = 0;
            GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);
            
        }
        else
        {
            timeCoundownUPDATE += Time.deltaTime;
        }
    }
    /// <summary>
    /// Builds and shows another player's marching figure. countdown is the seconds left on the hop
    /// and totaltime the full hop time. The first two path nodes form the hop in progress, which
    /// starts from the figure's interpolated current point. pathMove2, from the second node on,
    /// contributes its full legs. The figure appears only if at least two points result; with fewer
    /// than two path nodes only a log line is written.
    /// </summary>
    public void MoveOtherSolder(string name,Node nodeFrom, Node nodeTo, int type,float countdown,float totaltime)
    {
        List<Node> pathMove1 = new List<Node>();
        List<Node> pathMove2 = new List<Node>();
        List<Node> lstNode = new List<Node>();
        lstNode = getAllNode(nodeFrom, nodeTo, type);
        if (lstNode.Count >= 2)
        {
            for (int i = 0; i < 2; i++)
            {
                pathMove1.Add(lstNode[i]);
            }
            for (int i = 1; i < lstNode.Count; i++)
            {
                pathMove2.Add(lstNode[i]);
            }
            // The point and time lists line up index for index: each time is the duration of the
            // leg that starts at the point with the same index.
            List<float> lstFloatPosition = getListTimeNode(pathMove1, countdown, totaltime);
            List<Vector2> lstVector21 = getListPointNode(pathMove1, countdown, totaltime);

            Vector2 currentPostition = getCurrentPoint(pathMove1, countdown, totaltime);
            float currentTime = getCurrentTime(pathMove1, countdown, totaltime);
            List<float> lstfloatTime = new List<float>();
            List<Vector2> lstVectorPoint = new List<Vector2>();
            lstfloatTime.Add(currentTime);
            lstVectorPoint.Add(currentPostition);
            for (int i = 0; i < lstFloatPosition.Count; i++)
            {
                lstfloatTime.Add(lstFloatPosition[i]);
            }
            for (int i = 0; i < lstVector21.Count; i++)
            {
                lstVectorPoint.Add(lstVector21[i]);
            }
            // For the first node of pathMove2, the lookup searches for an object named "id_id";
            // when none exists, that node adds nothing.
            List<float> lstFloatPosition1 = getTimetoListNode(pathMove2);
            List<Vector2> lstVector22 = getPointtoListNode(pathMove2);
            for (int i = 0; i < lstFloatPosition1.Count; i++)
            {
                lstfloatTime.Add(lstFloatPosition1[i]);
            }
            for (int i = 0; i < lstVector22.Count; i++)
            {
                lstVectorPoint.Add(lstVector22[i]);
            }

            if (lstVectorPoint.Count >= 2)
            {
                Solder.showYourself(myNation,name, lstVectorPoint, lstfloatTime);
            }
        }
        else
        {
            Debug.Log("PLAY2");
        }
    }

    /// <summary>
    /// Locates a figure on a hop from elapsed seconds (timeTotal - timeCoundown). Leg durations are
    /// summed until the sum reaches the elapsed time, and i counts the legs consumed. Leg i-1 joins
    /// points i-1 and i, and the position between them is weighted by the time spent in and the
    /// time left on that leg. Example: a 10 s leg from (0,0) to (100,0) with 4 s elapsed gives
    /// total 10, time2 6, time 4, so x = (4·100 + 6·0)/10 = 40.
    /// </summary>
    public Vector2 getCurrentPoint(List<Node> lstNode, float timeCoundown, float timeTotal)
    {
        List<Vector2> lstPointNode = getPointtoListNode(lstNode);
        List<float> lstFloatNode = new List<float>();
        List<float> lstFloatNode1 = new List<float>();
        lstFloatNode = getTimetoListNode(lstNode);
        int i = 0;
        float total = 0;
        // A countdown larger than timeTotal makes this negative, so no leg is consumed and the
        // first point is returned.
        float timeRealRun = timeTotal - timeCoundown;
        for (int j = 0; j < lstFloatNode.Count; j++)
        {
            if (total < timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else if (total == timeRealRun)
            {
                // With zero elapsed, a sum of zero consumes nothing and the figure stays at the
                // first point. Any other exact match moves on to the next leg.
                if (timeRealRun == 0 )
                {
                }
                else
                {
                    total += lstFloatNode[j];
                    i++;
                }
            }
            else
            {
                break;
            }
        }
        Vector2 point = new Vector2();
        // An empty point list returns the zero vector. Running past the last leg returns the final
        // point.
        if (lstPointNode.Count > 0)
        {
            if (i != 0)
            {
                if (i >= lstFloatNode.Count)
                {
                    point = lstPointNode[i - 1];
                }
                else
                {
                    // time2 is the time left on leg i-1 and time the time already spent on it.
                    // Their sum equals the leg's duration, which is the divisor.
                    float time2 = total - timeRealRun;
                    float time = lstFloatNode[i - 1] - time2;
                    Vector2 point1 = lstPointNode[i - 1];
                    Vector2 point2 = lstPointNode[i];
                    float x = (((time) * point2.x) + ((time2) * point1.x)) / (time2 + time);
                    float y = (((time) * point2.y) + ((time2) * point1.y)) / (time2 + time);
                    point = new Vector2(x, y);
                }
            }
            else
            {
                float time = timeRealRun;
                float time2 = timeTotal;
                Vector2 point1 = lstPointNode[i];
                Vector2 point2 = lstPointNode[i];
                point = lstPointNode[i];
            }
        }
        return point;
    }
    /// <summary>
    /// Returns the seconds left on the leg the figure is in, using the same walk as
    /// getCurrentPoint. In the 10 s example with 4 s elapsed this gives 6. When no leg is consumed
    /// the result is 0. Unlike getCurrentPoint, an exact match at zero elapsed consumes the first
    /// leg.
    /// </summary>
    public float getCurrentTime(List<Node> lstNode, float timeCoundown, float timeTotal)
    {
        List<float> lstFloatNode = new List<float>();
        lstFloatNode = getTimetoListNode(lstNode);
        int i = 0;
        float total = 0;
        float timeRealRun = timeTotal - timeCoundown;
        for (int j = 0; j < lstFloatNode.Count; j++)
        {
            if (total < timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else if (total == timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else
            {
                break;
            }
        }
        float time;
        if (i != 0)
        {
            time = total - timeRealRun;
        }
        else
        {
            time = 0f;
        }
        return time;
    }
    /// <summary>
    /// Callers treat the result as the path in travel order starting at Nodefrom: they skip or pair
    /// index 0 as the current node.
    /// </summary>
    public List<Node> getAllNode(Node Nodefrom, Node Nodeto, int type)
    {
        PathFinding path = new PathFinding(this.mMap, Nodefrom, Nodeto, type);
        List<Node> lstNode = path.GetShortestPathAstart();
        path.resetFinding();
        return lstNode;
    }
    /// <summary>
    /// Walks the legs like getCurrentTime but does not stop. Once the sum passes the elapsed time,
    /// every later duration is collected, giving the legs after the one in progress. Example:
    /// durations [10, 10, 1] with 4 s elapsed yield [10, 1].
    /// </summary>
    public List<float> getListTimeNode(List<Node> lstNode, float timeCoundown, float timeTotal)
    {
        List<float> lstFloatNode = new List<float>();
        List<float> lstFloatNode1 = new List<float>();
        lstFloatNode = getTimetoListNode(lstNode);
        int i = 0;
        float total = 0;
        float timeRealRun = timeTotal - timeCoundown;
        for (int j = 0; j < lstFloatNode.Count; j++)
        {
            if (total < timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else if (total == timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else
            {
                lstFloatNode1.Add(lstFloatNode[j]);
            }
        }
        return lstFloatNode1;
    }
    /// <summary>
    /// Returns the points from index i on, where i is the number of legs consumed as in
    /// getListTimeNode. With one leg consumed it starts at point 1, the far end of the leg in
    /// progress, so it pairs with getListTimeNode's durations.
    /// </summary>
    public List<Vector2> getListPointNode(List<Node> lstNode, float timeCoundown, float timeTotal)
    {
        List<float> lstFloatNode = new List<float>();
        List<Vector2> lstPointNode = new List<Vector2>();
        List<Vector2> lstPointNode1 = new List<Vector2>();
        lstFloatNode = getTimetoListNode(lstNode);
        lstPointNode = getPointtoListNode(lstNode);
        int i = 0;
        float total = 0;

        float timeRealRun = timeTotal - timeCoundown;
        for (int j = 0; j < lstFloatNode.Count; j++)
        {
            if (total < timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
            else if (total == timeRealRun)
            {
                total += lstFloatNode[j];
                i++;
            }
        }

        // With no leg consumed, the whole point list is returned, starting at the first point.
        for (int j = i; j < lstPointNode.Count; j++)
        {
            lstPointNode1.Add(lstPointNode[j]);
        }
        return lstPointNode1;
    }
    /// <summary>
    /// For each consecutive node pair it finds a PathEditor object named "from_to"; failing that,
    /// "to_from" is read with its points reversed. Pairs with neither add nothing. The hop time
    /// timeTotal is split across the path's legs in proportion to their lengths. Example: points
    /// (0,0), (30,40), (30,100) give lengths 50 and 60; with 300 s that is about 136.4 s and 163.6
    /// s. A trailing 1 is appended so the list has one entry per path point, matching
    /// getPointtoListNode.
    /// </summary>
    public List<float> getTimetoListNode(List<Node> lstNode)
    {
        List<Vector2> lstPoint = new List<Vector2>();
        List<float> lstFloatPosition = new List<float>();
        int idCurrnetNode = lstNode[0].id;
        for (int i = 0; i < lstNode.Count; i++)
        {
            // On the first iteration both ids are the same node, so only an object named "id_id"
            // would match.
            GameObject obj = GameObject.Find(idCurrnetNode + "_" + lstNode[i].id);
            if (obj == null)
            {
                obj = GameObject.Find(lstNode[i].id + "_" + idCurrnetNode);
                if (obj != null)
                {
                    PathEditor path = obj.GetComponent<PathEditor>();
                    List<Vector2> lstPosition = new List<Vector2>();
                    for (int j = path.path_objs.Count - 1; j >= 0; j--)
                    {
                        lstPoint.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                        lstPosition.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                    }

                    float totalLeng = 0;
                    float lengPath = 0;
                    List<float> lstLeng = new List<float>();
                    for (int k = 0; k < lstPosition.Count - 1; k++)
                    {
                        lengPath = Mathf.Sqrt(Mathf.Pow(lstPosition[k + 1].x - lstPosition[k].x, 2) + Mathf.Pow(lstPosition[k + 1].y - lstPosition[k].y, 2));
                        lstLeng.Add(lengPath);
                        totalLeng += lengPath;
                    }
                    // A path whose points all coincide has a total length of 0, which this ratio
                    // divides by.
                    float timeCountDownMove = timeTotal;
                    for (int j = 0; j < lstLeng.Count; j++)
                    {
                        float time = timeCountDownMove * (lstLeng[j] / totalLeng);
                        lstFloatPosition.Add(time);
                    }
                    // The trailing 1 gives the path's last point an entry of its own, keeping the
                    // durations aligned with the point list.
                    lstFloatPosition.Add(1f);
                }
            }
            else
            {
                PathEditor path = obj.GetComponent<PathEditor>();
                List<Vector2> lstPosition = new List<Vector2>();
                for (int j = 0; j < path.path_objs.Count; j++)
                {
                    lstPoint.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                    lstPosition.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                }
                float totalLeng = 0;
                float lengPath = 0;
                List<float> lstLeng = new List<float>();
                for (int k = 0; k < lstPosition.Count - 1; k++)
                {
                    lengPath = Mathf.Sqrt(Mathf.Pow(lstPosition[k + 1].x - lstPosition[k].x, 2) + Mathf.Pow(lstPosition[k + 1].y - lstPosition[k].y, 2));
                    lstLeng.Add(lengPath);
                    totalLeng += lengPath;
                }
                float timeCountDownMove = timeTotal;
                for (int j = 0; j < lstLeng.Count; j++)
                {
                    float time = timeCountDownMove * (lstLeng[j] / totalLeng);
                    lstFloatPosition.Add(time);
                }
                lstFloatPosition.Add(1f);
            }
            idCurrnetNode = lstNode[i].id;
        }
        return lstFloatPosition;
    }

    /// <summary>
    /// Collects the anchored positions of the same PathEditor objects in the same order and
    /// direction as getTimetoListNode, so index k in both lists refers to the same point.
    /// </summary>
    public List<Vector2> getPointtoListNode(List<Node> lstNode)
    {
        List<Vector2> lstPoint = new List<Vector2>();
        List<float> lstFloatPosition = new List<float>();
        int idCurrnetNode = lstNode[0].id;
        for (int i = 0; i < lstNode.Count; i++)
        {
            GameObject obj = GameObject.Find(idCurrnetNode + "_" + lstNode[i].id);
            if (obj == null)
            {
                obj = GameObject.Find(lstNode[i].id + "_" + idCurrnetNode);
                if (obj != null)
                {
                    PathEditor path = obj.GetComponent<PathEditor>();
                    for (int j = path.path_objs.Count - 1; j >= 0; j--)
                    {
                        lstPoint.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                    }
                }
            }
            else
            {
                PathEditor path = obj.GetComponent<PathEditor>();
                for (int j = 0; j < path.path_objs.Count; j++)
                {
                    lstPoint.Add(path.path_objs[j].GetComponent<RectTransform>().anchoredPosition);
                }
            }
            idCurrnetNode = lstNode[i].id;
        }
        return lstPoint;
    }
    
    /// <summary>
    /// Shows a figure under the user's username along the whole shortest path from its first node,
    /// using search type 0 and full leg times with no elapsed-time offset.
    /// </summary>
    public void moveClick(Node nodeFrom, Node nodes)
    {
        List<Vector2> lstPoint = new List<Vector2>();
        List<float> lstFloatPosition = new List<float>();
        PathFinding path = new PathFinding(this.mMap, nodeFrom, nodes, 0);
        List<Node> lstNode = path.GetShortestPathAstart();
        lstPoint = getPointtoListNode(lstNode);
        lstFloatPosition = getTimetoListNode(lstNode);
        path.resetFinding();
        string name = UserModel.User.baseInfo.username;
        Solder.showYourself(myNation, name, lstPoint, lstFloatPosition);
    }

    public void chatPopupClick()
    {
        PopupChatKingdomWarScript.ShowYoursefl(null);
    }
    /// <summary>
    /// The help text is cached in UserModel by the KINGDOMWAR_HELP reply, so the request is sent
    /// only while the cache is empty.
    /// </summary>
    public void helpClick()
    {
        if (UserModel.getInstance().helpKingDomWar.Equals(string.Empty))
        {
            GGHttpRequest.getInstance().getHelpKingdomWar();
        }
        else
        {
            PopupHelp.showYourself("Hướng dẫn Quốc chiến", UserModel.getInstance().helpKingDomWar);
        }

    }

    public void backScene()
    {
        LoadScene("HomeScene",false);
    }

    public void missionClick()
    {
        PopupMissionKingdomWarScript.showYourself();
    }

    public void dantran()
    {
        PopupChangeHeroKingofWarScript.showYourself();
    }

    public void chucquanClick()
    {
        PopupArchiveScript.showYourself();
    }

    public void rankClick()
    {
        PopupRankKingdomWarScript.showYourself(myNation);
    }
    public void rewardClick()
    {
        PopupAwardKingdomWarScript.showYourself();
    }
    //btn mua
    public void buyAtkClick()
    {
        // Gold is checked on the client before the confirm popup opens. The BUY_ATK_KINGDOMWAR
        // reply brings back the new gold, the turn count and the next price.
        if (UserModel.User.baseInfo.gold >= feeBuyAtk)
        {
            PopupConfirm.showYourSelf("Bạn muốn mua lượt tấn công với " + UIText.StringColor(feeBuyAtk + " vàng", "yellow") + " không?", "Đồng ý", "Hủy", (object a) =>
            {
                GGHttpRequest.getInstance().buyAtkKingdomwar();
            }, null, null, null);
        }
        else
        {
            Toast.show("Không đủ Vàng để mua lượt tấn công!", 1.5f);
        }
    }
    public void buyDefClick()
    {
        if (UserModel.User.baseInfo.gold >= feeBuyDef)
        {
            PopupConfirm.showYourSelf("Bạn muốn mua lượt phòng thủ với " + UIText.StringColor(feeBuyDef + " vàng", "yellow") + " không?", "Đồng ý", "Hủy", (object a) =>
            {
                GGHttpRequest.getInstance().buyDefKingdomwar();
            }, null, null, null);
        }
        else
        {
            Toast.show("Không đủ Vàng để mua lượt phòng thủ!", 1.5f);
        }
    }

    public void cancelGoClick()
    {
        GGHttpRequest.getInstance().cancelPlayerMove();
    }

    /// <summary>
    /// A visible own figure means a march is in progress, so the map scrolls to the figure;
    /// otherwise it scrolls to the building of myPosition. myPosition must already be set by a
    /// home-status or cancel reply.
    /// </summary>
    public void MyPositionClick()
    {
        if (mySolder.gameObject.activeSelf)
        {
            scrollingMapToPoint(mySolder.GetComponent<RectTransform>().anchoredPosition);
        }
        else
        {

            scrollingMapToPoint(lstBuilding[myPosition.id - 1].GetComponent<RectTransform>().anchoredPosition);
        }
    }
    /// <summary>
    /// Takes a 1-based castle id, unlike ScrollToBuild, which takes the 0-based lstBuilding key.
    /// </summary>
    public void scrollToBuild(int id)
    {
        scrollingMapToPoint(lstBuilding[id - 1].GetComponent<RectTransform>().anchoredPosition);
    }
    /// <summary>
    /// Starts a 0.3 s scroll that scrollingMap animates from the content's current position. The
    /// point is negated because the content moves opposite to the spot that should come into view.
    /// </summary>
    public void scrollingMapToPoint(Vector2 pointTo)
    {
        pointFrom = scrollRectMap.content.anchoredPosition;
        this.pointTo = -pointTo;

        duration = .3f;
    }
    /// <summary>
    /// BuildID is the 0-based lstBuilding key. The scroll runs only when duration is positive,
    /// since scrollingMap skips a zero duration.
    /// </summary>
    public void ScrollToBuild(int BuildID, float duration = 0)
    {
        pointFrom = scrollRectMap.content.anchoredPosition;
        pointTo = -lstBuilding[BuildID].GetComponent<RectTransform>().anchoredPosition;
        this.duration = duration;
    }
    /// <summary>
    /// Called from Update only while isEvent is true. It moves the content linearly from pointFrom
    /// to pointTo over duration seconds. time is advanced after the lerp, so the first frame sits
    /// at the start point.
    /// </summary>
    private void scrollingMap()
    {
        if (this.duration > 0f)
        {
            this.scrollRectMap.content.anchoredPosition = Vector2.Lerp(this.pointFrom, this.pointTo, this.time / this.duration);
            // The normalized positions are clamped after every step, so the scroll never leaves
            // the content's bounds even when the target lies past an edge.
            this.scrollRectMap.horizontalNormalizedPosition = Mathf.Clamp(this.scrollRectMap.horizontalNormalizedPosition, 0f, 1f);
            this.scrollRectMap.verticalNormalizedPosition = Mathf.Clamp(this.scrollRectMap.verticalNormalizedPosition, 0f, 1f);
            this.time += Time.deltaTime;
            if (this.time >= this.duration)
            {
                this.scrollRectMap.content.anchoredPosition = this.pointTo;
                this.scrollRectMap.horizontalNormalizedPosition = Mathf.Clamp(this.scrollRectMap.horizontalNormalizedPosition, 0f, 1f);
                this.scrollRectMap.verticalNormalizedPosition = Mathf.Clamp(this.scrollRectMap.verticalNormalizedPosition, 0f, 1f);
                this.duration = 0f;
                this.time = 0f;
                // Zeroing the velocity keeps the ScrollRect's inertia from carrying the content
                // past the snapped target.
                this.scrollRectMap.velocity = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// The four status actions built in Start. One batch of them is sent by UpdateStatus,
    /// checkUpdate and the cancel-move reply.
    /// </summary>
    List<pbdson.Action> lstActionUpdate = new List<pbdson.Action>();
    public void UpdateStatus()
    {
        GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);
    }

    public void Battle(int idCastle)
    {
        showBattles = true;
        GGHttpRequest.getInstance().getBattleStatus(idCastle);
    }
    /// <summary>
    /// Dispatches a server reply by event id after the base class handles it. Each branch parses
    /// its payload and indexes nodes and buildings by id - 1.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        // aLong[0] is the new focus castle id, and 0 clears the focus. Moving the focus from 4 to
        // 7 turns off lstBuilding[3] and lights lstBuilding[6].
        if (eventId == XConstant.CIVIL_FOCUS_CASTLE)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            int castleID = (int)cm.aLong[0];
            Debug.Log(castleID+" "+ focusCastleID);
            if (castleID != focusCastleID)
            {
                if (focusCastleID != 0)
                {
                    lstBuilding[focusCastleID - 1].focus.SetActive(false);
                }
                focusCastleID = castleID;
                if (focusCastleID != 0)
                {
                    lstBuilding[focusCastleID - 1].focus.SetActive(true);
                }
            }
        }
        else if (eventId == XConstant.KINGDOMWAR_HOME_STATUS)
        {
            // Needs at least five vectors; a shorter reply is ignored. In aVector[0], aLong holds
            // status, phase seconds, nation, attack price, defence price, castle under attack,
            // nation-change flag and hop seconds. aVector[1] holds the turn counts and timers,
            // aVector[2] the player's route, aVector[3] the latest chat, and aVector[4] the daily
            // and season points, the focus castle and bossClan.
            ListCommonVector cmLst = GGHttpRequest.parse<ListCommonVector>(data);
            if (cmLst.aVector.Count >= 5)
            {
                CommonVector cm = cmLst.aVector[0];
                CommonVector cm2 = cmLst.aVector[1];
                CommonVector cm3 = cmLst.aVector[2];
                CommonVector cm4 = cmLst.aVector[3];
                CommonVector cm5 = cmLst.aVector[4];
                pointDaily = (int)cm5.aLong[0];
                pointSeason = (int)cm5.aLong[1];
                int focusCastle = (int)cm5.aLong[2];
                bossClan = (int)cm5.aLong[3];
                int status = (int)cm.aLong[0];
                myNation = (int)cm.aLong[2];
                if (cm4.aString.Count > 1)
                {
                    string name = cm4.aString[0];
                    string message = cm4.aString[1];
                    txt_ChatNow.text = name + ": " + message;
                }
                float time = cm.aLong[1];
                countDown = (TimeStruct)((long)time);

                // Status 0 stops the event-only work in Update; statuses 1 and 2 enable it. Any
                // other value leaves the texts and isEvent unchanged.
                if (status == 0)
                {
                    txt_statusWar.text = "Chưa diễn ra sự kiện...";
                    txt_status.text = "Bắt đầu sau:";
                    isEvent = false;
                }
                else if (status == 1)
                {
                    txt_statusWar.text = "Đang chiến tranh...";
                    txt_status.text = "Kết thúc sau:";
                    isEvent = true;
                }
                else if (status == 2)
                {
                    txt_statusWar.text = "Chuẩn bị chiến tranh...";
                    statusRoad.text = "Ngưng chiến...";
                    txt_status.text = "Ngưng chiến:";
                    isEvent = true;
                }
                if (time >= 0)
                {
                    if (countDown.Time > 0)
                    {
                        Txt_TimeKingdom.text = Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
                    }
                }
                
                // Nations other than 2 and 3 fall back to the first name.
                string nameQG = "Ngô Quốc";
                if (myNation == 1)
                {
                    nameQG = "Ngô Quốc";
                }
                else if (myNation == 2)
                {
                    nameQG = "Ngụy Quốc";
                }
                else if(myNation == 3)
                {
                    nameQG = "Thục Quốc";
                }

                txt_Quocgia.text = nameQG;

                feeBuyAtk = cm.aLong[3];
                feeBuyDef = cm.aLong[4];
                int idCastleAtks = (int)cm.aLong[5];
                idCastleAtk = idCastleAtks;
                int changeCity = (int)cm.aLong[6];
                // timeTotal is replaced here, before the route timing below uses it.
                timeTotal = (int)cm.aLong[7];

                // The popup only informs the player of the reassigned nation; its confirm callback
                // does nothing.
                if (changeCity == 1)
                {
                    string changNation = "Ngô";
                    if (myNation == 1)
                    {
                        changNation = "Ngô";
                    }
                    else if (myNation == 2)
                    {
                        changNation = "Ngụy";
                    }
                    else if (myNation == 3)
                    {
                        changNation = "Thục";
                    }
                    PopupConfirm.showYourSelf("Bạn được sắp xếp vào nước " + changNation + ".", "Đồng ý", "Hủy", (object a1) =>
                    {

                    }, null, null, null);
                }
                float percentMoveBattle = cm2.aLong[1];
                numberAtk = (int)cm2.aLong[2];
                float countdownAtk = (int)cm2.aLong[3];
                numberDef = (int)cm2.aLong[4];
                float countdownDef = (int)cm2.aLong[5];

                Debug.Log("Battle: " + idCastleAtks +"|"+showBattles);
                // When the server reports a castle under attack and showBattles is on, Battle is
                // called, and the BATTLE_STATUS reply then opens the battle popup.
                if (idCastleAtks > 0 && showBattles)
                {
                    Battle(idCastleAtks);
                }
                txt_NumberAtk.text = "" + numberAtk;
                txt_NumberDef.text = "" + numberDef;
                countDownAtk = (TimeStruct)((long)countdownAtk);
                // Only a positive countdown is written to the text; zero or negative leaves the
                // previous text.
                if (countdownAtk >= 0)
                {
                    if (countDownAtk.Time > 0)
                    {
                        txt_TimeAtk.text = Timer.calculatingTimeDisplay(countDownAtk.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
                    }
                }

                countDownDef = (TimeStruct)((long)countdownDef);
                if (countdownDef >= 0)
                {
                    if (countDownDef.Time > 0)
                    {
                        txt_TimeDef.text = Timer.calculatingTimeDisplay(countDownDef.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
                    }
                }
                Debug.Log("Count ================== "+cm3.aLong.Count);
                // The route vector holds the current node id, the next node id (0 when not
                // moving), the percent of the hop done and any further node ids. It needs at least
                // three values. All "my position" markers are hidden first, and the branch below
                // re-shows one only when the player is stationary.
                if (cm3.aLong.Count >= 3)
                {
                    int currentIndex = (int)cm3.aLong[0];
                    for (int i = 0; i < lstBuilding.Count; i++)
                    {
                        Util.hideGo(lstBuilding[i].obj_FocusMyPos);
                    }
                    int goIndex = (int)cm3.aLong[1];
                    float percentMove = cm3.aLong[2];

                    Node temp = mMap.Nodes[currentIndex-1];

                    int idCastleEnd = 0;
                    Debug.Log(goIndex);
                    // Stationary: the current node becomes myPosition, its marker is shown, and
                    // the march button, timer and figure are hidden.
                    if (goIndex == 0)
                    {
                        statusRoad.text = "Đang ở thành: " + mMap.Nodes[currentIndex - 1].name;
                        myPosition = mMap.Nodes[currentIndex - 1];
                        Util.showGo(lstBuilding[myPosition.id - 1].obj_FocusMyPos);
                        Util.hideGo(mySolder.gameObject);
                        Util.hideGo(btn_huyHanhquan.gameObject);
                        Util.hideGo(obj_timeMove.gameObject);
                        idCastleEnd = mMap.Nodes[currentIndex - 1].id;
                    }
                    else
                    {
                        Util.showGo(btn_huyHanhquan.gameObject);
                        Util.showGo(obj_timeMove.gameObject);
                        Node temp1 = mMap.Nodes[goIndex - 1];
                        string road = string.Empty;
                        road = mMap.Nodes[currentIndex - 1].name + ">";

                        // count is the number of nodes after the next one. For current A, next B
                        // and rest [C, D], the road reads "A>B>C>D".
                        int count = cm3.aLong.Count - 3;
                        if (count == 0)
                        {
                            road += temp1.name;
                        }
                        else
                        {
                            road += temp1.name + ">";
                        }
                        for (int i = 3; i < cm3.aLong.Count; i++)
                        {
                            int index = (int)cm3.aLong[i];
                            if (i == cm3.aLong.Count - 1)
                            {
                                road += mMap.Nodes[index - 1].name;
                            }
                            else
                            {
                                road += mMap.Nodes[index - 1].name + ">";
                            }
                            Debug.Log("ROAD: " + road);
                        }
                        idCastleEnd = mMap.Nodes[currentIndex - 1].id;
                        if (percentMove != 0 && goIndex != 0)
                        {
                            // Remaining march time is the full hops still ahead plus the
                            // unfinished part of this one. With timeTotal 300, count 2 and 40%
                            // done: 2·300 + 60·300/100 = 780 s. At 0% the march countdown is left
                            // unchanged.
                            timeMove = count* timeTotal + (((100) - percentMove) * timeTotal) / 100;
                            countdownMove = (TimeStruct)((long)timeMove);
                        }
                        string road1 = road;
                        // A road longer than 40 characters is shortened to first>second>...>last.
                        if (road.Length > 40)
                        {
                            string[] roadArr = road.Split('>');
                            road1 = roadArr[0] + ">" + roadArr[1] + ">...>" + roadArr[roadArr.Length - 1];
                        }
                        statusRoad.text = road1;
                        Util.showGo(mySolder.gameObject);


                        // The own figure is animated only on the hop in progress. The countdown
                        // passed is the time left on it: 40% of a 300 s hop leaves 180 s.
                        List<Node> lstNode = new List<Node>();
                        List<float> lstFloat = new List<float>();
                        List<Vector2> lstPoint = new List<Vector2>();
                        lstNode.Add(temp);
                        lstNode.Add(temp1);
                        List<float> lstFloatNode = getListTimeNode(lstNode, timeTotal - timeTotal * percentMove / 100, timeTotal);
                        List<Vector2> lstPointNode = getListPointNode(lstNode, timeTotal - timeTotal * percentMove / 100, timeTotal);
                        Vector2 currentPostition = getCurrentPoint(lstNode, timeTotal - timeTotal * percentMove / 100, timeTotal);
                        float currentTime = getCurrentTime(lstNode, timeTotal - timeTotal * percentMove / 100, timeTotal);
                        lstFloat.Add(currentTime);
                        lstPoint.Add(currentPostition);
                        for (int i = 0; i < lstFloatNode.Count; i++)
                        {
                            lstFloat.Add(lstFloatNode[i]);
                        }
                        for (int i = 0; i < lstPointNode.Count; i++)
                        {
                            lstPoint.Add(lstPointNode[i]);
                        }

                        if (lstPoint.Count > 1)
                        {
                            string name = UserModel.User.baseInfo.screenname;
                            // idCastleEnd holds the current castle, not the destination. Repeated
                            // polls during one hop therefore leave the running animation alone,
                            // and reaching a new castle restarts it.
                            if (idCastleEnd != this.idCastleEnd)
                            {
                                mySolder.myNations = myNation;
                                mySolder.fillSolder(name, lstPoint, lstFloat);
                                mySolder.runSolder();
                                mySolder.isMyplay = true;
                            }
                        }
                    }
                    // Stored in both branches, so the next moving status is compared with the
                    // castle the player was last reported at.
                    this.idCastleEnd = idCastleEnd;
                    // Scrolls to the player only on the first reply that carries position data.
                    if (isFirstOpen)
                    {
                        isFirstOpen = false;
                        MyPositionClick();
                    }
                }

                // Clan-order popup: shown only when bossClan is 0, the player has not dismissed
                // one before, and the player is not already at the focused castle. A castle owned
                // by the player's nation gets the defend message, any other the attack message.
                // Confirming scrolls to that castle.
                if (focusCastle != focusCastleID)
                {
                    if (focusCastleID != 0)
                    {
                        lstBuilding[focusCastleID - 1].focus.SetActive(false);
                    }
                    focusCastleID = focusCastle;
                    if (focusCastleID != 0)
                    {
                        lstBuilding[focusCastleID - 1].focus.SetActive(true);
                        if (bossClan == 0 && !blockBoss)
                        {
                            Debug.Log((focusCastleID - 1) + " " + myPosition.id);
                            if (myPosition.id != mMap.Nodes[focusCastleID - 1].id)
                            {
                                if (mMap.Nodes[focusCastleID - 1].owner == myNation)
                                {
                                    PopupConfirm.showYourSelf("Bang chủ phát quân lệnh. Toàn thể tướng sĩ trấn thủ thành " + mMap.Nodes[focusCastleID - 1].name, "Đồng ý", "Hủy", (object a1) =>
                                    {
                                        scrollingMapToPoint(lstBuilding[focusCastleID - 1].GetComponent<RectTransform>().anchoredPosition);
                                    }, null, (object a) => { blockBoss = true; }, null);
                                }
                                else
                                {
                                    PopupConfirm.showYourSelf("Bang chủ phát quân lệnh. Toàn thể tướng sĩ tấn công thành " + mMap.Nodes[focusCastleID - 1].name, "Đồng ý", "Hủy", (object a1) =>
                                    {
                                        scrollingMapToPoint(lstBuilding[focusCastleID - 1].GetComponent<RectTransform>().anchoredPosition);
                                    }, null, (object a) => { blockBoss = true; }, null);
                                }
                            }

                        }
                    }
                }
            }
        }
        else if (eventId == XConstant.KINGDOMWAR_TOWER_STATUS)
        {
            // Each vector holds castle id, owner, player count, attack countdown, defence
            // countdown and attack index. These are written into the nodes, and every building is
            // then redrawn once.
            ListCommonVector cmLst = GGHttpRequest.parse<ListCommonVector>(data);
            for (int i = 0; i < cmLst.aVector.Count; i++)
            {
                CommonVector cm = cmLst.aVector[i];
                int castleID = (int)cm.aLong[0];
                int owner = (int)cm.aLong[1];
                int numberPlayer = (int)cm.aLong[2];
                long atkTime = cm.aLong[3];
                long defTime = cm.aLong[4];
                long indexAtk = cm.aLong[5];
                mMap.Nodes[castleID - 1].owner = owner;
                mMap.Nodes[castleID - 1].numberPlayer = numberPlayer;
                mMap.Nodes[castleID - 1].timecoundownAtk = atkTime;
                mMap.Nodes[castleID - 1].timecountdownDef = defTime;
                mMap.Nodes[castleID - 1].indexAttack = (int)indexAtk;
            }
            refreshfillData();
        }
        else if (eventId == XConstant.PLAYER_MOVE_STATUS)
        {
            // Each vector holds from-id, to-id and percent done, with the player's name in
            // aString[0]. A player with an active figure already showing that name is skipped, so
            // polling does not duplicate figures. Figures are matched by name text alone.
            ListCommonVector cmLst = GGHttpRequest.parse<ListCommonVector>(data);

            Debug.Log("XXXX: "+ cmLst.aVector.Count);
            int childsX = scrollRectMap.content.transform.childCount;
            for (int i = 0; i < cmLst.aVector.Count; i++)
            {
                CommonVector cm = cmLst.aVector[i];
                int Index = (int)cm.aLong[0];
                int toIndex = (int)cm.aLong[1];
                float percent = cm.aLong[2];
                string name = cm.aString[0];
                Node temp = mMap.Nodes[Index - 1];
                Node temp1 = mMap.Nodes[toIndex - 1];
                int countChild = 0;
                for (int j = 0; j < childsX; j++)
                {
                    Solder data1 = scrollRectMap.content.transform.GetChild(j).gameObject.GetComponent<Solder>();
                    if (data1 != null)
                    {
                        if (data1.gameObject.activeSelf)
                        {
                            if (data1 != mySolder)
                            {
                                if (data1.txt_Name.text.ToString().Equals(name))
                                {
                                    countChild++;
                                }
                            }
                        }
                    }
                }
                if (countChild > 0)
                {
                    continue;
                }

                // The second argument is the time left on the hop, derived from the percent as in
                // home status.
                MoveOtherSolder(name, temp, temp1, myNation, timeTotal - timeTotal*percent/100, timeTotal);
            }

            // An empty list means no other player is marching, so every active figure except the
            // player's own is destroyed.
            if(cmLst.aVector.Count == 0)
            {
                for (int i = 0; i < childsX; i++)
                {
                    Solder solder = scrollRectMap.content.transform.GetChild(i).gameObject.GetComponent<Solder>();
                    if (solder != null)
                    {
                        if (solder.gameObject.activeSelf)
                        {
                            if (solder != mySolder)
                            {
                                GameObject.Destroy(solder.gameObject);
                            }
                        }
                    }
                }
            }
            
        }
        else if (eventId == XConstant.MOVE_KINGDOM)
        {
            // aLong is the planned route after myPosition, as node ids. The countdown is one full
            // hop per id: three ids at 300 s give 900 s. With an empty list the march button,
            // timer panel and own figure are still shown, but no path is loaded.
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);
            Debug.Log(data1.aLong.Count);
            Util.showGo(btn_huyHanhquan.gameObject);
            Util.showGo(obj_timeMove.gameObject);
            if (data1.aLong.Count > 0)
            {
                timeMove = data1.aLong.Count * timeTotal;
                countdownMove = (TimeStruct)((long)timeMove);
            }
            List<Node> pathMove1 = new List<Node>();
            pathMove1.Add(myPosition);
            for (int i = 0; i < data1.aLong.Count; i++)
            {
                Debug.Log(data1.aLong[i]);
            }
            string road = string.Empty;
            road = myPosition.name + ">";
            for (int i = 0; i < data1.aLong.Count; i++)
            {
                int index = (int)data1.aLong[i];
                if (i == data1.aLong.Count - 1)
                {
                    road += mMap.Nodes[index - 1].name;
                }
                else
                {
                    road += mMap.Nodes[index - 1].name + ">";
                }
            }
            string road1 = road;
            if (road.Length > 40)
            {
                string[] roadArr = road.Split('>');
                road1 = roadArr[0] + ">" + roadArr[1] + ">...>" + roadArr[roadArr.Length - 1];
            }
            statusRoad.text = road1;
            Util.showGo(mySolder.gameObject);
            // Only the first hop, myPosition to aLong[0], is animated here. Later hops come from
            // home-status replies, whose idCastleEnd check refills the figure when the current
            // castle changes.
            if (data1.aLong.Count > 0)
            {
                pathMove1.Add(mMap.Nodes[(int)data1.aLong[0] - 1]);
                List<float> lstFloatPosition = getTimetoListNode(pathMove1);
                List<Vector2> lstVector2 = getPointtoListNode(pathMove1);
                string name = UserModel.User.baseInfo.screenname;
                Debug.Log("NAME: " + name);
                Debug.Log("NAME1: " + lstVector2.Count);
                Debug.Log("NAME2: " + lstFloatPosition.Count);
                mySolder.myNations = myNation;
                mySolder.fillSolder(name, lstVector2, lstFloatPosition);
                mySolder.runSolder();
                mySolder.isMyplay = true;
                Util.hideGo(lstBuilding[myPosition.id - 1].obj_FocusMyPos);
                MyPositionClick();
                GGHttpRequest.getInstance().getStatusTownKingdomWar();
            }
        }
        else if (eventId == XConstant.CANCEL_MOVE_KINGDOM)
        {
            // aLong[0] is the castle the player stays at. Markers, road text and march UI are
            // reset to stationary, the figure's move is cancelled, and the four status requests
            // are re-sent.
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);
            int Idcurrent = (int)data1.aLong[0];
            myPosition = mMap.Nodes[Idcurrent - 1];
            for (int i = 0; i < lstBuilding.Count; i++)
            {
                Util.hideGo(lstBuilding[i].obj_FocusMyPos);
            }
            Util.showGo(lstBuilding[myPosition.id - 1].obj_FocusMyPos);
            statusRoad.text = "Đang ở thành: "+myPosition.name;
            Util.hideGo(btn_huyHanhquan.gameObject);
            Util.hideGo(obj_timeMove.gameObject);
            Util.hideGo(mySolder.gameObject);
            countdownMove = (TimeStruct)((long)0);
            mySolder.cancelMove();
            GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);
        }
        else if (eventId == XConstant.BUY_ATK_KINGDOMWAR)
        {
            // The reply holds the new gold, the new attack count and the next price. At 10 or more
            // the timer is zeroed, which stops Update from re-requesting home status.
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);
            long gold = data1.aLong[0];
            numberAtk = (int)data1.aLong[1];
            feeBuyAtk = data1.aLong[2];
            Debug.Log(numberAtk);
            UserModel.User.baseInfo.gold = gold;
            txt_NumberAtk.text = "" + numberAtk;
            if (numberAtk >= 10)
            {
                countDownAtk = (TimeStruct)((long)0);
                txt_TimeAtk.text = Timer.calculatingTimeDisplay(countDownAtk.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
            }
        }
        else if (eventId == XConstant.BUY_DEF_KINGDOMWAR)
        {
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);
            long gold = data1.aLong[0];
            numberDef = (int)data1.aLong[1];
            feeBuyDef = data1.aLong[2];
            Debug.Log(numberDef+" "+feeBuyDef);
            UserModel.User.baseInfo.gold = gold;
            txt_NumberDef.text = "" + numberDef;
            if (numberDef >= 10)
            {
                countDownDef = (TimeStruct)((long)0);
                txt_TimeDef.text = Timer.calculatingTimeDisplay(countDownDef.Time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
            }
        }
        else if (XConstant.MINE_KINGDOMWAR == eventId)
        {
            // The first four values are a header of type, reward type, reward count and total
            // experience. After RemoveRange drops them, the rest of the vector is handed to
            // PopupGif.
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);
           
            Debug.Log("SIZE: "+ data1.aLong.Count);
            int type = (int)data1.aLong[0];
            int reward_type = (int)data1.aLong[1];
            int reward_count = (int)data1.aLong[2];
            long total_exp = data1.aLong[3];
            Debug.Log("SIZE1: " + data1.aLong[0]);
            Debug.Log("SIZE4: " + data1.aLong[3]);
            if (data1.aLong.Count >= 4)
            {
                data1.aLong.RemoveRange(0, 4);
                PopupGif.ShowYourself(data1);
            }
        }
        else if (XConstant.BATTLE_STATUS == eventId)
        {
            // Seven values from the server are combined with the local turn counts and prices. The
            // popup opens only while showBattles is on, for the castle in idCastleAtk.
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);

            Debug.Log("showBattles: "+ showBattles);
            if (showBattles)
            {
                int numbAtk = (int)cm.aLong[0];
                int numbAtk1 = (int)cm.aLong[1];
                int costAtk = (int)cm.aLong[2];
                int numbDef = (int)cm.aLong[3];
                int numbDef1 = (int)cm.aLong[4];
                int costDef = (int)cm.aLong[5];
                int ping = (int)cm.aLong[6];
                PopupBattleKingdomWarScript.showYourself(idCastleAtk, numbAtk, numberAtk, (int)feeBuyAtk, costAtk, numberDef, (int)feeBuyDef, numbAtk1, numbDef, numbDef1, costDef, ping);
            }
        }
        else if (XConstant.CIVIL_WAR_BATTLE == eventId)
        {
            // A battle payload loads the first battle into a freshly reset BattleModel and names
            // this scene as the place to return to. It then sets showBattles so polling resumes
            // and switches to BattleScene.
            if (data!=null)
            {
                PbListBattleInfo lstPB = GGHttpRequest.parse<PbListBattleInfo>(data);
                PbBattleInfo pb = lstPB.aBattle[0];
                BattleModel.resetData(true);
                BattleModel.getInstance().parseData(pb);
                UserModel.getInstance().isCheckSkip = false;
                BattleModel.getInstance().backScene = "KingdomWarScene";
                showBattles = true;
                LoadScene("BattleScene", false);
            }
            else
            {
                // Without a payload, the same four status requests are built in a local list that
                // shadows the field and sent at once.
                List<pbdson.Action> lstActionUpdate = new List<pbdson.Action>();
                lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_HOME_STATUS, null));
                lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_TOWER_STATUS, null));
                lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.PLAYER_MOVE_STATUS, null));
                lstActionUpdate.Add(GGHttpRequest.getInstance().genAction(XConstant.NOTIFY_KINGDOMWAR, null));
                Debug.Log("3>>>>>>");
                if (lstActionUpdate.Count > 0)
                {
                    GGHttpRequest.Http.sendSomeRequest(lstActionUpdate);
                }
            }
        }
        else if (XConstant.NOTIFY_KINGDOMWAR == eventId)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            Debug.Log("NOTIFY COUNT: "+ cm.aString.Count);
            List<string> currNotify = new List<string>();
            if (cm.aString.Count > 0)
            {
                // On the first reply every string is shown; later replies contribute only their
                // first string. The first collected string also becomes the chat line.
                if (isFirstNotify)
                {
                    for (int i = 0; i < cm.aString.Count; i++)
                    {
                        string temp = cm.aString[i];
                        currNotify.Add(temp);
                    }
                    isFirstNotify = false;
                }
                else
                {
                    string temp = cm.aString[0];
                    currNotify.Add(temp);
                }
            }
            if (currNotify.Count > 0)
            {
                txt_ChatNow.text = "" + currNotify[0];
                PopupListMessage.showYourSelfMini(currNotify);
            }
        }
        else if (XConstant.KINGDOMWAR_HELP == eventId)
        {
            CommonVector data1 = GGHttpRequest.parse<CommonVector>(data);

            string help = data1.aString[0];
            // The text is cached here so that helpClick shows it directly next time.
            UserModel.getInstance().helpKingDomWar = help;
            PopupHelp.showYourself("Hướng dẫn Quốc chiến", help);
        }
        else if (XConstant.CHAT_LIST_KINGDOMWAR == eventId)
        {
            ChatHistory ch = GGHttpRequest.parse<ChatHistory>(data);
            Debug.Log("CHAT"+ ch.aChat.Count);
            // The history is added to the shared chat list; the chat line shows its last message.
            foreach (PbChat chat in ch.aChat)
            {
                ChatModel m = new ChatModel();
                m.msgId = chat.msgId;
                m.screenName = chat.screenName;
                m.message = chat.message;
                m.type = chat.type;
                m.userId = chat.userId;
                m.reqTime = chat.reqTime;
                m.avatarId = chat.avatar;
                MiniModel.Instance.lstChatKingdomWar.Add(m);
                // After the loop this holds the reqTime of the last chat in the reply.
                MiniModel.Instance.chatKingdomWarLastReqTime = chat.reqTime;
            }
            if (MiniModel.Instance.lstChatKingdomWar.Count > 0)
            {
                string name = MiniModel.Instance.lstChatKingdomWar[MiniModel.Instance.lstChatKingdomWar.Count - 1].screenName;
                string message = MiniModel.Instance.lstChatKingdomWar[MiniModel.Instance.lstChatKingdomWar.Count - 1].message;
                txt_ChatNow.text = name + ": " + message;
            }
        }
    }
}
