using UnityEngine;

/// <summary>
/// Component meant to sit on a spawned effect object so an animation event or caller can remove it.
/// </summary>
public class EffectScript : MonoBehaviour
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
    /// Destroys the whole GameObject, not just this component; do not call it on an object that
    /// must stay in the scene.
    /// </summary>
    public void DestroyEffect()
    {
        Destroy(this.gameObject);
    }
}
