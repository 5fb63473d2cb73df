/*
 * Popup for picking a hero from those the clan members field in battle, with an accent-insensitive
 * name search and a view listing which members own a given hero. searchHero gathers the battle
 * hero ids of every member in ClanWarEditorModel, drops heroes members have already chosen,
 * filters the hero database by name, and passes the result to CatalogHeroController. showListHero
 * swaps the hero form for the member list, and close swaps them back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PopupChoseHeroMember : MonoBehaviour
{
    [SerializeField]
    GameObject FormHero;
    public CatalogHeroController controller;
    public CatalogHeroMemberController controllerMember;
    public Toggle viewInfor;
    public InputField txtSearch;
    /// <summary>
    /// Hero ids seen in any member's battle list; built on the first search and reused while it is
    /// non-empty.
    /// </summary>
    List<int> lstHeroAvaliable = new List<int>();
    int currentTeam;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Row 0 holds plain letters; each character of row i is replaced by character i-1 of row 0, so
    /// row 1 maps to 'a', row 2 to 'A' and row 11 to 'd'.
    /// </summary>
    private static readonly string[] VietnameseSigns = new string[]
    {
        "aAeEoOuUiIdDyY",

        "áàạảãâấầậẩẫăắằặẳẵ",

        "ÁÀẠẢÃÂẤẦẬẨẪĂẮẰẶẲẴ",

        "éèẹẻẽêếềệểễ",

        "ÉÈẸẺẼÊẾỀỆỂỄ",

        "óòọỏõôốồộổỗơớờợởỡ",

        "ÓÒỌỎÕÔỐỒỘỔỖƠỚỜỢỞỠ",

        "úùụủũưứừựửữ",

        "ÚÙỤỦŨƯỨỪỰỬỮ",

        "íìịỉĩ",

        "ÍÌỊỈĨ",

        "đ",

        "Đ",

        "ýỳỵỷỹ",

        "ÝỲỴỶỸ"
    };

    public static string RemoveSign4VietnameseString(string str)
    {
        //Tiến hành thay thế , lọc bỏ dấu cho chuỗi
        for (int i = 1; i < VietnameseSigns.Length; i++)
        {
            for (int j = 0; j < VietnameseSigns[i].Length; j++)
            {
                // For example "ấ" (row 1) becomes 'a' and "Đ" (row 12) becomes 'D'; characters not
                // in the table pass through unchanged.
                str = str.Replace(VietnameseSigns[i][j], VietnameseSigns[0][i - 1]);
            }
        }

        return str;
    }

    public void search()
    {
        searchHero(txtSearch.text);
    }

    /// <summary>
    /// Members are kept in ClanWarEditorModel order, and the collected list goes to
    /// controllerMember together with heroId.
    /// </summary>
    public void showListHero(int heroId)
    {
        FormHero.SetActive(false);
       
        controllerMember.gameObject.SetActive(true);
        List<HeroMemberModel> lst=new List<HeroMemberModel>();
        for (int i = 0; i < ClanWarEditorModel.Instance.lstMember.Count; i++)
        {
          
            HeroMemberModel member = ClanWarEditorModel.Instance.lstMember[i];
            List<HeroModel> lstHero = member.mData.getHeroBattle(false);
            for (int j = 0; j < lstHero.Count; j++)
            {
                if (lstHero[j].id == heroId)
                {
                    lst.Add(member);
                }
            }
        }
        controllerMember.fillDataMemberHero(lst,heroId);
    }

    public void searchHero(string heroName)
    {
        // If no member fields any hero the list stays empty, so this scan runs again on every
        // search.
        if(lstHeroAvaliable.Count==0)
        {
            for (int i = 0; i < ClanWarEditorModel.Instance.lstMember.Count; i++)
            {
                HeroMemberModel member = ClanWarEditorModel.Instance.lstMember[i];
                List<HeroModel> lstHeroOfMember= member.mData.getHeroBattle(false);
                for(int j=0;j< lstHeroOfMember.Count;j++)
                {
                    if(!lstHeroAvaliable.Contains(lstHeroOfMember[j].id))
                    {
                        lstHeroAvaliable.Add(lstHeroOfMember[j].id);
                    }
                }
            }
        }
        List<HeroModel> heroAdd = new List<HeroModel>();
        // Each member's choseHero is looked up in the database and copied; these ids are left out
        // of the results so a hero already chosen is not offered again.
        for (int i = 0; i < ClanWarEditorModel.Instance.lstMember.Count; i++)
        {
            HeroModel ai = GGDataBase.getInstanse().getHero(ClanWarEditorModel.Instance.lstMember[i].choseHero).ShallowCopy();
            Debug.Log(ai.id);
            heroAdd.Add(ai);
        }
        List<HeroModel> lstHero = new List<HeroModel>();
        foreach (HeroModel hero in GGDataBase.getInstanse().dataHero.Values.ToList())
        {
            if(!lstHeroAvaliable.Contains(hero.id))
            {
                continue;
            }
            bool isHasInList = false;
            for (int i = 0; i < heroAdd.Count; i++)
            {
                if(heroAdd[i].id==hero.id)
                {
                    isHasInList = true;
                    break;
                }
            }
            if (!isHasInList)
            {
                // An empty query keeps every remaining hero.
                if (heroName.Equals(string.Empty))
                {
                    lstHero.Add(hero);
                }
                else
                {
                    // Both the hero name and the query are lowercased and have their accents
                    // removed before matching.
                    if (RemoveSign4VietnameseString(hero.name.ToLower()).Contains(RemoveSign4VietnameseString(heroName.ToLower())))
                    {
                        lstHero.Add(hero);
                    }
                }
            }
        }
        controller.fillDataHero(lstHero);
        controller.onChooseItemCallback = delegate (object data)
        {
            string u = (string)data;
        };
        
    }

    /// <summary>
    /// Resets the list to all eligible heroes by searching with an empty query.
    /// </summary>
    public void fillData(int team)
    {
        currentTeam = team;
        searchHero(string.Empty);
    }

    public void showChangeHero(int position)
    {
        gameObject.SetActive(true);
    }

    public void close()
    {
        // Restores the hero form hidden by showListHero before hiding the popup.
        FormHero.SetActive(true);
         controllerMember.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
