using UnityEngine;

/// <summary>
/// A message dialog with up to mButton.Length buttons. Pressing button i closes the dialog, then
/// sends method i to target i (a null target or an empty method just closes it).
/// </summary>
public class Tk2dDialogManager : SingletonCustom<Tk2dDialogManager>
{
	[SerializeField, Header("ダイアログ（開いている間だけ表示）")]
	private GameObject mDialog;
	[SerializeField, Header("本文")]
	private tk2dTextMesh mMessageText;
	[SerializeField, Header("ボタン（左から。押すと ClickButton0, ClickButton1 ... が届く）")]
	private tk2dButton[] mButton;
	[SerializeField, Header("ボタンの文字")]
	private tk2dTextMesh[] mButtonText;

	private GameObject[] mTarget;
	private string[] mMethod;

	/// <summary>
	/// ボタン1つ（OK）のダイアログ。押すと _target に _method を送る。
	/// 後ろの3つの引数は呼び出し元ごとの見た目の指定で、ここでは使わない
	/// </summary>
	public void OpenDialog(string _text, GameObject _target, string _method, float _param1, bool _param2, float _param3)
	{
		OpenDialog(_text, new GameObject[] { _target }, new string[] { _method }, new string[] { "OK" }, _param1, _param2, _param3);
	}

	/// <summary>
	/// ボタン i を押すと _targets[i] に _methods[i] を送る。ボタンの文字は _labels[i]。
	/// 後ろの3つの引数は呼び出し元ごとの見た目の指定で、ここでは使わない
	/// </summary>
	public void OpenDialog(string _text, GameObject[] _targets, string[] _methods, string[] _labels, float _param1, bool _param2, float _param3)
	{
		mTarget = _targets;
		mMethod = _methods;
		mMessageText.text = _text;
		for(int i = 0; i < mButton.Length; i++)
		{
			bool use = (i < _labels.Length);
			mButton[i].gameObject.SetActive(use);
			if(use)
			{
				mButtonText[i].text = _labels[i];
			}
		}
		mDialog.SetActive(true);
	}

	public void ClickButton0()
	{
		ClickButton(0);
	}

	public void ClickButton1()
	{
		ClickButton(1);
	}

	private void ClickButton(int _no)
	{
		mDialog.SetActive(false);
		if(mTarget[_no] != null && !string.IsNullOrEmpty(mMethod[_no]))
		{
			mTarget[_no].SendMessage(mMethod[_no]);
		}
	}
}
