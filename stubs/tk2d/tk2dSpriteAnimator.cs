// Stand-in for 2D Toolkit's tk2dSpriteAnimator: nothing is drawn, so a frame's update has nothing to advance.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
	}
}
