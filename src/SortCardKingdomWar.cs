/*
 * Drag-and-drop hero cards in PopupChangeHeroKingofWarScript, coordinated through the popup's
 * shared card (being dragged) and cardSwitch (hovered target) fields. Begin drag claims card,
 * entering another card sets cardSwitch, and end drag swaps the two cards' parent slots or snaps
 * back. Both fields are then cleared and updateNumberAtk is called. Clicking a card with a hero
 * passes its heroId to fillData.
 */
using UnityEngine;
using LuaFramework;
using pbdson;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Holoville.HOTween;

public class SortCardKingdomWar : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{
	public bool hasHero;
    private RectTransform mRectTran;
    private PopupChangeHeroKingofWarScript mScene;
    private Vector2 startPosition;
    public int heroId;
    public int slotId;
    public Image imgNumber;
    public Image imgBgr;
    public Image imgIcon;
    public Image imgHero;
    /// <summary>
    /// Keeps the last non-null press camera so OnDrag still has one when an event carries none.
    /// </summary>
    public Camera CurrentEventCamera { get; set; }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Turns raycasts back on after OnBeginDrag disabled them, so the card can again receive
        // pointer events.
        mScene.card.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // The cards swap parents, then each tweens to local zero in its new slot; the dragged card
        // settles faster (0.1s against 0.3s).
        if (mScene.card != mScene.cardSwitch && mScene.cardSwitch!=null)
        {
            Transform current = mScene.card.transform.parent;//initial
            mScene.card.transform.parent = mScene.cardSwitch.transform.parent;
            mScene.cardSwitch.transform.parent = current;
            Util.tweenLocalPosition(mScene.cardSwitch.mRectTran, Vector3.zero, 0.3f, GoEaseType.BackOut);
            Util.tweenLocalPosition(mScene.card.mRectTran, Vector3.zero, 0.1f, GoEaseType.BackOut);
        }
        else
        {
            resetPosition();
        }
        //reset card
        mScene.card = null;
        // Clearing both is required because OnBeginDrag only starts a drag while card is null.
        mScene.cardSwitch = null;
		mScene.updateNumberAtk ();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only counts while a drag is active and the pointer is over a different card.
        if (mScene.card != null && mScene.card != this)
        {
            mScene.cardSwitch = this;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the hovered card drops it as the swap target.
        if (mScene.cardSwitch == this)
        {
            mScene.cardSwitch = null;
        }
    }
	/// <summary>
	/// Places the card at the pointer, projected onto the card's own rect plane.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
    {
        CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
        Vector3 globalMousePos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTran, eventData.position, CurrentEventCamera, out globalMousePos);
        mRectTran.position = globalMousePos;
    }
    #region IPointerClickHandler

    /// <summary>
    /// A heroId of 0 or below marks an empty slot and is ignored.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (heroId > 0)
        {
            GameObject.Find("PopupChangeHeroKingofWar(Clone)").GetComponent<PopupChangeHeroKingofWarScript>().fillData(heroId);
        }
    }
    #endregion
	public void OnBeginDrag(PointerEventData eventData)
	{
       
        // Allows only one drag at a time. The parent is moved to last sibling so the card draws
        // above the others.
        if (mScene.card == null)
		{
			transform.parent.SetAsLastSibling();
			mScene.card = this;
			GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}
    public void resetPosition()
    {
        mRectTran.anchoredPosition = startPosition;
    }
	// Use this for initialization
	void Start ()
    {
        // The start position kept here is where resetPosition returns; the popup is found by its
        // clone name, so it must exist before this Start.
        mRectTran = GetComponent<RectTransform>();
        startPosition = mRectTran.anchoredPosition;
        mScene = GameObject.Find("PopupChangeHeroKingofWar(Clone)").GetComponent<PopupChangeHeroKingofWarScript>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
