/*
 * Election panel. initData asks the server for the candidate list, and the CANDIDATE_LIST reply
 * fills the current ruler header and the candidate scroll list. Voting sends a request only when
 * the user holds the needed item. The CANDIDATE_VOTE reply updates that item count, the voted
 * candidate's total and the list order. listCM is shared by the parser, the vote handler and the
 * cell binder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class PanelCandidate : BasePanel
{

    public Text title;
    public Text lname;
    public Text lleague;
    public Image icon;
    public Image border;
    public VerticalPoolGroup scrollView;

    private bool initPool = false;

    /// <summary>
    /// One candidate row; index is the display position handed to the cell, starting at -1.
    /// </summary>
    class CandidateModel : AModel
    {
        public int index;
        public int userId;
        public int heroId;
        public int vote;
        public string username;
        public string screenname;
        public string league;
    }

    List<object> listCM = new List<object>();

    public void fillData(CommonVector comm)
    {
        // Reply layout: aLong starts with the ruler's id and hero id, aString starts with the name
        // and league text, and the rest holds the candidates.
        int ourKingId = (int)comm.aLong[0];
        int ourKingHeroId = (int)comm.aLong[1];
        lname.text = Util.SpilitString(comm.aString[0], 19);
        // Hero id -1 means no current ruler; the league text is then shown without the prefix.
        lleague.text = Util.SpilitString(ourKingHeroId != -1 ? "Liên minh: " + comm.aString[1] : comm.aString[1], 23);
        HeroModel hero = GGDataBase.getInstanse().getHero(ourKingHeroId);
        icon.sprite = Util.getSpriteHeroHead(ourKingHeroId);
        border.sprite = Util.getHeroBorder(hero.classType);
        // Removing the two header values from each list leaves only candidate triples for
        // parseCandidate.
        comm.aLong.RemoveAt(0);
        comm.aLong.RemoveAt(0);
        comm.aString.RemoveAt(0);
        comm.aString.RemoveAt(0);
        if (ourKingHeroId != -1)
        {
            title.text = "Quốc Vương hiện tại";
            icon.transform.gameObject.SetActive(true);
            
            parseCandidate(comm);
        }
        else
        {
            icon.transform.gameObject.SetActive(false);
            parseCandidate(comm);
            if (comm.aLong.Count > 0)
            {
                title.text = "Bầu chọn Quốc Vương mới";
            }
            else
            {
                title.text = "Không có danh sách đề cử";
            }
        }



    }

    public void parseCandidate(CommonVector comm)
    {
        int index = -1;
        listCM.Clear();
        // Each candidate takes three longs (user id, hero id, votes) and three strings (username,
        // screenname, league). For example, six longs give two candidates with index -1 and 0.
        for (int i = 0; i < comm.aLong.Count; i += 3)
        {
           CandidateModel CM = new CandidateModel();
            CM.index = index++;
            CM.userId = (int)comm.aLong[i];
            CM.heroId = (int)comm.aLong[i + 1];
            CM.vote = (int)comm.aLong[i + 2];
            CM.username = comm.aString[i];
            CM.screenname = comm.aString[i + 1];
            CM.league = comm.aString[i + 2];
            listCM.Add(CM);
        }

        scrollView.setAdapter(listCM);
    }

    public void voteCandidate(object obj)
    {
        int id = (int)obj;
        // Only the count from getItemUse(44) is checked here; the CANDIDATE_VOTE reply later
        // replaces that count.
        if (UserModel.getInstance().getItemUse(44).count > 0)
        {
            GGHttpRequest.getInstance().voteForOurKing(id);
        }
        else
        {
            Toast.show("Không đủ vật phẩm phiếu bầu", 1.5f);
        }
    }

    List<object> SortListCandidate(List<object> listIn)
    {
        List<CandidateModel> tmp = new List<CandidateModel>();
        List<object> result = new List<object>();
        foreach (CandidateModel c in listIn)
        {
            tmp.Add(c);
        }
        // Sorted ascending by vote, then read from the end for descending order, with index
        // restarting at -1. For example, votes 5, 9, 2 become 9, 5, 2 with index -1, 0, 1.
        tmp = tmp.OrderBy(o => o.vote).ToList();

        int index = -1;

        for (int i = tmp.Count - 1; i > -1; i--)
        {
            tmp[i].index = index++;
            result.Add(tmp[i]);
        }
        return result;
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.CANDIDATE_LIST)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);
            fillData(comm);

            // Loads the bag when not all used items are known, so the count that voteCandidate
            // reads is filled in.
            if (!UserModel.getInstance().getAllItemUse)
            {
                GGHttpRequest.getInstance().getTuiDo();
            }
        }
        else if (actionId == XConstant.CANDIDATE_VOTE)
        {
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);

            // Vote reply layout: new item count, voted user id and that user's new vote total. The
            // data left after removing these three goes to PopupGif.
            UserModel.getInstance().getItemUse(44).count = (int)comm.aLong[0];
            int uId = (int)comm.aLong[1];
            int nVote = (int)comm.aLong[2];
            ItemUseScene script = UnityEngine.Object.FindObjectOfType<ItemUseScene>();
            if (script != null)
            {
                script.fillData(true);
            }

            comm.aLong.RemoveAt(0);
            comm.aLong.RemoveAt(0);
            comm.aLong.RemoveAt(0);
            PopupGif.ShowYourself(comm, true);

            foreach (CandidateModel c in listCM)
            {
                if (c.userId == uId)
                {
                    c.vote = nVote;
                    break;
                }
            }

            // Re-sorting moves the candidate to its place for the new total.
            listCM = SortListCandidate(listCM);
            scrollView.setAdapter(listCM);

        }

    }

    public override void initData(int idTab)
    {
        base.initData(idTab);
        // The cell binder is registered only once, while the list request is sent every time the
        // tab opens.
        if (!initPool)
        {
            initPool = true;
            scrollView.howToUseCellData((go, data) =>
            {
                ItemCandidate script = go.GetComponent<ItemCandidate>();
                CandidateModel m = (CandidateModel)data;
                script.initData(m.index, m.userId, m.heroId, m.vote, m.screenname, m.league);
                script.onClickCB = new OnPublicDataCallback(voteCandidate);
            });
        }
        GGHttpRequest.getInstance().getListCandidate();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void ShowYourself()
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/OurKing/PopupListCandidate", Util.CanvasPopupPanel);
        
    }
}
