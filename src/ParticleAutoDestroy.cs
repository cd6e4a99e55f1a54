/*
 * Destroys its object on the first frame its particle system has no live particles, including the
 * very first Update.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour
{
    private void Update()
    {
        if(GetComponent<ParticleSystem>().particleCount==0)
        {
            Destroy(gameObject);
        }
    }
}
