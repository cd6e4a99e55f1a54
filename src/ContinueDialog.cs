/*
 * Shows a continue prompt; a yes tap saves the endless and single-mode flags, fades to the main
 * scene, flags an endless start and hides itself, while a no tap does nothing.
 */
using UnityEngine;

public class ContinueDialog : MonoBehaviour
{
	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void ClickYesButton()
	{
		SceneManager instance = SceneManager.Instance;
		// Taps made while a fade is running are ignored, so a second scene change cannot start.
		if (instance.GetFadeFlg()) {
			return;
		}
		PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
		PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
		PlayerPrefs.Save();
		instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false);
		Scene_Main.SetEndlessStartFlg(true);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02, false, 0f, 1f, 1f);
		this.gameObject.SetActive(false);
	}

	public void ClickNoButton()
	{
	}
}
