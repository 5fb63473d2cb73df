/*
 * Plays a one-shot Spine UI animation. Start hooks the animation's completion so that the optional
 * callback runs and the object destroys itself, while finished does the same but destroys parent
 * instead.
 */
using UnityEngine;
using weldarel;
using Spine.Unity;

public class GGAnimation : MonoBehaviour {
	public CallFunc mCallBack = null;
	public GameObject parent;
	public SkeletonGraphic skeletonGraphic;
	// Use this for initialization

	void Start () {
		if (skeletonGraphic != null) {
			skeletonGraphic.AnimationState.Event += HandleEvent;
			skeletonGraphic.AnimationState.Complete += delegate {
				if (mCallBack != null) {
					mCallBack.execute ();
				}
				Destroy (gameObject);
			};
		}
	}

	void HandleEvent (Spine.TrackEntry entry, Spine.Event e)
	{
	}

	private void finished() {
		if (mCallBack != null) {
			mCallBack.execute ();
		}
		Destroy (parent);
	}
}
