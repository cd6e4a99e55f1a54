using UnityEngine;
using System.IO;

/// <summary>
/// Takes a screenshot into a file and shows it in a preview window. The caller pauses the game
/// before the shot; closing the preview ends that pause.
/// </summary>
public class ScreenShotManager : SingletonCustom<ScreenShotManager>
{
	// 保存するファイル名（拡張子は形式から）
	private const string FILE_NAME = "ScreenShot";

	[SerializeField, Header("プレビュー画面（閉じるボタンは ClickCloseButton を呼ぶ）")]
	private GameObject mPreviewWindow;

	private string mTexturePath;

	/// <summary>
	/// 画面を _tex に読み込み、_format（"JPG" か "PNG"）でファイルに書いてそのパスを返す。
	/// _tex が画面の大きさでなければ作り直す
	/// </summary>
	public string Shot(ref Texture2D _tex, string _format)
	{
		if(_tex == null || _tex.width != Screen.width || _tex.height != Screen.height)
		{
			_tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		}
		_tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		_tex.Apply();

		byte[] bytes = (_format == "PNG") ? _tex.EncodeToPNG() : _tex.EncodeToJPG();
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME + "." + _format.ToLower());
		File.WriteAllBytes(path, bytes);
		return path;
	}

	public void SetTexturePath(string _path)
	{
		mTexturePath = _path;
	}

	/// <summary>
	/// プレビューを出す（撮ったファイルのパスをログに出す）・閉じる。閉じるとゲームのポーズを解く
	/// </summary>
	public void ShowScreenShot(bool _show)
	{
		mPreviewWindow.SetActive(_show);
		if(_show)
		{
			Debug.Log("ScreenShot : " + mTexturePath);
		}
		else
		{
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
		}
	}

	public void ClickCloseButton()
	{
		ShowScreenShot(false);
	}
}
