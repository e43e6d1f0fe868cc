// Stand-in for 2D Toolkit's sprites (outside 2D sprite/UI package): tk2dSprite and
// tk2dClippedSprite keep the sprite name, colour and clip region they are given; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name = "";
}

public class tk2dBaseSprite : MonoBehaviour
{
	// Replaced, never changed in place, so Instantiate's shallow field copy cannot share a change.
	tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition();

	public Color color = Color.white;

	public tk2dSpriteDefinition CurrentSprite { get { return currentSprite; } }

	// There is no sprite collection here, so every name is taken as found.
	public void SetSprite(string spriteName)
	{
		currentSprite = new tk2dSpriteDefinition { name = spriteName };
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	// The visible part in the sprite's own 0..1 units, from bottom left to top right.
	Vector2 clipBottomLeft = Vector2.zero;
	public Vector2 clipTopRight = Vector2.one;

	public Rect ClipRect
	{
		get { return new Rect(clipBottomLeft.x, clipBottomLeft.y, clipTopRight.x - clipBottomLeft.x, clipTopRight.y - clipBottomLeft.y); }
		set
		{
			clipBottomLeft = new Vector2(value.x, value.y);
			clipTopRight = new Vector2(value.x + value.width, value.y + value.height);
		}
	}
}
