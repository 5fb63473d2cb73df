using UnityEngine;

/// <summary>
/// A battle card's bar (health or stamina): the bar's width follows the share it is given.
/// </summary>
public class ProgressHealth : MonoBehaviour
{
	public Transform bar;

	public float percent = 1f;

	/// <summary>
	/// Fills the bar to percent (0 to 1; beyond is held at the ends); the battle sets it at once
	/// (time 0).
	/// </summary>
	public void setPercentHP(float percent, float time)
	{
		this.percent = Mathf.Clamp01(percent);
		Vector3 scale = bar.localScale;
		scale.x = this.percent;
		bar.localScale = scale;
	}
}
