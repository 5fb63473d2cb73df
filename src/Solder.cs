/*
 * Moves one unit marker across the map panel along a list of waypoints and plays Spine animations
 * on one of four skeletons, chosen by myNations. fillSolder stores the waypoints and per-segment
 * durations and loads the first segment. From then on Update calls CheckrunSolder each frame,
 * which interpolates the marker's anchored position, flips its facing and moves on to the next
 * segment when the current one's time runs out. At the last waypoint it either schedules a batch
 * of status requests (isMyplay) or destroys itself (isDestroy). The static factories build the
 * prefab and start it either walking or idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class Solder : MonoBehaviour
{
    public GameObject solder;

    public SkeletonGraphic aniThuc;
    public SkeletonGraphic aniNguy;
    public SkeletonGraphic aniNgo;
    public SkeletonGraphic aniDefault;
    public Text txt_Name;

    /// <summary>
    /// Length in seconds of the segment being walked; while it is zero or less CheckrunSolder does
    /// nothing, so this value alone decides whether the unit moves.
    /// </summary>
    private float duration2;
    /// <summary>
    /// Seconds elapsed in the current segment, reset to 0 at every segment change.
    /// </summary>
    private float time2;
    private Vector2 pointFrom;
    private Vector2 pointTo;

    /// <summary>
    /// Endpoints of the current segment; pointFrom1 is also the spawn position used by runSolder
    /// and idleSolder.
    /// </summary>
    public Vector2 pointFrom1;
    public Vector2 pointTo1;

    /// <summary>
    /// Segment i runs from lstPoints[i] to lstPoints[i + 1] and lasts lstDuration[i], so the
    /// duration list needs an entry for every segment.
    /// </summary>
    public List<Vector2> lstPoints;
    private List<float> lstTime;

    private int index;
    public bool isDestroy = true;

    public bool isMyplay;
    public Node currentNode;
    public bool isMove;
    /// <summary>
    /// Selects the skeleton in every method: 1 uses aniNgo, 2 aniNguy, 3 aniThuc, and any other
    /// value aniDefault.
    /// </summary>
    public int myNations;
    private List<float> lstDuration = new List<float>();

	// Use this for initialization
	void Start ()
    {
        // Only the selected skeleton is shown and gets the completion listener.
        if(myNations == 1)
        {
            Util.showGo(aniNgo.gameObject);
            aniNgo.AnimationState.Complete += AnimationEndListener;
            aniNgo.gameObject.SetActive(true);
        }
        else if (myNations == 2)
        {
            Util.showGo(aniNguy.gameObject);
            aniNguy.AnimationState.Complete += AnimationEndListener;
            aniNguy.gameObject.SetActive(true);
        }
        else if (myNations == 3)
        {
            Util.showGo(aniThuc.gameObject);
            aniThuc.AnimationState.Complete += AnimationEndListener;
            aniThuc.gameObject.SetActive(true);
        }
        else
        {
            Util.showGo(aniDefault.gameObject);
            aniDefault.AnimationState.Complete += AnimationEndListener;
            aniDefault.gameObject.SetActive(true);
        }
    }

    public void AnimationEndListener(Spine.TrackEntry track)
    {
        if (track.ToString().StartsWith("Run"))
        {
        }
    }

    // Update is called once per frame
    void Update ()
    {
        CheckrunSolder();
    }

    /// <summary>
    /// The lists are stored by reference, so the caller's later edits to them are seen during the
    /// walk. A null lstPoint throws at Count, while a null or empty lstDurations leaves duration2
    /// unchanged and the unit still.
    /// </summary>
    public void fillSolder(string name, List<Vector2> lstPoint, List<float> lstDurations)
    {
        txt_Name.text = name;
        lstPoints     = lstPoint;
        lstDuration = lstDurations;
        // A positive first duration is what starts movement on the next Update.
        if(lstDurations!=null && lstDurations.Count > 0)
        {
            duration2 = lstDurations[0];
        }
        // With fewer than two points the previous segment endpoints are kept.
        if(lstPoint.Count >= 2)
        {
            pointFrom1 = lstPoints[0];
            pointTo1   = lstPoints[1];
        }
    }

    /// <summary>
    /// Only snaps to the start and loops the Run animation; the movement itself comes from
    /// duration2 set in fillSolder.
    /// </summary>
    public void runSolder()
    {
        solder.GetComponent<RectTransform>().anchoredPosition = pointFrom1;
        solder.gameObject.SetActive(true);
        if (myNations == 1)
        {
            aniNgo.gameObject.SetActive(true);
            aniNgo.AnimationState.SetAnimation(0, "Run", true);
        }
        else if (myNations == 2)
        {
            aniNguy.gameObject.SetActive(true);
            aniNguy.AnimationState.SetAnimation(0, "Run", true);
        }
        else if (myNations == 3)
        {
            aniThuc.gameObject.SetActive(true);
            aniThuc.AnimationState.SetAnimation(0, "Run", true);
        }
        else
        {
            aniDefault.gameObject.SetActive(true);
            aniDefault.AnimationState.SetAnimation(0, "Run", true);
        }
        Util.showGo(txt_Name.gameObject);
    }
    public void atk()
    {
        if (myNations == 1)
        {
            aniNgo.gameObject.SetActive(true);
            aniNgo.AnimationState.SetAnimation(0, "Attack", true);
        }
        else if (myNations == 2)
        {
            aniNguy.gameObject.SetActive(true);
            aniNguy.AnimationState.SetAnimation(0, "Attack", true);
        }
        else if (myNations == 3)
        {
            aniThuc.gameObject.SetActive(true);
            aniThuc.AnimationState.SetAnimation(0, "Attack", true);
        }
        else
        {
            aniDefault.gameObject.SetActive(true);
            aniDefault.AnimationState.SetAnimation(0, "Attack", true);
        }
        Util.showGo(txt_Name.gameObject);
    }
    /// <summary>
    /// Die plays once rather than looping, and the name label is hidden.
    /// </summary>
    public void die()
    {
        if (myNations == 1)
        {
            aniNgo.gameObject.SetActive(true);
            aniNgo.AnimationState.SetAnimation(0, "Die", false);
        }
        else if (myNations == 2)
        {
            aniNguy.gameObject.SetActive(true);
            aniNguy.AnimationState.SetAnimation(0, "Die", false);
        }
        else if (myNations == 3)
        {
            aniThuc.gameObject.SetActive(true);
            aniThuc.AnimationState.SetAnimation(0, "Die", false);
        }
        else
        {
            aniDefault.gameObject.SetActive(true);
            aniDefault.AnimationState.SetAnimation(0, "Die", false);
        }
        Util.hideGo(txt_Name.gameObject);
    }
    /// <summary>
    /// Plays once and leaves the name label as it is.
    /// </summary>
    public void encounter()
    {
        if (myNations == 1)
        {
            aniNgo.gameObject.SetActive(true);
            aniNgo.AnimationState.SetAnimation(0, "Encounter", false);
        }
        else if (myNations == 2)
        {
            aniNguy.gameObject.SetActive(true);
            aniNguy.AnimationState.SetAnimation(0, "Encounter", false);
        }
        else if (myNations == 3)
        {
            aniThuc.gameObject.SetActive(true);
            aniThuc.AnimationState.SetAnimation(0, "Encounter", false);
        }
        else
        {
            aniDefault.gameObject.SetActive(true);
            aniDefault.AnimationState.SetAnimation(0, "Encounter", false);
        }
    }
    /// <summary>
    /// Faces by the side of the panel the spawn point lies on: x &gt;= 0 gives scale x 1, otherwise
    /// -1. For example x = -120 gives -1. duration2 is untouched, so the unit stays in place.
    /// </summary>
    public void idleSolder()
    {

        int truefalse = -1;
        solder.GetComponent<RectTransform>().anchoredPosition = pointFrom1;
        if (pointFrom1.x >= 0)
        {
            truefalse = 1;
        }
        solder.gameObject.SetActive(true);
        if (myNations == 1)
        {
            aniNgo.transform.localScale = new Vector2(truefalse, 1);
            aniNgo.gameObject.SetActive(true);
            aniNgo.AnimationState.SetAnimation(0, "Idle", true);
        }
        else if (myNations == 2)
        {
            aniNguy.transform.localScale = new Vector2(truefalse, 1);
            aniNguy.gameObject.SetActive(true);
            aniNguy.AnimationState.SetAnimation(0, "Idle", true);
        }
        else if (myNations == 3)
        {
            aniThuc.transform.localScale = new Vector2(truefalse, 1);
            aniThuc.gameObject.SetActive(true);
            aniThuc.AnimationState.SetAnimation(0, "Idle", true);
        }
        else
        {
            aniDefault.transform.localScale = new Vector2(truefalse, 1);
            aniDefault.gameObject.SetActive(true);
            aniDefault.AnimationState.SetAnimation(0, "Idle", true);
        }
    }

    /// <summary>
    /// Facing is scale x 1 when the segment heads left (from.x &gt; to.x) and -1 otherwise,
    /// including straight vertical moves. The lerp fraction is computed before time2 grows, so the
    /// first frame of a segment sits exactly on its start. With duration2 = 2 and time2 = 1 the
    /// marker is halfway.
    /// </summary>
    private void CheckrunSolder()
    {
        if (duration2 > 0)
        {
            Util.showGo(solder.gameObject);
            int truefalse = -1;
            if (pointFrom1.x > pointTo1.x)
            {
                truefalse = 1;
            }
            if (myNations == 1)
            {
                aniNgo.transform.localScale = new Vector2(truefalse, 1);
            }
            else if (myNations == 2)
            {
                aniNguy.transform.localScale = new Vector2(truefalse, 1);
            }
            else if (myNations == 3)
            {
                aniThuc.transform.localScale = new Vector2(truefalse, 1);
            }
            else
            {
                aniDefault.transform.localScale = new Vector2(truefalse, 1);
            }

            solder.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(pointFrom1, pointTo1, time2 / (duration2));
            time2 += Time.deltaTime;
            // The marker snaps to the exact end to drop any frame overshoot. With 3 points, index
            // becomes 1, which is below 2, so segment 1 runs from p1 to p2 for lstDuration[1]. On
            // the next finish index becomes 2 and the walk ends.
            if (time2 >= duration2)
            {
                
                solder.GetComponent<RectTransform>().anchoredPosition = pointTo1;
                index++;
                if (index < lstPoints.Count - 1)
                {
                    isMove = true;
                    pointFrom1 = lstPoints[index];
                    pointTo1 = lstPoints[index + 1];
                    int truefalse2 = -1;
                    if (pointFrom1.x > pointTo1.x)
                    {
                        truefalse2 = 1;
                    }
                    if (myNations == 1)
                    {
                        aniNgo.transform.localScale = new Vector2(truefalse2, 1);
                    }
                    else if (myNations == 2)
                    {
                        aniNguy.transform.localScale = new Vector2(truefalse2, 1);
                    }
                    else if (myNations == 3)
                    {
                        aniThuc.transform.localScale = new Vector2(truefalse2, 1);
                    }
                    else
                    {
                        aniDefault.transform.localScale = new Vector2(truefalse2, 1);
                    }
                    duration2 = lstDuration[index];
                    time2 = 0;
                    solder.gameObject.SetActive(true);
                }
                else
                {
                    // Zeroing duration2 stops further updates; index and time2 are reset so a
                    // later fillSolder starts cleanly.
                    isMove = false;
                    index = 0;
                    duration2 = 0;
                    time2 = 0;
                    // The player's own unit is kept and triggers a status refresh instead;
                    // isDestroy only matters for other units.
                    if (isMyplay)
                    {
                        StartCoroutine(getStatusMyplay());
                    }
                    else
                    {
                        if (isDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
    IEnumerator getStatusMyplay()
    {
        // Delay in seconds, for example timeTotal 600 gives 600 / 150 + 4 = 8.
        float timeTong = KingdomWarScene.timeTotal / 150 + 4;
        yield return new WaitForSeconds(timeTong);
        // The three status actions are sent together in one sendSomeRequest call.
        List<pbdson.Action> lstAction = new List<pbdson.Action>();
        lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_HOME_STATUS, null));
        lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.KINGDOMWAR_TOWER_STATUS, null));
        lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.PLAYER_MOVE_STATUS, null));
        
        Debug.Log("5>>>>>>");
        if (lstAction.Count > 0)
        {
            GGHttpRequest.Http.sendSomeRequest(lstAction);
        }
    }
    /// <summary>
    /// Stops the walk and hides the marker without destroying it; isMove is left as it was.
    /// </summary>
    public void cancelMove()
    {
        index = 0;
        duration2 = 0;
        time2 = 0;
        solder.gameObject.SetActive(false);
    }

    /// <summary>
    /// myNations is set right after instantiation, before Start runs, so Start shows and listens on
    /// the matching skeleton. runSolder runs before Start as well.
    /// </summary>
    public static void showYourself(int mynation, string name, List<Vector2> lstPoint, List<float> lstDuration)
    {
        GameObject gme = null;
        gme = Util.createPrefabWithParent("Prefabs/KingdomWar/solder", Util.CanvasMapPanel);

        Solder refgme = gme.GetComponent<Solder>();
        refgme.myNations = mynation;
        refgme.fillSolder(name, lstPoint, lstDuration);
        refgme.runSolder();
        refgme.isDestroy = true;
    }
    /// <summary>
    /// myNations is not set here, so the skeleton follows the prefab's value, and the unit idles at
    /// point.
    /// </summary>
    public static void showYourselfSolder(string name,Vector2 point, Transform panel)
    {
        GameObject gme = Util.createPrefabWithParent("Prefabs/KingdomWar/solder", panel);
        Solder refgme = gme.GetComponent<Solder>();
        refgme.pointFrom1 = point;
        refgme.txt_Name.text = name;
        refgme.idleSolder();
    }
}
