/*
 * Moves a fireball particle object upward, slowing it to zero over the fireball's start lifetime.
 * It then stops the fireball, plays the explosion system, and destroys the object once the
 * explosion's start lifetime has passed. mTime first counts the rise, is reset to zero at the
 * switch, and then counts the explosion. mPlayFlg marks which phase is active.
 */
using UnityEngine;

public class FireworksExploEffect : MonoBehaviour
{
    private ParticleSystem mFireBallEffect;
    public ParticleSystem mExploEffect;

    private bool mPlayFlg;
    private float mTime;

    private float mShotSpeed;

    private void Awake()
    {
        mTime = 0.0f;
        mPlayFlg = false;

        mFireBallEffect = GetComponent<ParticleSystem>();
        // Play(false) starts only this system, not its child systems.
        mFireBallEffect.Play(false);

        // Each instance gets its own random peak rise speed of 1.0–1.5 units per second.
        mShotSpeed = Random.Range(1.0f, 1.5f);
    }

    void Update()
    {
        mTime += Time.deltaTime;

        // The !mPlayFlg test makes this switch happen only once.
        if (mTime >= mFireBallEffect.startLifetime&& !mPlayFlg)
        {
            mFireBallEffect.Stop(false);
            mExploEffect.Play();

            switch (Random.Range(0, 3))
            {
                case 0:
                    {
                        break;
                    }

                case 1:
                    {
                        break;
                    }

                case 2:
                    {
                        break;
                    }
            }

            mPlayFlg = true;
            // Resetting mTime makes the destroy check below measure time since the explosion
            // started.
            mTime = 0;
        }

        if (!mPlayFlg)
        { 
            // Speed falls linearly with time. With a speed of 1.2 and a lifetime of 2, at t = 1 it
            // moves 0.6 units per second and reaches 0 at t = 2. Translate moves along local axes.
            gameObject.transform.Translate(0.0f, 
                mShotSpeed * (1.0f-(mTime/ mFireBallEffect.startLifetime)) * Time.deltaTime, 
                0.0f);
        }
        else
        {
            // Restarts the explosion if it finished before the destroy time.
            if (!mExploEffect.isPlaying)
            {
                mExploEffect.Play();

                switch (Random.Range(0, 3))
                {
                    case 0:
                        {
                            break;
                        }

                    case 1:
                        {
                            break;
                        }

                    case 2:
                        {
                            break;
                        }
                }
            }
        }

        if (mTime >= mExploEffect.startLifetime && mPlayFlg)
        {
            Destroy(gameObject);
        }
    }
}
