/*
 * Launches one or two randomly chosen firework prefabs near this object, then sets a random
 * interval. Start registers ShotOffFireworks through the inherited SetState.
 */
using UnityEngine;

public class FireworksEffect : StateBaseClass
{
    public GameObject[] mFireworksEffectPref;

    private GameObject mFireworksEffect;

    private int mCreateNum;

    // Start is called before the first frame update
    void Start()
    {
        SetState(ShotOffFireworks, true);
    }

    public void ShotOffFireworks()
    {
        // Integer Random.Range excludes its maximum, so this gives 1 or 2 launches.
        mCreateNum = Random.Range(1, 3);
        for (int i = 0; i < mCreateNum; ++i)
        {
            // CalcManager.mCalcVector3 is shared scratch space that is overwritten on each pass.
            // The spawn x is jittered by up to 1.5 units either way.
            CalcManager.mCalcVector3 = transform.position;
            CalcManager.mCalcVector3.x += Random.Range(-1.5f, 1.5f);

            // The index runs from 0 to 2, so mFireworksEffectPref needs at least three entries.
            int index = Random.Range(0, 3);
            mFireworksEffect = Instantiate(mFireworksEffectPref[index],
                CalcManager.mCalcVector3,
                mFireworksEffectPref[index].transform.rotation);
            // The spawned effects are parented here so they move with this object.
            mFireworksEffect.transform.parent = transform;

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
        // Writes a random pause of 0.15–0.5 s to the inherited mIntervalTime.
        mIntervalTime = Random.Range(0.15f, 0.5f);
    }
}
