using UnityEngine;

public class PopupHelpCup : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Closing destroys the popup outright.
    /// </summary>
    public void onClose()
    {
        Destroy(this.gameObject);
    }
}
