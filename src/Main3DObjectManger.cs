/*
 * Forwards endless-stage creation and object deletion to the assigned MainStageManager. Static
 * methods, which need no instance, persist the selected map and area numbers in PlayerPrefs.
 */
using UnityEngine;

public class Main3DObjectManger : MonoBehaviour
{
    public MainStageManager mStageManager;

    private int mSelectStageNo;

    private static readonly string PREF_SELECT_MAP_NO = "PREF_SELECT_MAP_NO";

    private static readonly string PREF_SELECT_AREA_NO = "PREF_SELECT_AREA_NO";

    public FireworksEffect mFireworksEffectPref;

    //攻防判定用カメラ
    public Camera m3DCamera;

    public GameObject[] mFieldBackGround;

    /// <summary>
    /// エンドレスモードのオブジェクト生成関数
    /// </summary>
    public void CreateObjectEndlessStage(bool _singleModeFlg, int _objNum = 0, int _playerNum = 2)
    {
        // _singleModeFlg is not forwarded; the first three arguments and the last are fixed, and
        // only _objNum and _playerNum pass through.
        mStageManager.CreateEndlessStage(0, 0, true, _objNum, _playerNum, false);
    }

    /// <summary>
    /// 番号セット
    /// </summary>
    /// <param name="_no"></param>
    public static void SetSelectMapNo(int _no)
    {
        PlayerPrefs.SetInt(PREF_SELECT_MAP_NO, _no);
        // Save writes PlayerPrefs to disk right away instead of waiting for Unity to save on quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 番号取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectMapNo()
    {
        // Returns 0 when nothing has been stored yet.
        return PlayerPrefs.GetInt(PREF_SELECT_MAP_NO, 0);
    }

    /// <summary>
    /// TrainingMode用
    /// 番号セット
    /// </summary>
    /// <param name="_no"></param>
    public static void SetSelectAreaNo(int _no)
    {
        PlayerPrefs.SetInt(PREF_SELECT_AREA_NO, _no);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// TrainingMode用
    /// 番号取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectAreaNo()
    {
        return PlayerPrefs.GetInt(PREF_SELECT_AREA_NO, 0);
    }

    /// <summary>
    /// オブジェクトを消す
    /// </summary>
    public void AllDeleteObject()
    {
        mStageManager.AllDeleteObject(true);
    }
}
