using UnityEngine;
using System.Collections;

/// <summary>
/// The game's own scene switch (not UnityEngine.SceneManagement's). Every screen root lives in the
/// one Unity scene as a prefab: a change fades out through LoadingManager, discards the current
/// root, makes a fresh one of the next (its Awake/Init, OnEnable and Start run then, as after a
/// scene load) and fades back in.
/// </summary>
public class SceneManager : SingletonCustom<SceneManager>
{
	public enum SCENE_TYPE
	{
		TITLE,
		MAIN,
	}

	[SerializeField, Header("各シーンのルートのプレハブ（SCENE_TYPE 順）")]
	private GameObject[] mSceneRoot;
	[SerializeField, Header("開始時に表示するシーン")]
	private SCENE_TYPE mNowScene = SCENE_TYPE.TITLE;

	private GameObject mNowRoot;
	private bool mFadeFlg = false;
	// フェードイン中（新しいシーンは起動済み）
	private bool mFadeInFlg = false;
	// フェードイン中に呼ばれた次のシーン（フェード後に切り替える）
	private bool mReserveFlg = false;
	private SCENE_TYPE mReserveScene;
	private bool mReserveLoadingFlg;

	void Start()
	{
		mNowRoot = CreateRoot(mNowScene);
	}

	/// <summary>
	/// シーンのルートを新しく作る（プレハブと同じ名前で）
	/// </summary>
	private GameObject CreateRoot(SCENE_TYPE _scene)
	{
		GameObject root = Instantiate(mSceneRoot[(int)_scene]);
		root.name = mSceneRoot[(int)_scene].name;
		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// 次のシーンへ。切り替えはフェードアウト後なので、呼んだフレームでは何も壊さない。
	/// フェードアウト中の呼び出しは無視し、フェードイン中（新しいシーンから）の呼び出しはフェード後に行う。
	/// _loadingFlg で暗転中にローディング表示を出す。
	/// 今と同じシーンを指定すると、新しいルートで最初からやり直す
	/// </summary>
	public void NextScene(SCENE_TYPE _next, LoadingManager.FADE_TYPE _fadeType, bool _loadingFlg = true)
	{
		if(mFadeFlg)
		{
			if(mFadeInFlg)
			{
				mReserveFlg = true;
				mReserveScene = _next;
				mReserveLoadingFlg = _loadingFlg;
			}
			return;
		}
		mFadeFlg = true;
		StartCoroutine(_NextScene(_next, _loadingFlg));
	}

	private IEnumerator _NextScene(SCENE_TYPE _next, bool _loadingFlg)
	{
		LoadingManager loading = SingletonCustom<LoadingManager>.Instance;
		yield return loading.FadeOut(_loadingFlg);

		// The old screen is gone before the new one wakes, as at a scene load.
		Destroy(mNowRoot);
		yield return null;
		mNowScene = _next;
		mNowRoot = CreateRoot(mNowScene);

		mFadeInFlg = true;
		yield return loading.FadeIn();
		mFadeInFlg = false;
		mFadeFlg = false;
		if(mReserveFlg)
		{
			mReserveFlg = false;
			NextScene(mReserveScene, LoadingManager.FADE_TYPE.OUT, mReserveLoadingFlg);
		}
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
