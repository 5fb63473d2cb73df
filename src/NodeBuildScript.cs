/*
 * Colours a minimap dot by owner: 1 red, 2 blue, 3 green. Any other value leaves the previous
 * colour in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeBuildScript : MonoBehaviour {
    public Image m_ImgDot;

	// Use this for initialization
	void Start () {
	
	}

    public void initData(int type)
    {
        if(type == 1)
        {
            m_ImgDot.color = Color.red;
        }
        else if(type == 2)
        {
            m_ImgDot.color = Color.blue;
        }
        else if (type == 3)
        {
            m_ImgDot.color = Color.green;
        }
    }
}
