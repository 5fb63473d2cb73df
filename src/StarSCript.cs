/*
 * Shows a rating on five star images. All five are set to off, then the first numStart are set to
 * on; for example, 3 gives three on and two off. This needs at least five images and numStart from
 * 0 to 5.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class StarSCript : UnityEngine.MonoBehaviour
{
    public List<Image> lstStar = new List<Image>();

    void Start()
    {

    }

    void Update()
    {

    }

    public void init(int numStart)
    {
        for (int i = 0; i < 5; i++)
        {
            lstStar[i].sprite = Util.createSprite("Images/Common/Icon/" + "star_off");
        }

        for (int i = 0; i < numStart; i++)
        {
            lstStar[i].sprite = Util.createSprite("Images/Common/Icon/" + "star_on");
        }
    }
}
