using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle card's bar (health or stamina): the bar's fill follows the share it is given.
/// </summary>
public class ProgressHealth : MonoBehaviour
{
	public Image bar;

	public float percent = 1f;

	/// <summary>
	/// Fills the bar to percent (0 to 1; beyond is held at the ends); the battle sets it at once
	/// (time 0).
	/// </summary>
	public void setPercentHP(float percent, float time)
	{
		this.percent = Mathf.Clamp01(percent);
		bar.fillAmount = this.percent;
	}
}
