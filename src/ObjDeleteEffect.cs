/*
 * Plays a deletion effect and destroys its object five seconds after Play. SetEffectMag scales the
 * particle system up for larger objects.
 */
using UnityEngine;

public class ObjDeleteEffect : MonoBehaviour
{
    public ParticleSystem mDeleteEffect;

    private float mDestroyTime;

    private bool mPlayFlg;

    public void Awake()
    {
        mDestroyTime = 5.0f;
        mPlayFlg = false;
    }

    public void Update()
    {
        // The countdown runs only after Play, so an object that is never played is not destroyed
        // here.
        if (mPlayFlg)
        {
            mDestroyTime -= Time.deltaTime;
            if (mDestroyTime < 0.0f)
            {
                Destroy(gameObject);
            }
        }
    }

    public void Play()
    {
        mPlayFlg = true;

        switch(Scene_Main.GetEndlessAreaNum())
        {
            case 0: {
                break;
            }

            case 1: {
                break;
            }

            case 2: {
                break;
            }
        }
    }

    public void SetEffectMag(float _mag)
    {
        // Size and emission grow by half of the magnitude's excess over 1: a magnitude of 3 gives
        // a factor of 2, and 1 leaves them unchanged. Each call multiplies again on top of earlier
        // calls.
        mDeleteEffect.startSize *= 1.0f + (_mag - 1.0f) * 0.5f;
        CalcManager.mCalcVector3 = mDeleteEffect.transform.localScale;
        // Local scale x and z take the full magnitude, while y is left unchanged.
        CalcManager.mCalcVector3.x *= _mag;
        CalcManager.mCalcVector3.z *= _mag;
        mDeleteEffect.transform.localScale = CalcManager.mCalcVector3;

        mDeleteEffect.emissionRate *= 1.0f + (_mag - 1.0f) * 0.5f;
    }

    public ParticleSystem GetEffect()
    {
        return mDeleteEffect;
    }

    /// <summary>
    /// Replaces the particle system that SetEffectMag and GetEffect act on.
    /// </summary>
    public void SetEffect(ParticleSystem _effect)
    {
        mDeleteEffect = _effect;
    }
}
