/*
 * Plays the endless-mode clear result each time the object is enabled. The clear text grows from
 * zero to full size with an appear effect, and a second effect starts partway through. The stage
 * number for the current area is set invisible and then shrunk and revealed on a timed schedule,
 * after which the background shakes. The Title and Next buttons leave the scene unless a fade is
 * in progress.
 */
using UnityEngine;
using System.Collections;

public class ResultEndlessClearManager : MonoBehaviour {
	
    public GameObject mClearText;
	public ParticleSystem mClearTextApperEffect;
	public ParticleSystem mClearTextEffect;
	public GameObject mClearBack;
	public NumberSpriteManager[] mStageNum;

	private int	mAreaNo;

	public float SCALE_TIME =  0.5f;
	public float STAR_SCALE =  0.3f;
	public float SCALE_DELAY =  0.3f;
	public float DIRECTION_DELAY =  0.5f;
	public float CLEAR_TEXT_EXPAND_TIME = 1f;
	public float SHAKE_POWER =  5f;

	public void OnEnable(){
		// A zero-time scale to 0 resets the text, so the grow tween plays again on each enable.
		iTween.ScaleTo(mClearText.gameObject,iTween.Hash(iTween.PARAM_LIST.X,0,iTween.PARAM_LIST.Y,0,iTween.PARAM_LIST.TIME,0));
		iTween.ScaleTo(mClearText.gameObject,iTween.Hash(iTween.PARAM_LIST.X,1,iTween.PARAM_LIST.Y,1,iTween.PARAM_LIST.TIME,CLEAR_TEXT_EXPAND_TIME));
		mClearTextApperEffect.Play();
		// Starts the second effect at 80% of the expand time, 0.8 s with the default of 1 s.
		StartCoroutine (_ShowClearTextEffect (CLEAR_TEXT_EXPAND_TIME*0.8f));
		// mAreaNo picks which mStageNum display is used, so it must fall within that array.
		mAreaNo = Scene_Main.GetEndlessAreaNum();
		ShowEndlessStageNum ();
	}

	public void ShowEndlessStageNum(){
		mStageNum[mAreaNo].SetNumber (Scene_Main.GetEndlessStageNum().ToString(),3f,NumberSpriteManager.FONT_TYPE.MAX);
		mStageNum[mAreaNo].SetAlpha (0);
		iTween.ScaleTo(mStageNum[mAreaNo].gameObject,iTween.Hash(iTween.PARAM_LIST.X,1f,iTween.PARAM_LIST.Y,1f,iTween.PARAM_LIST.TIME,0f));
		// With defaults the shrink to STAR_SCALE waits 0.3+1+0.5 = 1.8 s and lasts 0.5 s. The
		// number turns visible at 1.8 s, and the shake begins at 2.3 s, just as the shrink ends.
		iTween.ScaleTo(mStageNum[mAreaNo].gameObject,
			iTween.Hash(iTween.PARAM_LIST.X,STAR_SCALE,iTween.PARAM_LIST.Y,STAR_SCALE,iTween.PARAM_LIST.TIME,SCALE_TIME,
						iTween.PARAM_LIST.DELAY,SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY,iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.linear));
	
		StartCoroutine (_ShowStageNum (SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY));
		StartCoroutine (_ShowStarEffect (SCALE_TIME+SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY));
	
	}
	public IEnumerator _ShowClearTextEffect(float _waitTime){
		
		yield return new WaitForSeconds (_waitTime);
		mClearTextEffect.Play();
	}
	public IEnumerator _ShowStageNum(float _waitTime){
		
		yield return new WaitForSeconds (_waitTime);
		mStageNum[mAreaNo].SetAlpha (1);
	
	}
	
	public IEnumerator _ShowStarEffect(float _waitTime){

		yield return new WaitForSeconds (_waitTime);
	
		iTween.ShakePosition(mClearBack,iTween.Hash("amount",new Vector3(1,1,0)*SHAKE_POWER));

	}
	public void ClickTitleButton(){
		
		// Clicks are ignored during a fade so that a second scene change is not requested.
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()){ return; }
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT,false);
	}

	public void ClickNextButton(){

		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()){ return; }
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN,LoadingManager.FADE_TYPE.OUT,false);
	}
}
