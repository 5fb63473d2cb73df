using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// One place of a formation panel; m_SlotIndex is the place it stands for. A tap reports it.
/// </summary>
public class SlotFormation : MonoBehaviour, IPointerClickHandler
{
	public int m_SlotIndex;

	public UnityAction<int> mSlotClickCallback;

	public void OnPointerClick(PointerEventData eventData = null)
	{
		if (mSlotClickCallback != null)
		{
			mSlotClickCallback(m_SlotIndex);
		}
	}
}
