using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The effect of a horse summoned from its souls (ItemUseScene, CALL_HORSE): the horse's card and
/// name over a one-shot animation. When the animation ends the effect goes and onDone runs.
/// </summary>
public class EffectCallHorse : MonoBehaviour
{
	public Image iconHorse;
	public Text labelName;
	public SkeletonGraphic skeletonGraphic;

	OnPublicNoDataCallback onDone;

	void Start()
	{
		skeletonGraphic.AnimationState.Complete += delegate
		{
			if (onDone != null)
			{
				onDone();
			}
			Destroy(gameObject);
		};
	}

	public static void ShowYourself(int horseId, OnPublicNoDataCallback onDone)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Effects/HorseCall", Util.CanvasPopupPanel);
		EffectCallHorse effect = go.GetComponent<EffectCallHorse>();
		effect.iconHorse.sprite = Util.getSpriteHorseCard(horseId);
		effect.labelName.text = GGDataBase.getInstanse().getHorse(horseId).name;
		effect.onDone = onDone;
	}
}
