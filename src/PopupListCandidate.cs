/*
 * Vote popup listing candidates under a header entry. Start sets how rows bind to ItemCandidate
 * and requests the list. The CANDIDATE_LIST reply goes to fillData, which takes the header from
 * the first two longs and strings and turns the rest into CandidateModel rows. Confirming a row
 * calls voteCandidate. The CANDIDATE_VOTE reply updates the count of item 44 and the candidate's
 * votes, then re-sorts the rows by votes, highest first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;
using weldarel;
using System.Linq;

public class ItemCandidate : MonoBehaviour
{
    public Text lname, lleague, lvote;
    public Image icon, border, tab;
    private int userId;
    /// <summary>
    /// Confirmation text built in initData and shown by onClick; it stays empty until initData
    /// runs.
    /// </summary>
    private string msg = string.Empty;
    public OnPublicDataCallback onClickCB;
    // Use this for initialization
    void Start()
    {

    }
    public void initData(int index, int userId, int heroId, int vote, string screenname, string league)
    {
        this.userId = userId;
        msg = "Bạn có chắc chắn muốn bỏ phiếu cho <color='#ffff00'> " +screenname+"</color>?";
        HeroModel hm = GGDataBase.getInstanse().getHero(heroId);
        icon.sprite = Util.getSpriteHeroHead(heroId);
        border.sprite = Util.getHeroBorder(hm.classType);

        // Alternates row backgrounds by index. In C#, -1 % 2 is -1, so the first row (index -1)
        // gets im_bgr2 and the next gets im_bgr1.
        if (index % 2 != 0)
        {
            tab.sprite = Util.createSprite("Images/Common/Background/im_bgr2");
        }
        else
        {
            tab.sprite = Util.createSprite("Images/Common/Background/im_bgr1");
        }

        lname.text = Util.SpilitString(screenname, 13);
        lleague.text = "Liên minh: "+Util.SpilitString(league,10);
        lvote.text ="Số phiếu: "+ vote;
    }
    public void onClick()
    {
        // onClickCB receives the stored userId only if the confirm popup fires this callback.
        PopupConfirm.showYourSelf(msg, "Đồng ý", "Đóng", delegate (object a) {
            if (onClickCB != null)
            {
                onClickCB(userId);
            }
        }, null, null, null);
    }
    // Update is called once per frame
    void Update()
    {

    }
}

public class PopupListCandidate : GameStateListener
{
    public Text title, lname, lleague;
    public Image icon, border;
    List<object> listCM = new List<object>();

    public VerticalPoolGroup scrollView;

    /// <summary>
    /// Data for one row. Its index is used only to pick the alternating background.
    /// </summary>
    private class CandidateModel : AModel
    {
        public int index;
        public int userId, heroId, vote;
        public string username;
        public string screenname;
        public string league;
    }

    public void fillData(CommonVector comm)
    {
        // The header is the first long pair and the first string pair. A heroId of -1 marks the
        // other header form: its league text has no label prefix and the icon is hidden.
        int userId = (int)comm.aLong[0];
        int heroId = (int)comm.aLong[1];

        lname.text = Util.SpilitString(comm.aString[0], 19);
        if (heroId == -1)
        {
            lleague.text = Util.SpilitString(comm.aString[1],23);
        }
        else
        {
            lleague.text = Util.SpilitString("Liên minh: " + comm.aString[1], 23);
        }
        

        HeroModel hm = GGDataBase.getInstanse().getHero(heroId);
        icon.sprite = Util.getSpriteHeroHead(heroId);
        border.sprite = Util.getHeroBorder(hm.classType);

        // Removes the header from the vectors so parseCandidate sees only candidate triples. This
        // changes the CommonVector the caller passed in.
        comm.aLong.RemoveAt(0);
        comm.aLong.RemoveAt(0);
        comm.aString.RemoveAt(0);
        comm.aString.RemoveAt(0);


        if (heroId != -1)
        {
            title.text = "Quốc Vương hiện tại";
            icon.transform.gameObject.SetActive(true);
            parseCandidate(comm);
        }
        else 
        {
            icon.transform.gameObject.SetActive(false);
            parseCandidate(comm);
            // aLong no longer holds the header here, so any entry left means at least one
            // candidate.
            if (comm.aLong.Count > 0)
                title.text = "Bầu chọn Quốc Vương mới";
            else
            {
                title.text = "Không có danh sách đề cử";
            }
        }
    }
    public void parseCandidate(CommonVector comm)
    {
        // Row indexes start at -1: six longs give i = 0 and 3, which make two candidates with
        // indexes -1 and 0. Strings are read at the same offsets, so each candidate needs three
        // strings (username, screen name, league) to match its three longs.
        int index = -1;
        listCM.Clear();
        for (int i = 0; i < comm.aLong.Count; i = i + 3)
        {
            CandidateModel cm = new CandidateModel();
            cm.index = index++;
            cm.userId = (int)comm.aLong[i];
            cm.heroId = (int)comm.aLong[i + 1];
            cm.vote = (int)comm.aLong[i + 2];

            cm.username = comm.aString[i];
            cm.screenname = comm.aString[i + 1];
            cm.league = comm.aString[i + 2];
            listCM.Add(cm);
        }

        scrollView.setAdapter(listCM, isRefresh: true);
    }
    public void voteCandidate(object obj)
    {
        int UserId = (int)obj;
        // The vote request is sent only while item 44 has a count above zero. Otherwise a toast is
        // shown and nothing is sent.
        if(UserModel.getInstance().getItemUse(44).count > 0)
        {
            GGHttpRequest.getInstance().voteForOurKing(UserId);
        }
        else
        {
            Toast.show("Không đủ vật phẩm phiếu bầu",1.5f);
        }
        
    }

    public void onClose()
    {
        GetComponent<TweenPopup>().onHide(null);
    }

    /// <summary>
    /// Sorts by vote in ascending order, then walks the list backwards so the result is descending,
    /// and reindexes from -1. For example, votes 3, 7, 5 become 7, 5, 3 with indexes -1, 0, 1.
    /// OrderBy is stable, so candidates with equal votes come out in the reverse of their input
    /// order.
    /// </summary>
    List<object> SortListCandidate(List<object> listIn)
    {
        List<CandidateModel> newListIn = new List<CandidateModel>();
        List<object> newList = new List<object>();

        foreach (CandidateModel a in listIn)
        {
            newListIn.Add(a);
        }

        newListIn = newListIn.OrderBy(o => o.vote).ToList();
        int index = -1;
        for (int i = newListIn.Count - 1; i > -1; i--)
        {
            newListIn[i].index = index++;
            newList.Add(newListIn[i]);
        }

        return newList;
    }
    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);

        if (actionId == XConstant.CANDIDATE_LIST)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            // After filling the list, the item bag is requested only while the user model reports
            // getAllItemUse as false.
            fillData(comm);
            // Nếu chưa lấy danh sách vật phẩm
            if (UserModel.getInstance().getAllItemUse == false)
            {
                // Lấy danh sách items
                GGHttpRequest.getInstance().getTuiDo();
            }
        }
        else if (actionId == XConstant.CANDIDATE_VOTE)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            // Vote reply longs, in order: the new count of item 44, the voted user id, and that
            // user's new vote total. All three are removed before the rest goes to PopupGif.
            UserModel.getInstance().getItemUse(44).count = (int)comm.aLong[0];
            int UserId = (int)comm.aLong[1];
            int Vote = (int)comm.aLong[2];

            // Cập nhật lại text điểm bầu chọn của item
            ItemUseScene ius = FindObjectOfType<ItemUseScene>();
            if (ius != null)
            {
                ius.fillData(true);
            }

            comm.aLong.RemoveAt(0);
            comm.aLong.RemoveAt(0);
            comm.aLong.RemoveAt(0);

            // Hiện thông báo bầu chọn thành công
            PopupGif.ShowYourself(comm, true);

            // Cập nhật lại số phiếu bầu chọn cho ứng cử viên
            foreach(CandidateModel cm in listCM)
            {
                // Only the first candidate with a matching userId is updated.
                if(cm.userId == UserId)
                {
                    cm.vote = Vote;
                    break;
                }
            }
            
            // Sắp xếp danh sách ứng cử viên theo số phiếu giảm dần
            listCM = SortListCandidate(listCM);
            // Cập nhật lại danh sách ứng cử
            scrollView.setAdapter(listCM,isRefresh:true);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Show cell data for each row
        scrollView.howToUseCellData(delegate (GameObject go, object data)
        {
            // Every bound row gets voteCandidate as its click callback, so confirming in any row
            // leads to a vote request.
            ItemCandidate ic = go.GetComponent<ItemCandidate>();
            CandidateModel cm = (CandidateModel)data;
            ic.initData(cm.index, cm.userId, cm.heroId, cm.vote, cm.screenname, cm.league);
            ic.onClickCB = voteCandidate;
        });

        GGHttpRequest.getInstance().getListCandidate();

        GetComponent<TweenPopup>().onShow(null);
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public static void ShowYourself()
    {
        Util.createPrefabWithParent("Prefabs/OurKing/PopupListCandidate", Util.CanvasPopupPanel);
    }
}
