/*
 * Vertical list popup showing heroes with their owner's username and screen name, strongest first,
 * and reporting the chosen owner and hero id to EditorClanScene. SetListMemberHeros binds the cell
 * callback once, sorts the models and fills the pool; a selection hides both this popup and the
 * hero grid before EditorClanScene.HeroOfMemberSelected runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupSelectHero : MonoBehaviour
{
    public Text m_TextHeroName;
    public VerticalPoolGroup m_VPool;
    public PopupGridHeros m_PoupGridHeros;

    private bool m_InitedPool;

    // Use this for initialization
    void Start()
    {

    }

    private void InitPool()
    {
        if (m_InitedPool)
        {
            return;
        }

        m_InitedPool = true;
        m_VPool.howToUseCellData(delegate (GameObject go, object data)
        {
            CellHeroMember card = go.GetComponent<CellHeroMember>();
            if (data is HeroModel)
            {
                HeroModel heromodel = (HeroModel)data;
                string memberName = heromodel.m_UsernameOwner;
                string screenname = heromodel.m_ScreennameOwner;
                card.SetCellInfo(memberName, screenname, heromodel);
            }

            card.m_HeroMemberSelectedCb = delegate (string usernameOwner, int heroId)
            {
                Debug.Log("--- Click on hero: " + heroId + "-- from member: " + usernameOwner);
                // Both popups are hidden before the scene handles the selection.
                m_PoupGridHeros.ShowPopup(false);
                ShowPopup(false);
                EditorClanScene.mInstance.HeroOfMemberSelected(usernameOwner, heroId);
            };
        });
    }

    public void SetListMemberHeros(List<HeroModel> lstHeroModel)
    {
        Debug.Log("------ lst model add:" + lstHeroModel.Count);
        InitPool();
        List<object> lstHeroModelData = new List<object>();

        // Sorts the caller's list in place by getLucChien, highest first: for values 500 and 300
        // the comparer returns -1, so 500 comes first; equal values return 0.
        lstHeroModel.Sort(delegate (HeroModel x, HeroModel y)
        {
            int xP = x.getLucChien();
            int yP = y.getLucChien();
            if (xP > yP)
            {
                return -1;
            }
            else if (xP == yP)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });


        foreach (HeroModel heroModel in lstHeroModel)
        {
            // The title ends up showing the name of the last model in sorted order; an empty list
            // leaves it unchanged.
            m_TextHeroName.text = heroModel.name;
            lstHeroModelData.Add(heroModel);
        }

        m_VPool.setAdapter(lstHeroModelData, true);
    }

    public void ShowPopup(bool showup)
    {
        gameObject.SetActive(showup);
    }

    public void ButtonCloseClick()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }

}
