/*
 * Fades this object to transparent white on its first collision, then deactivates it once the fade
 * time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideEffect : MonoBehaviour
{
    private float FADE_TIME=0.5f;

    private bool mHitFlg;
    private Color mColor;

    private void Awake()
    {
        // Sets the fade target to white with zero alpha.
        mColor.a = 0.0f;
        mColor.r = 1.0f;
        mColor.g = 1.0f;
        mColor.b = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collider)
    {
        Debug.Log("Guide Effect > OnCollisionEnter");
        // mHitFlg is never cleared, so a re-activated object will not fade again.
        if (!mHitFlg)
        {
            mHitFlg = true;
            iTween.ColorTo(gameObject, iTween.Hash(
                iTween.PARAM_LIST.COLOR,
                mColor,
                iTween.PARAM_LIST.TIME,
                FADE_TIME,
                iTween.PARAM_LIST.EASE_TYPE,
                iTween.EaseType.easeOutCubic
                ));

            // Waits the same 0.5 s as the fade before deactivating.
            StartCoroutine(DisableGuideEffect(FADE_TIME));
        }
    }

    private IEnumerator DisableGuideEffect(float _waitTime = 0.0f)
    {
        yield return new WaitForSeconds(_waitTime);
        gameObject.SetActive(false);
    }
}
