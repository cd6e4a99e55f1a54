// Stand-in for 2D Toolkit's tk2dSlicedSprite: a tk2dSprite (so GetComponent<tk2dSprite>() finds it) with dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dSprite
{
	public Vector2 dimensions = Vector2.one;

	public override Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(dimensions.x * scale.x), Mathf.Abs(dimensions.y * scale.y), 0f));
	}
}
