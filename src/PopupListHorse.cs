using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The horse picker: the player's horses, by name, but those whose ids are left out. Tapping a
/// horse hands its HorseModel to the callback and closes the picker.
/// </summary>
public class PopupListHorse : GameStateListener
{
	[SerializeField]
	private VerticalPoolGroup m_VPool;

	private OnPublicDataCallback onCellClickCB;
	private readonly List<int> lstIgnoreHorse = new List<int>();

	/// <summary>
	/// The horses come from UserModel.dataHorse (GET_LIST_HORSE), already loaded by the caller.
	/// </summary>
	public static void showYourSelf(List<int> ignoreIds, OnPublicDataCallback onCellClickCallback = null)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupListHorse", Util.CanvasPopupPanel);
		PopupListHorse popup = go.GetComponent<PopupListHorse>();
		popup.onCellClickCB = onCellClickCallback;
		if (ignoreIds != null)
		{
			popup.lstIgnoreHorse.AddRange(ignoreIds);
		}
		popup.fillData();
	}

	void fillData()
	{
		// Each cell: the horse's card, its name with "+star" when it has stars, and its level.
		m_VPool.howToUseCellData((go, data) =>
		{
			HorseModel horse = (HorseModel)data;
			go.GetComponent<Image>().sprite = Util.getSpriteHorseCard(horse.id);
			go.GetComponent<Text>().text = (horse.star > 0 ? horse.name + " +" + horse.star : horse.name) + " - Cấp " + horse.level;
			Button button = go.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => selectHorse(horse.id));
		});
		List<object> adapter = new List<object>();
		foreach (HorseModel horse in UserModel.User.dataHorse.Values.OrderBy(h => h.name))
		{
			if (!lstIgnoreHorse.Contains(horse.id))
			{
				adapter.Add(horse);
			}
		}
		m_VPool.setAdapter(adapter);
	}

	/// <summary>
	/// The tap on a horse's cell; an id the list does not show is not taken.
	/// </summary>
	public void selectHorse(int horseId)
	{
		if (!UserModel.User.dataHorse.ContainsKey(horseId) || lstIgnoreHorse.Contains(horseId))
		{
			return;
		}
		if (onCellClickCB != null)
		{
			onCellClickCB(UserModel.User.getHorse(horseId));
		}
		closePopup();
	}

	public void closePopup()
	{
		Destroy(gameObject);
	}
}
