using UnityEngine;

public class SFXPool : MonoBehaviour
{

    // Begin Field SerializeField
    [SerializeField]
    private AudioSource m_AudioSource;
    // End Field SerializeField

    // Use this for initialization
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {
        // A pooled sound object hides itself once its clip has finished, so it can be reused; a
        // source with no clip stays active.
        if (m_AudioSource.clip != null && !m_AudioSource.isPlaying)
        {
            gameObject.SetActive(false);
        }
    }
}
