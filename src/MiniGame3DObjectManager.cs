/*
 * Forwards stage creation and object clearing to the assigned stage manager, and stores the
 * selected map and area numbers in PlayerPrefs. The values therefore persist between sessions, and
 * the static accessors can be used without an instance.
 */
using UnityEngine;

public class MiniGame3DObjectManager : MonoBehaviour
{
    public MiniGameStageManager mStageManager;

    private readonly static string PREF_SELECT_MAP_NO = "PREF_SELECT_MAP_NO";
    private readonly static string PREF_SELECT_AREA_NO = "PREF_SELECT_AREA_NO";

    private int mSelectStageNo;

    public FireworksEffect mFireworksEffectPref;

    public Camera m3DCamera;


    public void CreateObjectEndlessStage( bool _singleModeFlg, int _objNum = 0, int _playerNum = 2 )
    {
        // Only _objNum and _playerNum come from the caller. Every other argument is fixed here.
        mStageManager.CreateEndlessStage( 0, 0, true, _objNum, _playerNum, false );
    }

    public static void SetSelectMapNo( int _no )
    {
        PlayerPrefs.SetInt( PREF_SELECT_MAP_NO, _no );
        // Save writes to disk now rather than when the app quits normally.
        PlayerPrefs.Save();
    }
    public static int GetSelectMapNo()
    {
        // Returns 0 when no value has been stored yet.
        return PlayerPrefs.GetInt( PREF_SELECT_MAP_NO, 0 );
    }
    public static void SetSelectAreaNo( int _no )
    {
        PlayerPrefs.SetInt( PREF_SELECT_AREA_NO, _no );
        PlayerPrefs.Save();
    }
    public static int GetSelectAreaNo()
    {
        return PlayerPrefs.GetInt( PREF_SELECT_AREA_NO, 0 );
    }

    public void AllDeleteObject()
    {
        mStageManager.AllDeleteObject( true );
    }
}
