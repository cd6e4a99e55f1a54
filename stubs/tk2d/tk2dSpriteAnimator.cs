// Stand-in for 2D Toolkit's tk2dSpriteAnimator: counts its clip time each LateUpdate; draws nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public float clipTime;

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		clipTime += deltaTime;
	}
}
