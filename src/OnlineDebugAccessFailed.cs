using UnityEngine;

/// <summary>
/// Debug switch that flips the simulated failed-connection flag and shows its state on screen.
/// </summary>
public class OnlineDebugAccessFailed : MonoBehaviour
{
	public bool DebugFailedFlg;

	[SerializeField]private TextMesh text ;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// The label is rewritten every frame, so it also follows changes made to the public field
		// elsewhere.
		if( DebugFailedFlg ) {
			text.text = "通信失敗：ON";
		} else {
			text.text = "通信失敗：OFF";
		}
	}

	public void ClickSwitch()
	{
		DebugFailedFlg = !DebugFailedFlg;
	}
}
