/*
 * Fills a hero head icon for the result panels: sprite and border come from ids, a dead hero gets
 * a grayscale look and a dead mark, and attack and defense texts and fill bars are filled when
 * present.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroIcon : MonoBehaviour {

	public Image iconHero;
	public Image borderHero;
	public Image imgDead;
	public Text txtPointAtk;
	public Text txtPointDef;
	[SerializeField] private Image bg_percAtk;
	[SerializeField] private Image bg_percDef;

	/// <summary>
	/// percAtk and percDef are fill amounts from 0 to 1; text and bar fields left unassigned are
	/// skipped.
	/// </summary>
	public void initData (int heroId, int border, bool isDead, long pointAtk = 0, long pointDef = 0, float percAtk = 0, float percDef = 0) {
		iconHero.sprite = Util.getSpriteHeroHead (heroId);
		borderHero.sprite = Util.getHeroBorder (border);

		if (isDead) {
			imgDead.gameObject.SetActive (true);
			// Dead icons switch both images to the Grayscale material, while living ones keep
			// whatever material they already have.
			iconHero.material = Resources.Load ("Materials/Grayscale", typeof(Material)) as Material;
			borderHero.material = Resources.Load ("Materials/Grayscale", typeof(Material)) as Material;
		} else {
			imgDead.gameObject.SetActive (false);
		}

		if(txtPointAtk) {
			txtPointAtk.text = Util.FormatVan (pointAtk);
		}

		if (txtPointDef) {
			txtPointDef.text = Util.FormatVan (pointDef);
		}

		if (bg_percAtk) {
			bg_percAtk.fillAmount = percAtk;
		}

		if (bg_percDef) {
			bg_percDef.fillAmount = percDef;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
