/*
 * Manages a five-card formation board. Start creates a fixed pool of five card objects that are
 * reused: an active card is a placed hero, and its m_SlotIdx is its slot. Clicking a slot
 * remembers it and opens the hero grid, and a later AddHero(HeroModel) places the picked hero
 * there. Cards can be dragged onto slots, trading places with any card already there. After each
 * add or drag, the active cards are renumbered by slot order, and GetListTeamHeros reads the board
 * back for EditorClanScene.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelFormationLeader : MonoBehaviour
{

    public List<GameObject> m_LstGoSlot;
    public GameObject m_PrefabCardHero;
    public PanelHeroInfoLeader m_PanelHeroInfo;
    public PopupGridHeros m_PopupGridHeros;

    /// <summary>
    /// activeSelf is the only record of which pooled cards are in use, so each reader here skips
    /// hidden cards.
    /// </summary>
    List<GameObject> m_LstCardHero = new List<GameObject>();
    /// <summary>
    /// Stays -1 until a slot is clicked, and AddHero(HeroModel) does nothing while it is negative.
    /// It is kept after use, so later picks go to the same slot.
    /// </summary>
    int m_LastClickSlotIdx = -1;

    void Start()
    {
        // Set slot click event
        foreach (GameObject goSlot in m_LstGoSlot)
        {
            SlotFormation sf = goSlot.GetComponent<SlotFormation>();
            sf.mSlotClickCallback = OnSlotClick;
        }

        // Cards start hidden at slot 0's position with info display off.
        for (int i = 0; i < 5; i++)
        {
            GameObject goCard = GameObject.Instantiate(m_PrefabCardHero, gameObject.transform);
            m_LstCardHero.Add(goCard);
            Util.hideGo(goCard);

            CardHeroFormation cardScp = goCard.GetComponent<CardHeroFormation>();
            cardScp.SetCardPosition(GetSlotPosition(0));
            cardScp.m_AllowShowInfoOnCard = false;
        }
    }

    private void OnSlotClick(int slotIdx)
    {
        Debug.Log("----- Slot click: " + slotIdx);
        // A full board refuses new picks, so this path never asks for a sixth card.
        if (GetListTeamHeros().Count >= 5)
        {
            Toast.show("Đã đủ 5 tướng cho đội hình", 1.5f);
            return;
        }

        m_LastClickSlotIdx = slotIdx;

        // Hiển thị form Grid Heros để chọn 
        m_PopupGridHeros.ShowPopup(true);
    }

    /// <summary>
    /// Hides the first active card whose hero id matches; if two cards hold the same id, only one
    /// is hidden.
    /// </summary>
    public void RemoveHero(int heroId)
    {
        foreach (GameObject goCardHero in m_LstCardHero)
        {
            if (goCardHero.activeSelf)
            {
                CardHeroFormation cardScp = goCardHero.GetComponent<CardHeroFormation>();
                if (cardScp.m_HeroModel.resKey == heroId)
                {
                    goCardHero.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Takes the first hidden card, and if all five are in use the hero is not added. The card is
    /// placed at slotIdx, renumbered with the others, and then shown in the info panel.
    /// </summary>
    public void AddHero(HeroModel heroModel, int slotIdx)
    {
        // find first in active card obj
        GameObject goUseableCard = null;
        foreach (GameObject goCardHero in m_LstCardHero)
        {
            if (!goCardHero.activeSelf)
            {
                goUseableCard = goCardHero;
                break;
            }
        }

        if (goUseableCard == null)
        {
            return;
        }

        CardHeroFormation cardScp = goUseableCard.GetComponent<CardHeroFormation>();

        Util.showGo(goUseableCard);
        cardScp.SetHeroInfo(heroModel, slotIdx);
        cardScp.SetNote(heroModel.m_ScreennameOwner);
        cardScp.mHeroClickCallback = onHeroClick;
        cardScp.mHeroDropCallback = onHeroDrop;
        cardScp.m_AllowDrag = true;
        cardScp.SetCardPosition(GetSlotPosition(slotIdx));

        UpdateCombatOrder();

        onHeroClick(heroModel);
    }

    public void AddHero(HeroModel heroModel)
    {
        if (m_LastClickSlotIdx < 0)
        {
            return;
        }
        AddHero(heroModel, m_LastClickSlotIdx);
    }

    /// <summary>
    /// Hides every card, then adds up to five heroes at their stored slotNumber and ignores any
    /// extra. Each AddHero selects its hero, so the final call switches the selection back to the
    /// first hero. An empty list leaves the board empty and the info panel untouched.
    /// </summary>
    public void SetHeros(List<HeroModel> lstHeroInTeam)
    {
        Debug.Log("------ Panel formation - num heros: " + lstHeroInTeam.Count);

        foreach (GameObject goCardHero in m_LstCardHero)
        {
            Util.hideGo(goCardHero);
        }

        int validNumHero = Mathf.Min(lstHeroInTeam.Count, m_LstCardHero.Count);
        for (int i = 0; i < validNumHero; i++)
        {
            HeroModel hero = lstHeroInTeam[i];
            AddHero(hero, hero.slotNumber);
        }

        UpdateCombatOrder();

        if (lstHeroInTeam.Count > 0)
        {
            onHeroClick(lstHeroInTeam[0]);
        }
    }

    /// <summary>
    /// Returns the heroes of active cards in pool order, not slot order. It writes each card's
    /// current slot into HeroModel.slotNumber, so the slot carries into the saved JSON. The list is
    /// new on each call, but the HeroModel objects are the cards' own.
    /// </summary>
    public List<HeroModel> GetListTeamHeros()
    {
        List<HeroModel> lstHeros = new List<HeroModel>();
        foreach (GameObject goCardHero in m_LstCardHero)
        {
            if (!goCardHero.activeSelf)
            {
                continue;
            }

            CardHeroFormation scp = goCardHero.GetComponent<CardHeroFormation>();
            HeroModel hm = scp.m_HeroModel;
            hm.slotNumber = scp.m_SlotIdx;
            lstHeros.Add(hm);
        }
        return lstHeros;
    }

    /// <summary>
    /// Applies to hidden cards too, so a card shown later already has the setting.
    /// </summary>
    public void ShowInfomationOnCard(bool show)
    {
        List<HeroModel> lstCardHeros = new List<HeroModel>();
        foreach (GameObject goCardHero in m_LstCardHero)
        {
            CardHeroFormation scp = goCardHero.GetComponent<CardHeroFormation>();
            scp.ShowHeroInfo(show);
        }
    }

    public void onHeroClick(HeroModel heroModel)
    {
        m_PanelHeroInfo.SetHero(heroModel);
    }

    public void ClearPanelHeroInfo()
    {
        m_PanelHeroInfo.Reset();
    }

    /// <summary>
    /// Snaps a dropped card to the nearest slot within 70 units of the drop point, measured against
    /// each slot's anchoredPosition. If no slot is that close, the card goes back to its own slot.
    /// If another active card holds the target slot, the two trade places: dragging from slot 1
    /// onto an occupied slot 3 moves the other card to slot 1.
    /// </summary>
    public void onHeroDrop(Vector2 pointDrop, GameObject goCardDrag)
    {
        float maxCheckDistance = 70f;

        // Check distance to slot
        float minDistanceToSlot = 99999f;
        int slotIdx = -1;
        foreach (GameObject goSlot in m_LstGoSlot)
        {
            RectTransform slotRtf = goSlot.GetComponent<RectTransform>();
            Vector2 slotAnchoredPos = slotRtf.anchoredPosition;
            float distToSlot = Vector2.Distance(pointDrop, slotAnchoredPos);
            if (distToSlot < minDistanceToSlot && distToSlot < maxCheckDistance)
            {
                minDistanceToSlot = distToSlot;
                slotIdx = goSlot.GetComponent<SlotFormation>().m_SlotIndex;
            }
        }

        if (slotIdx < 0)
        {
            // invalid slot - revert drag position
            CardHeroFormation dragCardScp = goCardDrag.GetComponent<CardHeroFormation>();
            dragCardScp.MoveToPosition(GetSlotPosition(dragCardScp.m_SlotIdx));
            UpdateCombatOrder();
            return;
        }


        // drop on a card?
        GameObject goCardDropOn = null;
        foreach (GameObject goCardObj in m_LstCardHero)
        {
            if (!goCardObj.activeSelf)
            {
                continue;
            }

            if (goCardObj == goCardDrag)
            {
                continue;
            }

            CardHeroFormation cardScp = goCardObj.GetComponent<CardHeroFormation>();
            if (cardScp.m_SlotIdx == slotIdx)
            {
                goCardDropOn = goCardObj;
                break;
            }
        }

        // Drag card
        CardHeroFormation dragCardScp1 = goCardDrag.GetComponent<CardHeroFormation>();
        // Read the source slot before SetSlotIndex overwrites it, because the swapped card needs
        // it.
        int fromSlotIdx = dragCardScp1.m_SlotIdx;
        dragCardScp1.MoveToPosition(GetSlotPosition(slotIdx));
        dragCardScp1.SetSlotIndex(slotIdx);

        // Drop on card
        if (goCardDropOn != null)
        {
            CardHeroFormation dropCardScp = goCardDropOn.GetComponent<CardHeroFormation>();
            dropCardScp.MoveToPosition(GetSlotPosition(fromSlotIdx));
            dropCardScp.SetSlotIndex(fromSlotIdx);
        }

        // Update combat labels
        UpdateCombatOrder();
    }

    /// <summary>
    /// An index at or beyond the slot count gives the zero vector instead of throwing.
    /// </summary>
    public Vector2 GetSlotPosition(int slotIdx)
    {
        if (slotIdx < m_LstGoSlot.Count)
        {
            RectTransform slotRtf = m_LstGoSlot[slotIdx].GetComponent<RectTransform>();
            return slotRtf.anchoredPosition;
        }

        return Vector2.zero;
    }

    /// <summary>
    /// Numbers the active cards 0, 1, 2 and so on by ascending slot; cards in slots 4, 0 and 2 get
    /// orders 2, 0 and 1. List.Sort is unstable, so cards sharing a slot have no fixed relative
    /// order.
    /// </summary>
    private void UpdateCombatOrder()
    {
        // Sort GO by slot
        List<GameObject> lstCardHero = new List<GameObject>();
        foreach (GameObject goCardObj in m_LstCardHero)
        {
            if (goCardObj.activeSelf)
            {
                lstCardHero.Add(goCardObj);
            }
        }

        lstCardHero.Sort((goCard1, goCard2) =>
        {
            CardHeroFormation scp1 = goCard1.GetComponent<CardHeroFormation>();
            CardHeroFormation scp2 = goCard2.GetComponent<CardHeroFormation>();
            if (scp1.m_SlotIdx < scp2.m_SlotIdx)
            {
                return -1;
            }
            else if (scp1.m_SlotIdx == scp2.m_SlotIdx)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });

        for (int i = 0; i < lstCardHero.Count; i++)
        {
            CardHeroFormation cardScp = lstCardHero[i].GetComponent<CardHeroFormation>();
            cardScp.SetCombatOrder(i);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
