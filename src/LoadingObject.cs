/*
 * Each time it is enabled, sets the loading sprite's texture to one of five images chosen by a
 * weighted random draw.
 */
using UnityEngine;

public class LoadingObject : MonoBehaviour
{
    [SerializeField]
    private tk2dSpriteController mSprite;

    /// <summary>
    /// 生成するオブジェクトの番号
    /// </summary>
    private int mCreateRand;

    /// <summary>
    /// 各オブジェクトが作られやすくする
    /// </summary>
    private int[] CREATE_PERCENT = { 70, 80, 85, 88, 100 };

    void Start ()
    {
    
	}

    void OnEnable()
    {
        mCreateRand = Random.Range(0, 100);

        Debug.Log("mCreateRand = " + mCreateRand);

        // Cumulative thresholds: the draw (0–99) takes the first index it does not exceed, so 75
        // gives loading_obj_1 and index 0 covers 71 of 100 draws.
        for(int i = 0; i < CREATE_PERCENT.Length; i++)
        {
            if(mCreateRand <= CREATE_PERCENT[i])
            {
                Debug.Log("Create No = " + i);
                mSprite.TextureName = "loading_obj_" + i;
                break;
            }
        }
    }
}
