using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A hero card over the slots of a formation panel: the hero's head, name, a note under it, its
/// order in combat, and its stats when the info is shown. A tap reports the hero; a drag, when
/// allowed, moves the card and reports where it was dropped, for the panel to snap it to a slot.
/// </summary>
public class CardHeroFormation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
	public HeroHeadScript m_HeroHead;
	public Text labelName;
	public Text labelNote;
	public Text labelOrder;
	public Text labelHp;
	public Text labelInfo;

	[HideInInspector]
	public HeroModel m_HeroModel;
	[HideInInspector]
	public int m_SlotIdx = -1;
	[HideInInspector]
	public bool m_AllowDrag;
	[HideInInspector]
	public bool m_AllowShowInfoOnCard;

	public UnityAction<HeroModel> mHeroClickCallback;
	public UnityAction<Vector2, GameObject> mHeroDropCallback;

	private bool mDragging;

	/// <summary>
	/// Shows the hero at that slot; the stats show on the card when the panel allows it, the health
	/// when asked.
	/// </summary>
	public void SetHeroInfo(HeroModel heroModel, int slotIdx, bool isShowHp = false)
	{
		m_HeroModel = heroModel;
		m_SlotIdx = slotIdx;
		m_HeroHead.SetHero(heroModel);
		labelName.text = heroModel.name;
		labelNote.text = string.Empty;
		labelInfo.text = "Công " + heroModel.atk + " Thủ " + heroModel.def + " Máu " + heroModel.hp;
		labelHp.text = string.Empty + heroModel.hp;
		labelHp.gameObject.SetActive(isShowHp);
		ShowHeroInfo(m_AllowShowInfoOnCard);
	}

	public void SetNote(string note)
	{
		labelNote.text = note;
	}

	public void SetSlotIndex(int slotIdx)
	{
		m_SlotIdx = slotIdx;
	}

	/// <summary>
	/// The place in the order of attack, counted from 0 and shown from 1.
	/// </summary>
	public void SetCombatOrder(int order)
	{
		labelOrder.text = string.Empty + (order + 1);
	}

	public void ShowHeroInfo(bool show)
	{
		labelInfo.gameObject.SetActive(show);
	}

	public void SetCardPosition(Vector2 position)
	{
		GetComponent<RectTransform>().anchoredPosition = position;
	}

	public void MoveToPosition(Vector2 position)
	{
		Util.tweenLocalPosition(transform, new Vector3(position.x, position.y, 0f), 0.2f, GoEaseType.Linear);
	}

	public void OnBeginDrag(PointerEventData eventData = null)
	{
		if (!m_AllowDrag)
		{
			return;
		}
		mDragging = true;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!mDragging || eventData == null)
		{
			return;
		}
		RectTransform rect = GetComponent<RectTransform>();
		Vector3 worldPoint;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, eventData.position, eventData.pressEventCamera, out worldPoint);
		rect.position = worldPoint;
	}

	public void OnEndDrag(PointerEventData eventData = null)
	{
		if (!mDragging)
		{
			return;
		}
		mDragging = false;
		if (mHeroDropCallback != null)
		{
			mHeroDropCallback(GetComponent<RectTransform>().anchoredPosition, gameObject);
		}
	}

	public void OnPointerClick(PointerEventData eventData = null)
	{
		if (m_HeroModel != null && mHeroClickCallback != null)
		{
			mHeroClickCallback(m_HeroModel);
		}
	}
}
