/*
 * Plays the stage-clear sequence. OnEnable grows the clear text, and SetClearRank then reveals
 * stars one by one on delays that begin after the text, saving the rank if it beats the stored
 * one. Coroutines fire each star's reveal and effect at the matching moment.
 */
using UnityEngine;
using System.Collections;

public class ResultClearManager : MonoBehaviour {
	
	public float		SCALE_TIME = 0.5f;
	public float		STAR_SCALE = 0.3f;
	public float		SCALE_DELAY = 0.3f;
	public tk2dSprite[]	mRankSprite;
	public ParticleSystem[]	mRankEffect;
	public float		SHAKE_POWER = 5.0f;
	public GameObject[]	mStarMoveAnchor;

	public float		DIRECTION_DELAY = 0.5f;

	// 面クリアテキスト
	public GameObject			mClearText;
	public ParticleSystem		mClearTextApperEffect;
	public ParticleSystem		mClearTextEffect;
	public float				CLEAR_TEXT_EXPAND_TIME = 1.0f;
	
	// 面クリア背景の星マーク
	public GameObject			mClearBack;


	// 有効化時
	public void OnEnable() {
		iTween.ScaleTo(mClearText.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, 1,
			iTween.PARAM_LIST.Y, 1,
			iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME)
		);
		
		// エフェクト再生
		mClearTextApperEffect.Play();
		
		// クリアテキストエフェクトの再生
		StartCoroutine(_ShowClearTextEffect(CLEAR_TEXT_EXPAND_TIME * 0.8f));
	}

	// 画面に表示しているクリアランクを設定する
	public void SetClearRank(int _rank) {
		// Animates stars 0 to _rank-1, limited by the sprite count. With default values, star 1
		// starts at 1*0.3+1.0+0.5 = 1.8 s and its effect fires at 2.3 s.
		for(int i=0;i<mRankSprite.Length;i++){
			if(i > _rank - 1){
				break;
			}
			// 星を大きくする
			iTween.ScaleTo(mRankSprite[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.X, STAR_SCALE, 
				iTween.PARAM_LIST.Y, STAR_SCALE, 
				iTween.PARAM_LIST.TIME, SCALE_TIME,
				iTween.PARAM_LIST.DELAY, i*SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
				)
			);

			// Each star flies in from its anchor's position to where it sits.
			iTween.MoveFrom(mRankSprite[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.X, mStarMoveAnchor[i].transform.position.x, 
				iTween.PARAM_LIST.Y, mStarMoveAnchor[i].transform.position.y,
				iTween.PARAM_LIST.TIME, SCALE_TIME,
				iTween.PARAM_LIST.DELAY, i*SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
			   )
			);
			
			// 星の表示
			StartCoroutine(_ShowStar(i, i*SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY));
			// 星エフェクトを表示
			StartCoroutine(_ShowStarEffect(i, SCALE_TIME + i*SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY));
		}

		// ハイスコアだった場合
		if (_rank > GameSaveData.LoadStageData(Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo())) {
			GameSaveData.SaveMapData(Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo(), _rank > 3 ? 3 : _rank);
			// 星獲得数表記
			GameSaveData.CheckTorophyTotalStar();
		}
	}

	public IEnumerator _ShowClearTextEffect(float _waitTime) {
		yield return new WaitForSeconds(_waitTime);
			mClearTextEffect.Play();
	}

	// 星を表示
	public IEnumerator _ShowStar(int _no, float _waitTime) {
		yield return new WaitForSeconds(_waitTime);
		// Makes the star opaque at the moment its tween starts.
		mRankSprite[_no].color = new Color(mRankSprite[_no].color.r, mRankSprite[_no].color.g, mRankSprite[_no].color.b, 1.0f);
	}
	// 星エフェクトを表示
	public IEnumerator _ShowStarEffect(int _no, float _waitTime) {
		yield return new WaitForSeconds(_waitTime);

		mRankEffect[_no].Play();

		// 1つ前のスプライトをフワフワ背景に入れる
		if (_no > 0) {
			// Moves the previous star under the background so it shakes along with it.
			mRankSprite[_no-1].transform.parent = mClearBack.transform;
		}

		iTween.ShakePosition(mClearBack, iTween.Hash("amount", new Vector3(1.0f, 1.0f, 0.0f) * SHAKE_POWER));
	}
	
	// リトライボタン
	public void ClickRetryButton() {
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {
			return;
		}
		
		// リトライ
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false);
	}
}
