/*
 * Detaches all child objects to the scene root on Start. It keeps references to them so they are
 * destroyed together with this object.
 */
using UnityEngine;

public class LemonController : MonoBehaviour
{
    public GameObject[] objs;
    // Start is called before the first frame update
    void Start()
    {
        // The children are collected first because unparenting changes childCount and the child
        // indices.
        objs = new GameObject[transform.childCount];
        for(int i=0;i<objs.Length;++i)
        {
            objs[i] = transform.GetChild(i).gameObject;
        }

        for(int i=0;i<objs.Length;++i)
        {
            objs[i].transform.parent = null;
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < objs.Length; ++i)
        {
            // Skips detached objects that were already destroyed elsewhere.
            if(objs[i]!=null)
            {
                Destroy(objs[i]);
            }
        }
    }
}
