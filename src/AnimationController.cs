/*
 * Caches the object's Animator on Awake and forwards Play calls to it by state name.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	private Animator mAnimator;
	
	// Use this for initialization
	void Awake ()
	{
		mAnimator = this.GetComponent<Animator>();
	}
	
	public void Play(string _motion)
	{
		mAnimator.Play(_motion);
	}
}
