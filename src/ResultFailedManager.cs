/*
 * Each time it is enabled, drops mMoveObj from the anchor's height to its placed position with a
 * bounce over MOVE_TIME seconds. It also offers a retry that reloads the main scene unless a fade
 * is running.
 */
using UnityEngine;

public class ResultFailedManager : MonoBehaviour {

	public GameObject	mMoveObj;
	public Transform	mMoveAnchor;

	public float MOVE_TIME = 2f;

	public void OnEnable(){
		iTween.MoveFrom(mMoveObj,iTween.Hash(iTween.PARAM_LIST.Y,mMoveAnchor.position.y,iTween.PARAM_LIST.TIME,MOVE_TIME,iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutBounce));
		Debug.Log("ResultFailedManager");
	}
	public void ClickRetryButton(){

		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg()){ return; }
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN,LoadingManager.FADE_TYPE.OUT,false);
	}
}
