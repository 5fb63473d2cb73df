using UnityEngine;

/// <summary>
/// The pictures of a thing's icon: the thing itself, its border and the mask laid over it.
/// </summary>
public class ItemTexture
{
	public Sprite iconSprite;

	public Sprite borderSprite;

	public Sprite maskSprite;
}
