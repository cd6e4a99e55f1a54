using UnityEngine;

/// <summary>
/// Opens the device's mail composer addressed to the support desk.
/// </summary>
public class OpenMailer
{
	// 問い合わせ先（仮のアドレス）
	private const string MAIL_ADDRESS = "support@example.com";
	private const string MAIL_SUBJECT = "お問い合わせ";

	public static void OpenMail()
	{
		Application.OpenURL("mailto:" + MAIL_ADDRESS + "?subject=" + System.Uri.EscapeDataString(MAIL_SUBJECT));
	}
}
