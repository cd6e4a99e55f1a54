using UnityEngine;
using System.Collections;

/// <summary>
/// The game's own scene switch (not UnityEngine.SceneManagement's). Every screen root lives in the
/// one Unity scene: a change fades out through LoadingManager, deactivates the current root,
/// activates the next one (its OnEnable runs then) and fades back in.
/// </summary>
public class SceneManager : SingletonCustom<SceneManager>
{
	public enum SCENE_TYPE
	{
		TITLE,
		MAIN,
	}

	[SerializeField, Header("各シーンのルート（SCENE_TYPE 順）")]
	private GameObject[] mSceneRoot;
	[SerializeField, Header("開始時に表示しているシーン")]
	private SCENE_TYPE mNowScene = SCENE_TYPE.TITLE;

	private bool mFadeFlg = false;

	/// <summary>
	/// 次のシーンへ。切り替えはフェードアウト後なので、呼んだフレームでは何も壊さない。
	/// フェード中の呼び出しは無視する。_loadingFlg で暗転中にローディング表示を出す。
	/// 今と同じシーンを指定すると、ルートを入れ直してやり直す
	/// </summary>
	public void NextScene(SCENE_TYPE _next, LoadingManager.FADE_TYPE _fadeType, bool _loadingFlg = true)
	{
		if(mFadeFlg)
		{
			return;
		}
		mFadeFlg = true;
		StartCoroutine(_NextScene(_next, _loadingFlg));
	}

	private IEnumerator _NextScene(SCENE_TYPE _next, bool _loadingFlg)
	{
		LoadingManager loading = SingletonCustom<LoadingManager>.Instance;
		yield return loading.FadeOut(_loadingFlg);

		mSceneRoot[(int)mNowScene].SetActive(false);
		mNowScene = _next;
		mSceneRoot[(int)mNowScene].SetActive(true);

		yield return loading.FadeIn();
		mFadeFlg = false;
	}

	public SCENE_TYPE GetNowScene()
	{
		return mNowScene;
	}

	public bool CheckNowScene(SCENE_TYPE _scene)
	{
		return (mNowScene == _scene);
	}

	/// <summary>
	/// フェード中（切り替え中）なら true
	/// </summary>
	public bool GetFadeFlg()
	{
		return mFadeFlg;
	}
}
