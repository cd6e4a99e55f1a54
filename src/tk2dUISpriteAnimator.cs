/*
 * Advances the sprite animation on UI time, so it keeps playing when Time.timeScale is zero.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	public override void LateUpdate ()
	{
		this.UpdateAnimation (tk2dUITime.deltaTime);
	}
}
