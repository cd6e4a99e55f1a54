/*
 * Runs the opening sequence before play as a chain of states, each an Init method and a per-frame
 * method handed to SetState. The start letters scale in and fall, and in battle mode two erasers
 * slide together, set off crash effects and fly apart. Then a random first player is picked, and
 * the letters fade and hide. STATE_START goes straight to the destroy step.
 */
using UnityEngine;
using System.Collections;

public class MiniGame_Start : StateBaseClass
{
    /// <summary>
    /// Each letter needs a Rigidbody, because the fall states push it every frame.
    /// </summary>
    public tk2dSpriteController[]    mStartText;
    /// <summary>
    /// Indexed 0 and 1 directly, so this array needs at least two entries.
    /// </summary>
    public tk2dSpriteController[]    mStartEraser;
    public tk2dSpriteController[]    crashEffect;

    public float FADE_TIME              = 0.3f;
    public float FADE_DELAY             = 0.2f;
    public float FALL_SPEED             = 5000f;
    public float FALL_TIME              = 1f;
    public float ERASER_MOVE_SPEED      = 3f;
    public float ERASER_MOVE_TIME       = 2f;
    public float DELETE_TIME            = 0.5f;
    public float DELETE_DELAY           = 0.5f;

    private Vector3 mEraserTargetPos;
    /// <summary>
    /// Set once the erasers meet, which switches StateEraserCrash from approach to fly-apart
    /// motion. Nothing here resets it.
    /// </summary>
    private bool eraserCrashFlg;

    public MiniGame_Start()
    {
    }

    public override void Init()
    {
    }

    public void STATE_START()
    {
        SetState(StateDestroyInit, StateDestroy, false);
    }

    private void StateFallTextInit()
    {
        for ( int idx = 0; idx < mStartText.Length; idx++ )
        {
            // Letters scale to 1 one after another. With the defaults, letter idx 2 starts at 0.4
            // s and finishes at 0.7 s.
            iTween.ScaleTo( mStartText[ idx ].gameObject, iTween.Hash(
                iTween.PARAM_LIST.X, 1,
                iTween.PARAM_LIST.Y, 1,
                iTween.PARAM_LIST.TIME, FADE_TIME,
                iTween.PARAM_LIST.DELAY, FADE_DELAY * idx
                ));
        }
    }
    private void StateFallText()
    {
        for ( int idx = 0; idx < mStartText.Length; idx++ )
        {
            // The push is scaled by frame time. At 60 fps that gives 5000 / 60, about 83 per
            // frame.
            mStartText[ idx ].gameObject.GetComponent<Rigidbody>().AddForce( ( Vector3.down.normalized * FALL_SPEED ) * Time.deltaTime, ForceMode.Force );
        }

        if ( mStateTime >= FALL_TIME )
        {
            SetState( StateEraserCrashInit, StateEraserCrash, false );
        }
    }
    private void StateEraserCrashInit()
    {
    }
    private void StateEraserCrash()
    {
        if ( !eraserCrashFlg )
        {
            // A Transform's position cannot be edited in place, so the shared scratch vector is
            // read, changed and written back.
            CalcManager.mCalcVector3 = mStartEraser[ 0 ].gameObject.transform.position;
            CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime;
            mStartEraser[ 0 ].gameObject.transform.position = CalcManager.mCalcVector3;

            // Only in battle mode does eraser 1 move and the crash trigger. Otherwise eraser 0
            // just slides left until the state time runs out.
            if ( PlayerPrefs.GetInt("DEFINE_BATTLE") == 1 )
            {
                CalcManager.mCalcVector3 = mStartEraser[ 1 ].gameObject.transform.position;
                CalcManager.mCalcVector3.x += ERASER_MOVE_SPEED * Time.deltaTime;
                mStartEraser[ 1 ].gameObject.transform.position = CalcManager.mCalcVector3;

                // The erasers count as meeting when eraser 1, moving right, passes local x 0.
                if ( mStartEraser[1].gameObject.transform.localPosition.x > 0f )
                {
                    eraserCrashFlg = true;
    
                    for( int i = 0; i < crashEffect.Length; i++ )
                    {
                        crashEffect[ i ].gameObject.SetActive( true );
                        iTween.ScaleTo( crashEffect[ i ].gameObject, iTween.Hash(
                            iTween.PARAM_LIST.X, 0,
                            iTween.PARAM_LIST.Y, 0,
                            iTween.PARAM_LIST.TIME, 0.1f,
                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInCubic
                            ));
                    }
                }
            }
        }
        else
        {
            CalcManager.mCalcVector3 = mStartEraser[0].gameObject.transform.position;
            // After the crash both erasers reverse, drifting up at half speed and spinning 1000
            // degrees per second in opposite directions.
            CalcManager.mCalcVector3.x += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            CalcManager.mCalcVector3.y += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            mStartEraser[ 0 ].gameObject.transform.position = CalcManager.mCalcVector3;
            mStartEraser[ 0 ].gameObject.transform.Rotate( 0f, 0f, -1000f * Time.deltaTime );

            CalcManager.mCalcVector3 = mStartEraser[ 1 ].gameObject.transform.position;
            CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            CalcManager.mCalcVector3.y += ERASER_MOVE_SPEED * Time.deltaTime * 0.5f;
            mStartEraser[ 1 ].gameObject.transform.position = CalcManager.mCalcVector3;
            mStartEraser[ 1 ].gameObject.transform.Rotate( 0f, 0f, 1000f * Time.deltaTime );
        }

        for ( int idx = 0; idx < mStartText.Length; idx++ )
        {
            mStartText[ idx ].gameObject.GetComponent<Rigidbody>().AddForce( ( Vector3.down.normalized * FALL_SPEED ) * Time.deltaTime, ForceMode.Force );
        }

        if ( mStateTime > ERASER_MOVE_TIME )
        {
            SetState( StateDestroyInit, StateDestroy, false );
        }
    }

