/// <summary>
/// How TweenPopup brings a popup's content in and out: by moving it (Pos) or by scaling it
/// (Scale).
/// </summary>
public enum TweenEnum1
{
	Pos,
	Scale
}
