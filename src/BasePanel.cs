/*
 * Base for tabbed panels. It shows and hides its GameObject, playing the TweenPopup show or hide
 * animation when one is attached, and records the tab id passed to initData. Callers can pass a
 * callback that runs once the animation, or the instant toggle, has finished.
 */
using UnityEngine;

public class BasePanel : GameStateListener {

	protected int idTab;

	// Use this for initialization
	void Start () {
	
	}

    public void turnOff(OnPublicNoDataCallback onTweenCompleteCallback = null)
    {
        TweenPopup tween = gameObject.GetComponent<TweenPopup>();
        if (tween != null)
        {
            // The object is hidden only after the hide tween completes, so the animation stays
            // visible while it plays.
            tween.onHide(new OnPublicDataCallback((data) =>
               {
                   Util.hideGo(gameObject);
                   if (onTweenCompleteCallback != null)
                   {
                       onTweenCompleteCallback();
                   }
               }));
		} 
        
        else
        {
			Util.hideGo(gameObject);
			if (onTweenCompleteCallback != null)
            {
				onTweenCompleteCallback();
			}
		}

     
    }

    public void turnOn(OnPublicNoDataCallback onTweenCompleteCallback = null)
    {
        // The object is shown before the tween starts, since an inactive object cannot animate.
        Util.showGo(gameObject);
		TweenPopup tween = gameObject.GetComponent<TweenPopup>();
		if (tween != null) {
			tween.onShow (new OnPublicDataCallback ((data) => {
				
				if (onTweenCompleteCallback != null) {
					onTweenCompleteCallback ();
				}

          }));
        } else if (onTweenCompleteCallback != null)
        {
            onTweenCompleteCallback();
        }
    }

	public virtual void initData(int idTab)
    {
		this.idTab = idTab;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