    private void StateDestroyInit()
    {
        // The integer Random.Range excludes its maximum, so with 2 players this gives 0 or 1. The
        // same index sets both the turn and the eraser standby.
        CalcManager.mCalcInt = Random.Range( 0, SingletonCustom<MiniGamePlayerManager>.Instance.GetPlayerNum() );
        SingletonCustom<MiniGamePlayerManager>.Instance.SetNowTurn( (MiniGamePlayerManager.PLAYER_TYPE)CalcManager.mCalcInt );
        SingletonCustom<MiniGamePlayerManager>.Instance.SetEraserStandBy( CalcManager.mCalcInt );

        // 今消しに行くプレイヤーの表示
        if ( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 )
        {
            SingletonCustom<MiniGameScreenManager>.Instance.ShowTurnCutIn( SingletonCustom<MiniGamePlayerManager>.Instance.GetNowTurn() );
        }

        // オンライン時位置決め用の文言を表示
        if ( PlayerPrefs.GetInt("DEFINE_BATTLE") == 1 )
        {
            // Player 0's word appears at once and player 1's after 0.2 s.
            for ( int playerNo = 0; playerNo < 2; playerNo++ )
            {
                StartCoroutine( _ShowWord( playerNo, playerNo * 0.2f ) );
            }
        }
    }
    private void StateDestroy()
    {
        for ( int i = 0; i < mStartText.Length; i++ )
        {
            // Alpha falls to 0 after DELETE_TIME (0.5 s with the defaults), when the state ends and
            // the letters are hidden.
            mStartText[ i ].ColorA = 1f - ( mStateTime / DELETE_TIME );
        }

        if ( mStateTime >= DELETE_TIME )
        {
            // ゲーム開始
            for ( int i = 0; i < mStartText.Length; i++ )
            {
                // These hides sit inside the letter loop, so they repeat for each letter and are
                // skipped when mStartText is empty.
                mStartText[ i ].gameObject.SetActive( false );
                mStartEraser[ 0 ].gameObject.SetActive( false );
                mStartEraser[ 1 ].gameObject.SetActive( false );
            }

            // StateEnd does nothing, so the sequence waits here until another state is set.
            SetState( StateEndInit, StateEnd, false );
        }
    }

    private void StateEndInit()
    {
    }
    private void StateEnd()
    {
    }

    /// <summary>
    /// すべての文字が消えるまでの演出分かかる時間の取得
    /// </summary>
    public float GetDirectionTime()
    {
        // The fall, the eraser crash and the fade: with the defaults 1 + 2 + 0.5 = 3.5 s.
        return FALL_TIME + ERASER_MOVE_TIME + DELETE_TIME;
    }
    
    // オンライン状況の位置に文言を表示
    public IEnumerator _ShowWord( int _playerNo, float _waitTime )
    {
        // This runs only when started with StartCoroutine.
        yield return new WaitForSeconds( _waitTime );
        SingletonCustom<MiniGameScreenManager>.Instance.ShowOnlineWord( _playerNo );
    }
}
