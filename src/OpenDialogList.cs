/*
 * Singleton holding inspector-assigned references to five online dialogs, so other code can reach
 * them through the one shared instance.
 */
using UnityEngine;

/// <summary>
/// ダイアログを貯め込んでおくクラス
/// </summary>
public class OpenDialogList : SingletonCustom<OpenDialogList>
{
	//通信中ダイアログ
	[SerializeField, Header("通信中ダイアログ")]
	public OnlineAccessDialog accessDialog;

	//通信失敗ダイアログ
	[SerializeField, Header("通信失敗ダイアログ")]
	public OnlineAccessFailedDialog accessFailedDialog;

	[SerializeField, Header("ヘルプダイアログ")]
	public OnlineHelpDialog helpDialog;

	[SerializeField, Header("プロフィール変更時の注意喚起ダイアログ")]
	public OnlineEditableDialog editableDialog;

	[SerializeField, Header("サーバーダイアログ")]
	public OnlineServerDialog serverDialog;
}
