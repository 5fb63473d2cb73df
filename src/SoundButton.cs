/*
 * Adds a click sound to the Button on the same object. Start registers a listener that plays the
 * assigned clip or, when none is set, the sound named by defaultSound; without a Button, nothing
 * is registered.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    // Begin Field SerializeField
    [SerializeField]
    private AudioClip m_AudioClip;
    // End Field SerializeField
    public string defaultSound = "default_button1";

    // Use this for initialization
    void Start()
    {
        Button btn = GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.AddListener(() =>
            {
                if (m_AudioClip != null)
                {
                    GGSoundManager.Sound.playSFX(m_AudioClip);
                }
                else
                {
                    GGSoundManager.Sound.playSFX(defaultSound);
                }
            });
        }
    }
}
