using UnityEngine;
using UnityEngine.UI;
using weldarel;

/// <summary>
/// Help dialog. title and content have to be set before Start runs, because they are copied into
/// the labels only once.
/// </summary>
public class PopupHelpUpgrade : MonoBehaviour 
{

    [SerializeField]
    private Text Title;
    [SerializeField]
    private Text TxtContent;

    public string title;
    public string content;

    // Use this for initialization
    void Start()
    {
        Title.text = title;
        TxtContent.text = content;
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void btnClose()
    {
        Destroy(this.gameObject);
    }
}
