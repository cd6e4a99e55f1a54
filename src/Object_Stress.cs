/*
 * Makes the given sprites breathe by scaling each one along a sine wave around the scale it had in
 * Awake.
 */
using UnityEngine;

public class Object_Stress : MonoBehaviour {

	public Transform[]	mSprite;
	private float		mTime;
	[SerializeField]
	private float		STRESS_SPEED = 4.0f;
	[SerializeField]
	private float		STRESS_SCALE = 1.05f;
	private Vector3[]	mSpriteSize;

	// Use this for initialization
	void Awake() {
		mTime = 0f;
		mSpriteSize = new Vector3[mSprite.Length];
		for (int i = 0; i < mSprite.Length; i++) {
			mSpriteSize[i] = mSprite[i].transform.localScale;
		}
		// Turned into the swing amount: the default 1.05 becomes 0.05, so sprites move between
		// 0.95 and 1.05 of their base scale.
		STRESS_SCALE--;
	}

	// Update is called once per frame
	void Update () {
		mTime += Time.deltaTime;
		for(int i = 0; i < mSprite.Length; i++){
			mSprite[i].transform.localScale = mSpriteSize[i] * (1 + Mathf.Sin (mTime * STRESS_SPEED) * STRESS_SCALE);
		}
	}

	// タイムをリセットする
	public void Reset() {
		// Restarts the wave at its midpoint and restores every base scale.
		mTime = 0f;
		for(int i = 0; i < mSprite.Length; i++){
			mSprite[i].transform.localScale = mSpriteSize[i];
		}
	}
}
