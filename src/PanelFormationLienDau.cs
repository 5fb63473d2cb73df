/*
 * Lays out a team of up to five hero cards on formation slots and lets the player rearrange them
 * by drag and drop. Start sets every slot to attack or defence mode and creates five hidden cards,
 * so SetHeros works only after Start has run. Dropping a card snaps it to the nearest slot in
 * range and swaps it with any card already there. After every change, combat order is renumbered
 * by slot index. mFormationChangedCb then receives the TeamFormation built from all five card
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelFormationLienDau : MonoBehaviour 
{
	public enum ModeFormation{
		MODE_SHIELD,
		MODE_SWORD
	};

	// ======================

	public List<GameObject> m_LstGoSlot;
	public GameObject m_PrefabCardHero;
	public GameObject m_GoPanelSort;
	public ModeFormation m_ModeFomation;
	public delegate void DeleagateFormationChanged(TeamFormation teamFormation);

	// ====================== 

	public DeleagateFormationChanged mFormationChangedCb;
	private List<GameObject> m_LstCardHero = new List<GameObject>();
	private TeamFormation mTeamFormation = new TeamFormation();

	// =======================

	void Start()
	{
		foreach (GameObject go in m_LstGoSlot) {
			SlotFormation slot = go.GetComponent<SlotFormation>();
			if (m_ModeFomation == ModeFormation.MODE_SWORD) {
				slot.SetSlotAttack();
			} else {
				slot.SetSlotDefense();
			}
		}

		// Five is the fixed card pool size, and SetHeros shows at most this many heroes. The cards
		// start hidden and parked on slot 0 until SetHeros places them.
		for (int i = 0; i < 5; i++) {
			GameObject goCardHero = Instantiate(m_PrefabCardHero, m_GoPanelSort.transform);
			m_LstCardHero.Add(goCardHero);
			Util.hideGo(goCardHero);

			CardHeroFormation pc = goCardHero.GetComponent< CardHeroFormation >();
			pc.SetCardPosition(GetSlotPosition(0));
            pc.m_AllowShowInfoOnCard = true;
		}
	}

	/// <summary>
	/// Card i shows hero i of the list, and extra heroes beyond the pool are ignored. Before Start
	/// the pool is empty, so sizeCard is 0 and no card is shown. allowEdit decides only whether
	/// cards can be dragged.
	/// </summary>
	public void SetHeros(List<HeroModel> lstHeroModel, bool allowEdit, bool isShowHp = false)
	{
		Debug.Log("------ Load panel formation - num heros: " + lstHeroModel.Count);
		// Hide all card hero
		foreach (GameObject goCardHero in m_LstCardHero) {
			Util.hideGo(goCardHero);
		}

		int sizeCard = Mathf.Min(lstHeroModel.Count, m_LstCardHero.Count);
		for(int i = 0; i < sizeCard; i++)
		{
			HeroModel heroModel = lstHeroModel[i];

			// A card is positioned by the hero's own slotNumber, not by its place in the list.
			int slotIdx = heroModel.slotNumber;
			// Get card hero as idx
			GameObject goCardHero = m_LstCardHero[i];

			CardHeroFormation pc = goCardHero.GetComponent< CardHeroFormation >();

			Util.showGo(goCardHero);

			pc.SetHeroInfo(heroModel, slotIdx, isShowHp);
			pc.mHeroClickCallback = onHeroClick;
			pc.mHeroDropCallback = onHeroDrop;
			pc.m_AllowDrag = allowEdit;
			pc.SetCardPosition(GetSlotPosition(slotIdx));
		}
			
		UpdateCombatOrder();

		if (lstHeroModel.Count > 0) {
		}
	}
		
	public Vector2 GetSlotPosition(int slotIdx)
	{
		if (slotIdx < m_LstGoSlot.Count) {
			RectTransform transform = m_LstGoSlot[slotIdx].GetComponent<RectTransform>();
			return transform.anchoredPosition;
		}

		return Vector2.zero;
	}

	public void onHeroClick(HeroModel heroModel)
	{
		Debug.Log("---------- Show info: " + heroModel.name);
	}

	public TeamFormation GetTeamFormation()
	{
		mTeamFormation.SetListCardFormation(m_LstCardHero);
		return mTeamFormation;
	}

	public void onHeroDrop(Vector2 pointDrop, GameObject goCardDrag)
	{
		Debug.Log("------- Hero drop at: " + pointDrop);
		// Compare the drop point with every slot
		float maxDistance = 70;
		float minDis = 99999;

		// Check hero will drop on 
		int idxSlotClosest = -1;
		foreach (GameObject goSlot in m_LstGoSlot) {
			RectTransform rectTransformSlot = goSlot.GetComponent<RectTransform>();
			Vector2 pos = rectTransformSlot.anchoredPosition;
			float dis = Vector2.Distance(pointDrop, pos);
			if (dis < minDis && dis < maxDistance) {
				minDis = dis;
				idxSlotClosest = goSlot.GetComponent<SlotFormation>().m_SlotIndex;
			}
		}

		// Reset position
		if (idxSlotClosest < 0) {
			CardHeroFormation c = goCardDrag.GetComponent< CardHeroFormation >();
			c.MoveToPosition(GetSlotPosition(c.m_SlotIdx));
		} else {
			// Find hero has this pos to switch		
			GameObject goHeroDrop = null;
			foreach (GameObject go in m_LstCardHero) {
				if (go.activeSelf == false) {
					continue;
				}

				if (go == goCardDrag) {
					continue;
				}

				CardHeroFormation pc = go.GetComponent< CardHeroFormation >();
				if (pc.m_SlotIdx == idxSlotClosest) {
					goHeroDrop = go;
					break;
				}
			}

			// Switch Pos
			CardHeroFormation dragCard = goCardDrag.GetComponent< CardHeroFormation >();
			// The old index is saved before the dragged card is reassigned, because the displaced
			// card needs it to take that slot.
			int currentSlotIdx = dragCard.m_SlotIdx;
			dragCard.MoveToPosition(GetSlotPosition(idxSlotClosest));
			dragCard.SetSlotIndex(idxSlotClosest);

			if (goHeroDrop != null) {
				// Move the card that held this slot to the dragged card's old slot
				CardHeroFormation hitCard = goHeroDrop.GetComponent<CardHeroFormation>();
				Debug.Log("--------- Card be dropped on: " + hitCard.m_HeroModel.name);

				hitCard.MoveToPosition(GetSlotPosition(currentSlotIdx));
				hitCard.SetSlotIndex(currentSlotIdx);
			} else {
				Debug.Log("--------- Nocard be dropped on");
			}
		}

		UpdateCombatOrder();

		if (mFormationChangedCb != null) {
			mFormationChangedCb(GetTeamFormation());
		}
	}
		
	/// <summary>
	/// Visible cards are sorted by slot index and numbered from 0. For example, cards on slots 4, 1
	/// and 2 get combat orders 2, 0 and 1. Hidden cards keep whatever order they had before.
	/// </summary>
	private void UpdateCombatOrder()
	{
		// List only visible card hero
		List<GameObject> lstCardHeroShow = new List<GameObject>();
		foreach (GameObject go in m_LstCardHero) {
			if (go.activeSelf) {
				lstCardHeroShow.Add(go);
			}
		}

		lstCardHeroShow.Sort(delegate (GameObject goCard1, GameObject goCard2) {
			CardHeroFormation c1 = goCard1.GetComponent< CardHeroFormation >();
			CardHeroFormation c2 = goCard2.GetComponent< CardHeroFormation >();
			if (c1.m_SlotIdx < c2.m_SlotIdx) {
				return -1;
			} else if (c1.m_SlotIdx == c2.m_SlotIdx) {
				return 0;
			} else {
				return 1;
			}
		});

		for (int i = 0; i < lstCardHeroShow.Count; i++) {
			CardHeroFormation pc = lstCardHeroShow[i].GetComponent< CardHeroFormation >();
			pc.SetCombatOrder(i);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
