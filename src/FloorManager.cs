/*
 * Each time the floor is enabled, picks its renderer material from the DEFINE_BATTLE preference:
 * index 1 when it equals 1, otherwise index 0, including when the key is unset.
 */
using UnityEngine;

public class FloorManager : MonoBehaviour {
    [SerializeField]
    private Material[] floorMaterial;

    //*************************************************
    // 更新処理
    //*************************************************
    void OnEnable () {
        //現在のエラーシーンの確認
        if(PlayerPrefs.GetInt("DEFINE_BATTLE") != 1){
            GetComponent<Renderer>().material = floorMaterial[0];
        }else{
            GetComponent<Renderer>().material = floorMaterial[1];
        }
	}
}
