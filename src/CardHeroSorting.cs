using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A hero card of the line-up screen (SortCardScene). Dragged onto another card, the two swap
/// their panels; the scene's card field holds the dragged card and cardSwitch the card under the
/// pointer. A tap shows the card's hero in the scene's stats. slotId is the panel the card
/// belongs to.
/// </summary>
public class CardHeroSorting : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public bool hasHero;
	public int heroId;
	public int slotId;
	public Image imgNumber;
	public Image imgIcon;
	public Image imgHero;

	private RectTransform mRectTran;
	private SortCardScene mScene;
	private Vector2 startPosition;

	void Start()
	{
		mRectTran = GetComponent<RectTransform>();
		startPosition = mRectTran.anchoredPosition;
		mScene = FindObjectOfType<SortCardScene>();
	}

	public void OnBeginDrag(PointerEventData eventData = null)
	{
		if (mScene.card == null)
		{
			// The panel goes last among its siblings, so the dragged card draws above the others.
			transform.parent.SetAsLastSibling();
			mScene.card = this;
			GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		Vector3 globalMousePos;
		RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTran, eventData.position, eventData.pressEventCamera, out globalMousePos);
		mRectTran.position = globalMousePos;
	}

	public void OnPointerEnter(PointerEventData eventData = null)
	{
		if (mScene.card != null && mScene.card != this)
		{
			mScene.cardSwitch = this;
		}
	}

	public void OnPointerExit(PointerEventData eventData = null)
	{
		// Leaving the hovered card drops it as the swap target.
		if (mScene.cardSwitch == this)
		{
			mScene.cardSwitch = null;
		}
	}

	/// <summary>
	/// Dropped on another card: the two cards swap panels. Dropped anywhere else (or on itself):
	/// the card goes back where it was.
	/// </summary>
	public void OnEndDrag(PointerEventData eventData = null)
	{
		if (mScene.card == null)
		{
			return;
		}
		mScene.card.GetComponent<CanvasGroup>().blocksRaycasts = true;
		if (mScene.cardSwitch != null && mScene.card != mScene.cardSwitch)
		{
			Transform current = mScene.card.transform.parent;
			mScene.card.transform.parent = mScene.cardSwitch.transform.parent;
			mScene.cardSwitch.transform.parent = current;
			Util.tweenLocalPosition(mScene.cardSwitch.mRectTran, Vector3.zero, 0.3f, GoEaseType.BackOut);
			Util.tweenLocalPosition(mScene.card.mRectTran, Vector3.zero, 0.1f, GoEaseType.BackOut);
		}
		else
		{
			mScene.card.resetPosition();
		}
		mScene.card = null;
		mScene.cardSwitch = null;
		mScene.updateNumberAtk();
	}

	public void OnPointerClick(PointerEventData eventData = null)
	{
		if (hasHero && heroId > 0)
		{
			mScene.fillData(heroId);
		}
	}

	public void resetPosition()
	{
		mRectTran.anchoredPosition = startPosition;
	}
}
