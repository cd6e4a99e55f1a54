/*
 * Pops up a failure dialog with iTween and records the reason it was shown. For DISCONNECT it
 * freezes game time 0.2 s later, once the pop-in has run. ClickHide resumes time and plays a
 * button sound. HideInvoke, 0.3 s after the frame starts shrinking, closes the dialog and, for
 * TITLE or DISCONNECT, loads the title scene with a fade, while NONE only closes.
 */
using UnityEngine;

public class OnlineAccessFailedDialog : MonoBehaviour 
{
    public FAILED_TYPE FailedType;
	public enum FAILED_TYPE
	{
		NONE,
		TITLE,
		DISCONNECT,
	}


	[SerializeField, Header("ダイアログ")]
	private GameObject dialog;
	[SerializeField, Header("ダイアログフレーム")]
    private GameObject frame;

    public void Show(FAILED_TYPE type)
    {
        FailedType = type;
        dialog.SetActive(true);
        // Starting from zero scale makes each Show pop in again, even after an earlier Hide.
        frame.transform.localScale = new Vector3(0, 0, frame.transform.localScale.z);
        iTween.ScaleTo(frame, iTween.Hash("x", 1, "y", 1, "time", 0.200F, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		if (FailedType == FAILED_TYPE.DISCONNECT)
	    {
		    Invoke ("ShowInvoke", 0.2f);
	    }
    }

	public void ShowInvoke()
	{
		Time.timeScale = 0;
    }

    public void ClickHide()
    {
		// Time has to run again before Hide, because Invoke counts scaled time and would never
		// fire at timeScale 0; a pause still pending would stop it again.
		CancelInvoke("ShowInvoke");
		Time.timeScale = 1;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
        Hide();
    }

    public void Hide()
    {
        iTween.ScaleTo(frame, iTween.Hash("x", 0, "y", 0, "time", 0.200F, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		Invoke ("HideInvoke",0.3f);
    }

	public void HideInvoke()
	{
		dialog.SetActive(false);
        if (FailedType == FAILED_TYPE.TITLE || FailedType == FAILED_TYPE.DISCONNECT)
        {
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
        }
    }
}
