/*
 * Grid popup that lists heroes not yet used in the clan editor and filters them by name as the
 * player types. SetListHeros stores the heroes and writes each one's lowercase, accent-free name
 * into desc; CheckFilter, driven from Update through m_CheckFilterCaller, normalizes the input the
 * same way and refilters only when it changes. Clicking a hero opens PopupSelectHero with the list
 * EditorClanScene returns for that hero id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGridHeros : MonoBehaviour
{
    public GridPoolGroup m_VPool;
    /// <summary>
    /// Set by SetListHeros; until then FilterHeros returns early and leaves the grid as it was.
    /// </summary>
    private List<HeroModel> m_LstAllHeroModel;
    public InputField m_InputFilter;
    private ActionUpdateCaller m_CheckFilterCaller;
    public PopupSelectHero m_PopupSelectHero;

    private bool m_InitedPool;
    /// <summary>
    /// Normalized text of the last filter run, compared against the input to skip repeat filtering.
    /// </summary>
    private string mLastFilter = string.Empty;

    private readonly string[] VietnameseSigns = new string[]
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

    // Use this for initialization
    void Start()
    {
        // CheckFilter is not bound to input events; m_CheckFilterCaller invokes it and is advanced
        // from Update by Time.deltaTime.
        m_CheckFilterCaller = new ActionUpdateCaller(CheckFilter, 1f);
    }

    public void InitGridPool()
    {
        // The cell binder is registered once, although SetListHeros calls this on every list
        // change.
        if (m_InitedPool)
        {
            return;
        }

        m_InitedPool = true;
        m_VPool.howToUseCellData(delegate (GameObject go, object data)
        {
            HeroOfMember card = go.GetComponent<HeroOfMember>();
            if (data is HeroModel)
            {
                card.SetHero((HeroModel)data);
            }

            card.m_HeroClickCb = delegate (int heroId)
            {
                Debug.Log("--- Click on hero: " + heroId);
                m_PopupSelectHero.ShowPopup(true);
                List<HeroModel> lstHeroOfAllMember = EditorClanScene.mInstance.GetListHeroModel(heroId);
                m_PopupSelectHero.SetListMemberHeros(lstHeroOfAllMember);
            };
        });
    }

    private void CheckFilter()
    {
        // Lowercased and without accents before comparing, as the names' search keys are, so a
        // change only in case or accents does not run the filter again.
        string formFilter = RemoveSign4VietnameseString(m_InputFilter.text).ToLower();
        if (!formFilter.Equals(mLastFilter))
        {
            mLastFilter = formFilter;
            FilterHeros(formFilter);
        }
    }

    public void SetListHeros(List<HeroModel> lstHeroModel)
    {
        InitGridPool();
        m_LstAllHeroModel = lstHeroModel;

        foreach (HeroModel hero in m_LstAllHeroModel)
        {
            // Overwrites desc on the passed-in models; this is the field FilterHeros matches
            // against.
            hero.desc = RemoveSign4VietnameseString(hero.name).ToLower();
        }
    }

    public void ShowPopup(bool showUp)
    {
        gameObject.SetActive(showUp);

        if (showUp)
        {
            // Clearing the input and filtering with an empty string shows every unused hero at
            // once, without waiting for CheckFilter.
            m_InputFilter.text = string.Empty;
            FilterHeros(string.Empty);
        }
    }

    public void FilterHeros(string filter)
    {
        List<object> lstFilterHeroModel = new List<object>();
        List<int> lstHeroIdHasUsed = EditorClanScene.mInstance.GetListHeroIdHasUsed();

        if (m_LstAllHeroModel == null)
        {
            return;
        }

        foreach (HeroModel hero in m_LstAllHeroModel)
        {
            // Heroes are skipped when their resKey appears in the list from GetListHeroIdHasUsed.
            if (lstHeroIdHasUsed.Contains(hero.resKey))
            {
                continue;
            }

            // The filter arrives lowercase and without accents, as desc is.
            if (hero.desc.Contains(filter) || filter == string.Empty)
            {
                lstFilterHeroModel.Add(hero);
            }
        }

        // Example: with filter "an", a hero whose desc is "anh" is kept and one whose desc is
        // "bao" is dropped.
        m_VPool.setAdapter(lstFilterHeroModel, true);
    }

    public void ButtonCloseClick()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (m_CheckFilterCaller != null)
        {
            m_CheckFilterCaller.UpdateCaller(Time.deltaTime);
        }
    }

    public string RemoveSign4VietnameseString(string str)
    {
        //Tiến hành thay thế , lọc bỏ dấu cho chuỗi
        for (int i = 1; i < VietnameseSigns.Length; i++)
        {
            for (int j = 0; j < VietnameseSigns[i].Length; j++)
            {
                str = str.Replace(VietnameseSigns[i][j], VietnameseSigns[0][i - 1]);
            }
        }

        return str;
    }
}
