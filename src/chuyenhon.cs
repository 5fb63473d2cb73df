/*
 * Shows one hero's art and class icon, with a marker shown when starOver is positive, and forwards
 * two animation events to the Chuyenhon_Scene found in the scene.
 */
using pbdson;
using UnityEngine;
using UnityEngine.UI;

public class chuyenhon : MonoBehaviour
{
    public Image hero;
    public Image m_class;
    public Image m_evil;

    /// <summary>
    /// A skin sprite is used when idSkin is positive. The class and marker images are set only when
    /// both are assigned. getHero must return a hero, since m is dereferenced.
    /// </summary>
    public void init(int heroId)
    {
        Debug.Log("SAAAAA: " + heroId);
        HeroModel m = UserModel.getInstance().getHero(heroId);

        if (m.idSkin > 0)
        {
            hero.sprite = Util.getSpriteHeroSkin(m.idSkin);
        }
        else
        {
            hero.sprite = Util.getSpriteHeroCard(heroId);
        }
        if (m_class != null && m_evil != null)
        {
            m_class.sprite = Util.getClassType(m.classType);
            if (m.starOver > 0)
            {
                Util.showGo(m_evil.gameObject);
            }
            else
            {
                Util.hideGo(m_evil.gameObject);
            }
        }
        
    }

    private void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void startAnimDefau()
    {
        // FindObjectOfType searches the scene on each call and returns null when no
        // Chuyenhon_Scene exists.
        FindObjectOfType<Chuyenhon_Scene>().startAnimDefau();
    }

    public void startAnimDone()
    {
        FindObjectOfType<Chuyenhon_Scene>().startAnimDone();
    }
}
