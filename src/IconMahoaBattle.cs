/*
 * Shows a star level as a row of stones on a battle card. setMaHoaLevel picks one stone sprite for
 * each band of three levels and fills that many stone renderers, while Update advances an optional
 * repeat timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconMahoaBattle : MonoBehaviour 
{
	public GameObject m_GoGroupIcon;
	public GameObject m_GoBgrMax;
	public GameObject m_GoBgrNormal;
	public List<SpriteRenderer> m_LstStoneMaHoa;

	private ActionRepeatTimer m_ActionTest;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Example: level 8 falls in the 7 to 9 band, so numStone is 2; the first two renderers get the
	/// stone sprite and the rest are cleared. A level of 0 or below hides the group, and a level
	/// above 21 shows the max background and clears every stone.
	/// </summary>
	public void setMaHoaLevel(int evilLevel) {
		string path = "Images/battle/";
		string pathStone = "";
		int numStone = 1;
		bool isMaxMaHoa = false;
		if (evilLevel <= 0) {

		} else if (evilLevel <= 3) {
			pathStone = path + "mahoa_stone_1_3";
			numStone = evilLevel;
		} else if (evilLevel <= 6) {
			pathStone = path + "mahoa_stone_4_6";
			numStone = evilLevel - 3;
		} else if (evilLevel <= 9) {
			pathStone = path + "mahoa_stone_7_9";
			numStone = evilLevel - 6;
		} else if (evilLevel <= 12) {
			pathStone = path + "mahoa_stone_10_12";
			numStone = evilLevel - 9;
		} else if (evilLevel <= 15) {
			pathStone = path + "mahoa_stone_13_15";
			numStone = evilLevel - 12;
		} else if (evilLevel <= 18) {
			pathStone = path + "mahoa_stone_16_18";
			numStone = evilLevel - 15;
		} else if (evilLevel <= 21) {
			pathStone = path + "mahoa_stone_19_21";
			numStone = evilLevel - 18;
		} else if (evilLevel > 21) {
			pathStone = "";
			numStone = 0;
			isMaxMaHoa = true;
		}

		Debug.Log("-- path stone: " + pathStone + " num stone: " + numStone);
		if (evilLevel <= 0) {
			m_GoGroupIcon.gameObject.SetActive (false);
		} else {
			m_GoGroupIcon.gameObject.SetActive (true);
			if (isMaxMaHoa) {
				m_GoBgrMax.SetActive(true);
				m_GoBgrNormal.SetActive(false);
			} else {
				m_GoBgrMax.SetActive(false);
				m_GoBgrNormal.SetActive(true);
			}

			int count = m_LstStoneMaHoa.Count;
			Sprite sprCur = Resources.Load<Sprite>(pathStone);
			for (int i = 0; i < count; i++) {
				if (i < numStone) {
					m_LstStoneMaHoa [i].sprite = sprCur;
				} else {
					m_LstStoneMaHoa [i].sprite = null;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (m_ActionTest != null) {
			m_ActionTest.UpdateTimer(Time.deltaTime);
		}
	}
}
