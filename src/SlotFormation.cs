using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// One place of a formation panel; m_SlotIndex is the place it stands for. A tap reports it. A
/// league panel marks it as a place of an attack team (sword) or a defence team (shield).
/// </summary>
public class SlotFormation : MonoBehaviour, IPointerClickHandler
{
	public int m_SlotIndex;

	public UnityAction<int> mSlotClickCallback;
	public GameObject m_GoSword;
	public GameObject m_GoShield;

	public void SetSlotAttack()
	{
		m_GoSword.SetActive(true);
		m_GoShield.SetActive(false);
	}

	public void SetSlotDefense()
	{
		m_GoSword.SetActive(false);
		m_GoShield.SetActive(true);
	}

	public void OnPointerClick(PointerEventData eventData = null)
	{
		if (mSlotClickCallback != null)
		{
			mSlotClickCallback(m_SlotIndex);
		}
	}
}
