using UnityEngine;
using System.Collections;

/// <summary>
/// The screen fade that SceneManager runs around a scene change: the filter darkens, the loading
/// picture shows while the screen is dark, then the filter clears.
/// </summary>
public class LoadingManager : SingletonCustom<LoadingManager>
{
	public enum FADE_TYPE
	{
		OUT,	// 暗転してから切り替える
	}

	// フェード時間
	private const float FADE_TIME = 0.4f;
	// ローディング表示の時間
	private const float LOADING_TIME = 0.5f;

	[SerializeField, Header("フェード用のフィルター画像")]
	private tk2dSprite mFadeFilter;
	[SerializeField, Header("ローディング表示")]
	private LoadingObject mLoadingObject;

	/// <summary>
	/// 暗転する。_loadingFlg ならローディング表示を出して LOADING_TIME 待つ
	/// </summary>
	public IEnumerator FadeOut(bool _loadingFlg)
	{
		mFadeFilter.gameObject.SetActive(true);
		for(float time = 0; time < FADE_TIME; time += Time.deltaTime)
		{
			SetAlpha(time / FADE_TIME);
			yield return null;
		}
		SetAlpha(1f);

		if(_loadingFlg)
		{
			mLoadingObject.gameObject.SetActive(true);
			yield return new WaitForSeconds(LOADING_TIME);
		}
	}

	/// <summary>
	/// 暗転から戻す
	/// </summary>
	public IEnumerator FadeIn()
	{
		mLoadingObject.gameObject.SetActive(false);
		for(float time = 0; time < FADE_TIME; time += Time.deltaTime)
		{
			SetAlpha(1f - time / FADE_TIME);
			yield return null;
		}
		SetAlpha(0f);
		mFadeFilter.gameObject.SetActive(false);
	}

	private void SetAlpha(float _alpha)
	{
		Color col = mFadeFilter.color;
		col.a = _alpha;
		mFadeFilter.color = col;
	}
}
