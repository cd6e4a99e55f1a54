/*
 * Wraps a particle effect that shows a number: SetNumber picks its material by index, SetDelay
 * sets its start delay, and Play starts it.
 */
using UnityEngine;

public class NumberExpandEffect : MonoBehaviour
{
    public ParticleSystem mEffect;
    public Material[] mNumberMaterial;

    public void Play()
    {
        mEffect.Play();
    }

    public void SetDelay(float _delay)
    {
        mEffect.startDelay = _delay;
    }

    public void SetNumber(int _num)
    {
        // _num indexes mNumberMaterial directly and must be within its bounds.
        mEffect.GetComponent<Renderer>().material = mNumberMaterial[_num];
    }
}
