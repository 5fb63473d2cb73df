	/*
	 * Shows a popup for one CoPhuModel. showYourSelf builds it from a prefab, fillData sets the
	 * icon, texts and two bonus rows, and the callback array wires up the upgrade and change
	 * actions. Both buttons hide the popup first, then run the matching callback with the stored
	 * id before destroying the popup.
	 */
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class PopupCophuInfo : MonoBehaviour
	{
		[SerializeField]
		private ItemUIScript m_ItemUI;

		[SerializeField]
		private Text m_TxtName;
		[SerializeField]
		private Text m_TxtLvl;
		[SerializeField]
		private Text m_TxtDesc;

		[SerializeField]
		private GameObject[] m_GoParams;

		private OnPublicDataCallback onChangeCB;
		private OnPublicDataCallback onUpgradeCB;

		int id
		{
			get;
			set;
		}

		/// <summary>
		/// For "upgrade", this popup is destroyed only inside PopupUpgradeCophu's callback, so
		/// onUpgradeCB fires after the upgrade popup reports back. "change" fires onChangeCB right
		/// after the hide, and any other string does nothing.
		/// </summary>
		public void onBtnClick(string type)
		{
			if (type.Equals("upgrade"))
			{ 
				this.gameObject.GetComponent<TweenPopup>().onHide(delegate(object data) { PopupUpgradeCophu.showYourSelf1(id,delegate(object data1) {
						if (onUpgradeCB != null)
							onUpgradeCB(id);
						GameObject.Destroy(gameObject);
					});});
			} 
			else if (type.Equals("change")) 
			{
				this.gameObject.GetComponent<TweenPopup> ().onHide (
					delegate(object data) {
						if (onChangeCB != null)
							onChangeCB (id);
						GameObject.Destroy (gameObject);
					});
			}
		}

		public void fillData(CoPhuModel cpm)
		{
			id = cpm.id;

			m_ItemUI.setIdItem(cpm.id);
			m_ItemUI.setItemAllTexture ((int)Enum_AllItemType.CO_PHU, cpm.resKey,cpm.level);
			m_ItemUI.fillTextNum (cpm.level);
			m_ItemUI.fillTextNum (-1);
			m_TxtName.text = cpm.name;
			m_TxtLvl.text = "Cấp độ: " + Util.strLvlCophu (cpm.level);
			m_TxtDesc.text = cpm.desc;

			// Database entry for the same resKey. Its bonus rows are shown when the item has no
			// point_type of its own.
			CoPhuModel cpmat0 = GGDataBase.getInstanse().getCophu(cpm.resKey);

			Debug.Log("COUNT1: "+(cpm.point_type != null ? cpm.point_type.Count : 0));
			Debug.Log("COUNT2: "+cpmat0.point_type.Count);
			if (cpm.point_type != null)
			{
				// Each point_type value is one above the icon index passed to getSpriteIconByType,
				// so a stored 3 picks icon 2. Both rows read indexes 0 and 1 of point_type and
				// point.
				m_GoParams[0].GetComponentInChildren<Image>().sprite = Util.getSpriteIconByType(cpm.point_type[0]-1);
				m_GoParams[0].GetComponentInChildren<Text>().text = cpm.point[0] + "%";
				m_GoParams[1].GetComponentInChildren<Image>().sprite = Util.getSpriteIconByType(cpm.point_type[1]-1);
				m_GoParams[1].GetComponentInChildren<Text>().text = cpm.point[1] + "%";
			}
			else
			{
				m_GoParams [0].GetComponentInChildren<Image> ().sprite = Util.getSpriteIconByType (cpmat0.point_type [0] - 1);
				m_GoParams [0].GetComponentInChildren<Text> ().text = cpmat0.point [0] + "%";
				m_GoParams [1].GetComponentInChildren<Image> ().sprite = Util.getSpriteIconByType (cpmat0.point_type [1] - 1);
				m_GoParams [1].GetComponentInChildren<Text> ().text = cpmat0.point [1] + "%";
			}
		}

		/// <summary>
		/// Index 0 becomes the upgrade callback and index 1 the change callback. A shorter array
		/// leaves the rest null, and extra entries are ignored.
		/// </summary>
		public static void showYourSelf( CoPhuModel model , OnPublicDataCallback[] onClickCallback = null)
		{
			GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupCophuInfo", Util.CanvasPopupPanel);
			PopupCophuInfo scrip = go.GetComponent<PopupCophuInfo>();
			scrip.fillData(model);
			if (onClickCallback != null)
			{
				if (onClickCallback.Length > 0)
					scrip.onUpgradeCB = onClickCallback[0];
				if (onClickCallback.Length > 1)
					scrip.onChangeCB = onClickCallback[1];
			}
		}

		// Use this for initialization
		void Start ()
		{
			
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
	}
