/*
 * Holds a debug lobby switch. Start and ClickOnOff copy the instance flag into a static that
 * GetDebugLobbyFlg exposes to other code, and show ON or OFF on the linked TextMesh.
 */
using UnityEngine;

public class DebugPhotonServer : MonoBehaviour
{
	private void Start ()
	{
		DebugPhotonServer.staticFlg = this.DebugLobbyFlg;
		if (this.DebugLobbyFlg) {
			this.onOffText.text = "ON";
		} else {
			this.onOffText.text = "OFF";
		}
	}

	public static bool GetDebugLobbyFlg ()
	{
		return DebugPhotonServer.staticFlg;
	}

	public void ClickOnOff ()
	{
		this.DebugLobbyFlg = !this.DebugLobbyFlg;
		if (this.DebugLobbyFlg) {
			this.onOffText.text = "ON";
		} else {
			this.onOffText.text = "OFF";
		}
		DebugPhotonServer.staticFlg = this.DebugLobbyFlg;
	}

	private bool DebugLobbyFlg;

	public TextMesh onOffText;

	private static bool staticFlg = false;
}
