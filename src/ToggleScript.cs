using UnityEngine;

/// <summary>
/// m_IsOn mirrors which object is shown; always change it through SetOn or SetOff so the two stay
/// in step.
/// </summary>
public class ToggleScript : MonoBehaviour
{
    // Begin Field Public
    public GameObject m_GoOn;
    public GameObject m_GoOff;
    [HideInInspector]
    public bool m_IsOn;
    // End Field Public

    // Begin Method Public
    public void SetOn()
    {
        this.m_IsOn = true;
        Util.showGo(this.m_GoOn);
        Util.hideGo(this.m_GoOff);
    }

    public void SetOff()
    {
        this.m_IsOn = false;
        Util.showGo(this.m_GoOff);
        Util.hideGo(this.m_GoOn);
    }
    // End Method Public
}
