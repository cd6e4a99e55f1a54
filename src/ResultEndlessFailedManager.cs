/*
 * Runs the endless-mode game-over result as a state of StateBaseClass. Init uses layout 0 and
 * compares the saved current endless run with the saved best to decide on a new record. It then
 * fills in the current stage, the best stage and the area-clear count times ten, and asks
 * AdManager for its review dialog. A new record enters states that grow the record text and badge,
 * turn on confetti and spin the text back to its start angle. The title and retry buttons reset
 * saved progress keys before loading their scene.
 */
using UnityEngine;
using System.Collections;

public class ResultEndlessFailedManager : StateBaseClass {

    public tk2dSpriteController[] mTextNewRecord;
    public Vector3 mTextNewRecordDefRot;
    /// <summary>
    /// ShowEndlessStageNum reads this to decide whether to enter the new-record states.
    /// </summary>
    private bool	mNewRecordFlg;
	public tk2dSpriteController[] mHanamaru;
	public GameObject[] mConfettiEffect;
    public NumberSpriteManager[] mNowStageNum;
	public NumberSpriteManager[] mMaxStageNum;
	public NumberExpandEffect mNumberEffectPref;
	private NumberExpandEffect mNumberEffect;
	public NumberSpriteManager[] mGetPointNum;
	private bool mIconAdFlg;
	[SerializeField]
	private GameObject[] resultObjectAnchor;
	
	/// <summary>
	/// Index into every per-layout array; Init fixes it at 0 and turns on only the first anchor to
	/// match.
	/// </summary>
	private int platformNo;

	public float NEW_RECORD_ROT_DELAY = 0.5f;
	public float NEW_RECORD_ROT_TIME = 1f;
	public float NEW_RECORD_ROT = 360f;

    public override void Resume()
	{
		base.Resume();
		ShowImobileIconAd();
	}


    public void ClickMovieAdButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) { return; }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
     	
    }

    public override void Init()
    {
		platformNo = 0;
		resultObjectAnchor[0].SetActive(true);
		resultObjectAnchor[1].SetActive(false);
		Debug.Log("Android");

        // The comparison is strict, so a run that only ties the best is not a new record.
        if (GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData())
        { 
            mNewRecordFlg = true; }
        else
        { mNewRecordFlg = false; }

        // Must run while mNewRecordFlg still holds the comparison result, because the flag is
        // cleared right after.
        ShowEndlessStageNum();
        mNewRecordFlg = false;

        Debug.Log("Init = "+mNewRecordFlg);
		CloseImobileIconAd();
		AdManager.Instance.ShowReviewDialog();
    }

    void Update()
    {
        base.Update();
    }


    public void ShowEndlessStageNum()
    {
        mNowStageNum[platformNo].SetNumber(Scene_Main.GetEndlessStageNum().ToString(),0.3f, NumberSpriteManager.FONT_TYPE.MAX);
        mMaxStageNum[platformNo].SetNumber(GameSaveData.LoadEndlessClearData().ToString(), 0.3f, NumberSpriteManager.FONT_TYPE.MAX);
		// Shows the saved AREA_CLEAR_NUM times ten, so 4 areas show 40; an unset key counts as 0.
		mGetPointNum[platformNo].SetNumber((PlayerPrefs.GetInt("AREA_CLEAR_NUM", 0) * 10).ToString(), 0.3f, NumberSpriteManager.FONT_TYPE.MAX);
        iTween.ScaleTo(mNowStageNum[platformNo].gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 0f));
		
        if( mNewRecordFlg ){
            SetState(StateNewRecordInit,StateNewRecord,false);
        }
    }

	private void StateNewRecordInit(){

        mTextNewRecord[platformNo].gameObject.SetActive(true);
        mHanamaru[platformNo].gameObject.SetActive(true);

        for (int i = 0; i < mConfettiEffect.Length; i++)
        { mConfettiEffect[i].SetActive(true); } 

		iTween.ScaleTo(mTextNewRecord[platformNo].gameObject,iTween.Hash(iTween.PARAM_LIST.X,0.8f,iTween.PARAM_LIST.Y,0.8f,iTween.PARAM_LIST.TIME,NEW_RECORD_ROT_TIME));
 		iTween.ScaleTo(mHanamaru[platformNo].gameObject,iTween.Hash(iTween.PARAM_LIST.X,0.4f,iTween.PARAM_LIST.Y,0.4f,iTween.PARAM_LIST.TIME,NEW_RECORD_ROT_TIME));
		// Stores the starting angle that StateNewRecord measures its spin from and puts back at
		// the end.
		mTextNewRecordDefRot = mTextNewRecord[platformNo].transform.rotation.eulerAngles;
		StartCoroutine(_StartShake(NEW_RECORD_ROT_TIME));
	}

	private void StateNewRecord(){

		CalcManager.mCalcVector3 = mTextNewRecord[platformNo].transform.rotation.eulerAngles;
		// The z angle starts NEW_RECORD_ROT degrees behind the default and closes the gap
		// linearly; with 360 and 1 s, an mStateTime of 0.25 gives default minus 270 and 0.5 gives
		// minus 180.
		CalcManager.mCalcVector3.z = mTextNewRecordDefRot.z - NEW_RECORD_ROT * ( 1f-(mStateTime/NEW_RECORD_ROT_TIME));
		// When the time is reached, the exact default rotation is applied so no leftover angle
		// remains, and the state hands off to StatePause.
		if( mStateTime >= NEW_RECORD_ROT_TIME )
		{
			SetState(StatePause,true);
			CalcManager.mCalcVector3 = mTextNewRecordDefRot;
		}

		mTextNewRecord[platformNo].transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);
	}
	private void StatePause()
	{
		

	}

	public void SetNewRecordFlg(bool _flg){
        mNewRecordFlg = _flg;
    }
	
	
	public IEnumerator _ShowClearTextEffect(float _waitTime){
		
		yield return new WaitForSeconds (_waitTime);
  	}
	public IEnumerator _ShowStageNum(float _waitTime){
		
		yield return new WaitForSeconds (_waitTime);

    }
	public IEnumerator _StartShake(float _waitTime){

		yield return new WaitForSeconds (_waitTime);
	}
	public IEnumerator _ShowStarEffect(float _waitTime){
		
		yield return new WaitForSeconds (_waitTime);
	
	}

    public void ClickTitleButton()
    {

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) { return; }

     
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);
        // Clearing AREA_CLEAR_NUM resets the points shown on the next result.
        PlayerPrefs.SetInt("AREA_CLEAR_NUM", 0);
        PlayerPrefs.Save();
		CloseImobileIconAd();
    }

    public void ClickRetryButton()
    {

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) { return; }
        // Retry also sets CONTINUE_FLG and the saved current endless count to 0 before loading the
        // main scene.
        PlayerPrefs.SetInt("CONTINUE_FLG", 0);
        PlayerPrefs.Save();
        GameSaveData.SaveEndlessNowData(0); 


        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);
        PlayerPrefs.SetInt("AREA_CLEAR_NUM", 0);
        PlayerPrefs.Save();
		CloseImobileIconAd();
    }

    public void ClickTwitterButton()
    {

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) { return; }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
     	

    }

    /// <summary>
    /// Unlike the other buttons, this one plays its sound without checking for a fade.
    /// </summary>
    public void ClickLineButton()
    {

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

    }

	private void ShowImobileIconAd()
	{
		
		// Only records that the icon ad is on; Resume calls this each time the state resumes.
		mIconAdFlg = true;
		
	}

	private void CloseImobileIconAd()
	{
	}
	
}
