using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;

/// <summary>
/// The blood sacrifice popup that the huyết tế panel opens (PanelHuyetTe.onBtnClick), once the
/// heroes and souls are loaded: type is the stat (1 attack, 2 defence, 3 health), refillCallback
/// what the panel runs to show the levels again once it closes. The player gives heroes (not in
/// battle nor in the eight trigrams) and the souls of heroes, each hero for feeHero gold and each
/// soul's whole count for feeSoul gold (UserModel.miniHuyetTe); the stat's points and the points
/// its next level takes come with HUYET_TE_STATUS.
/// </summary>
public class PopupSacrifice : GameStateListener
{
	public int type;

	public OnPublicNoDataCallback refillCallback;

	public Text m_TxtLevel, m_TxtPoint, m_TxtFeeHero, m_TxtFeeSoul, m_TxtHeroes, m_TxtSouls, m_TxtFee;

	List<int> heroIds = new List<int>();
	List<int> soulIds = new List<int>();

	public static void showYourSelf(int type, OnPublicNoDataCallback refillCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Scene/MiniGame/PopupSacrifice", Util.CanvasPopupPanel);
		PopupSacrifice popup = go.GetComponent<PopupSacrifice>();
		popup.type = type;
		popup.refillCallback = refillCallback;
		popup.fillData();
	}

	void fillData()
	{
		MiniHuyetTe huyetTe = UserModel.User.miniHuyetTe;
		m_TxtLevel.text = "Cấp độ: " + huyetTe.levelHT[type - 1];
		m_TxtPoint.text = huyetTe.pointHT[type - 1] + "/" + huyetTe.requirePointHT[type - 1];
		m_TxtFeeHero.text = huyetTe.feeHero + string.Empty;
		m_TxtFeeSoul.text = huyetTe.feeSoul + string.Empty;
		List<string> names = heroIds.ConvertAll(id => UserModel.User.getHero(id).name);
		m_TxtHeroes.text = string.Join(", ", names.ToArray());
		names = soulIds.ConvertAll(id => UserModel.User.getHeroSoul(id).name + " x" + UserModel.User.getHeroSoul(id).soul);
		m_TxtSouls.text = string.Join(", ", names.ToArray());
		m_TxtFee.text = getFee() + string.Empty;
	}

	int getFee()
	{
		return heroIds.Count * UserModel.User.miniHuyetTe.feeHero + soulIds.Count * UserModel.User.miniHuyetTe.feeSoul;
	}

	/// <summary>
	/// "hero" and "soul" pick one more to give, "sacrifice" gives them, "close" closes.
	/// </summary>
	public void onBtnClick(string btn)
	{
		if (btn.Equals("hero"))
		{
			List<int> ignore = PopupListHeroScript.getListIgnoreHero(UserModel.User);
			ignore.AddRange(heroIds);
			PopupListHeroScript.showYourSelf(ignore, (data) => {
				heroIds.Add(((HeroModel)data).id);
				fillData();
			});
		}
		else if (btn.Equals("soul"))
		{
			// The soul list shows only the ids it is given.
			List<int> souls = new List<int>();
			foreach (HeroModel soul in UserModel.User.dataHeroSoul.Values)
			{
				if (soul.soul > 0 && !soulIds.Contains(soul.id))
				{
					souls.Add(soul.id);
				}
			}
			PopupListHeroScript.showYourSelfSoul(souls, (data) => {
				soulIds.Add(((HeroModel)data).id);
				fillData();
			});
		}
		else if (btn.Equals("sacrifice"))
		{
			if (heroIds.Count == 0 && soulIds.Count == 0)
			{
				Toast.show("Bạn phải chọn tướng hoặc tàn hồn để huyết tế!", 1.5f);
			}
			else if (getFee() > UserModel.User.baseInfo.gold)
			{
				Toast.show("Bạn không đủ vàng!", 1.5f);
			}
			else
			{
				PopupConfirm.showYourSelf("Bạn sẽ mất những tướng và tàn hồn này khi huyết tế. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (data) => {
					GGHttpRequest.Http.huyetTe(type, heroIds, soulIds);
				});
			}
		}
		else if (btn.Equals("close"))
		{
			closeClick();
		}
	}

	public void closeClick()
	{
		if (refillCallback != null)
		{
			refillCallback();
		}
		Destroy(gameObject);
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.HUYET_TE)
		{
			// HUYET_TE reply: [0] the gold left; the new levels and points come with it
			// (HUYET_TE_STATUS). The heroes and souls given are gone.
			UserModel.User.baseInfo.gold = GGHttpRequest.parse<CommonVector>(data).aLong[0];
			heroIds.ForEach(id => UserModel.User.dataHero.Remove(id));
			soulIds.ForEach(id => UserModel.User.dataHeroSoul.Remove(id));
			heroIds.Clear();
			soulIds.Clear();
			fillData();
			Toast.show("Huyết tế thành công!", 1.5f);
		}
		else if (eventId == XConstant.HUYET_TE_STATUS)
		{
			fillData();
		}
	}
}
