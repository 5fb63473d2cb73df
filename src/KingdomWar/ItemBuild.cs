/*
 * Fills one building entry of the catalog list and scrolls the scene to that building when
 * clicked. initData must run before buildClick so the stored id is set, and Start must have found
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace KingdomWar {
public class ItemBuild : MonoBehaviour 
{
	public Image icon;
	public Text labelName;
	public Text labelOwner;

	private KingdomWarScene mScene;
	private int id;

	// Use this for initialization
	void Start () {
		mScene = GameObject.Find ("Script").GetComponent<KingdomWarScene> ();
	}

	public void initData(int id, string name, int owner)
	{
		labelName.text = name;

		// Owners 1 to 3 each get their own label and sprite; any other value, such as 0, gets the
		// default label and sprite.
		if(owner == 1)
		{
			labelOwner.text = "Ngô Quốc";
			icon.sprite = Util.createSprite("Images/KingdomWar/building/build_ngo");
		}
		else if(owner == 2)
		{
			labelOwner.text = "Ngụy Quốc";
			icon.sprite = Util.createSprite("Images/KingdomWar/building/build_nguy");
		}
		else if(owner == 3)
		{
			labelOwner.text = "Thục Quốc";
			icon.sprite = Util.createSprite("Images/KingdomWar/building/build_thuc");
		}
		else
		{
			labelOwner.text = "Trung Lập";
			icon.sprite = Util.createSprite("Images/KingdomWar/building/build_default");
		}

		this.id = id;
	}
	
	public void buildClick() {
		mScene.scrollToBuild(id);
	}

	// Update is called once per frame
	void Update () {
	}
}
}
