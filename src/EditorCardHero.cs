/*
 * Lets the player drag hero cards between team slots, or click one to select or change its slot.
 * All cards share drag state through the EditorScene on the "Script" object: OnBeginDrag records
 * the dragged card in card, OnPointerEnter on another card records it in cardSwitch, and OnEndDrag
 * either swaps the two cards' parents and slot numbers or snaps the card back. After any drop both
 * fields are cleared and the scene refreshes its attack number and slot display.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EditorCardHero : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    #region needed variable
    public int slotNumber;
    public bool hasHero;
    RectTransform mRectTran;
    EditorScene mScene;
    Vector2 startPosition;

    public Camera CurrentEventCamera { get; set; }

    public int heroId;
    public HeroModel mHero;

    public Image imgNumber;
    public Image imgBgr;
    public Image imgIcon;
    public Image imgHero;
    public Text labelLucChien;

    #endregion
    public void OnEndDrag(PointerEventData eventData)
    {
        mScene.card.GetComponent<CanvasGroup>().blocksRaycasts = true;
        if (mScene.card != mScene.cardSwitch && mScene.cardSwitch != null)
        {
            Transform temp = mScene.card.transform.parent;
            mScene.card.transform.parent = mScene.cardSwitch.transform.parent;
            mScene.cardSwitch.transform.parent = temp;

            // Example: dragging the card in slot 2 onto slot 5 leaves the dragged card with slot 5
            // and the other with slot 2; both then tween to local zero inside their new parents.
            int tempInt = mScene.card.slotNumber;
            mScene.card.slotNumber = mScene.cardSwitch.slotNumber;
            mScene.cardSwitch.slotNumber = tempInt;
            Util.tweenLocalPosition(mScene.cardSwitch.mRectTran, Vector3.zero, 0.3f);
            Util.tweenLocalPosition(mScene.card.mRectTran, Vector3.zero, 0.1f);

            // currentSlot follows whichever card holds a hero after the swap; in the example, a
            // dragged card with a hero gives currentSlot 5.
            if (mScene.card.hasHero)
            {
                mScene.currentSlot = mScene.card.slotNumber;
            }
            else
            {
                mScene.currentSlot = mScene.cardSwitch.slotNumber;
            }
        }
        else
        {
            resetPosition();
        }
        mScene.card = null;
        mScene.cardSwitch = null;
        mScene.updateNumberAtk();
        mScene.fillData(mScene.currentSlot);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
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

    public void OnDrag(PointerEventData eventData)
    {
        // Keeps the last known camera when the event carries none.
        CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;

        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTran, eventData.position, CurrentEventCamera, out worldPoint);
        mRectTran.position = worldPoint;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {

        if (heroId > 0)
        {
            GameObject.Find("Script").GetComponent<EditorScene>().currentSlot = slotNumber;
            GameObject.Find("Script").GetComponent<EditorScene>().fillData(slotNumber);
        }
        else
        {
            GameObject.Find("Script").GetComponent<EditorScene>().changeSlot(slotNumber);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only one card is dragged at a time; a begin-drag while card is already set leaves the
        // shared state alone.
        if (mScene.card == null)
        {
            this.transform.parent.SetAsLastSibling();
            mScene.card = this;
            // Blocking raycasts on the dragged card lets pointer events reach the cards beneath
            // it, which is how their OnPointerEnter can set cardSwitch.
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    public void resetPosition()
    {
        mRectTran.anchoredPosition = startPosition;
    }

    // Use this for initialization
    void Start()
    {
        mRectTran = GetComponent<RectTransform>();
        // Captured once in Start; resetPosition returns the card here when a drop finds no swap
        // target.
        startPosition = mRectTran.anchoredPosition;

        mScene = GameObject.Find("Script").GetComponent<EditorScene>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
