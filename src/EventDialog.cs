/*
 * Pops a dialog and its backdrop in with an overshooting scale tween, and on a click shrinks the
 * dialog back. Both objects are switched off only after the 0.5 s shrink has had time to end, and
 * then the callback given to Show runs.
 */
using UnityEngine;
using System.Collections;

public class EventDialog : MonoBehaviour {

	[SerializeField, Header("ダイアログ")]
	private GameObject dialog;

	[SerializeField, Header("背景")]
	private GameObject back;

	System.Action OnHideComp;

	public void Show(System.Action _OnHideComp = null) {
		// Replaces any earlier callback; passing null means nothing runs after hiding.
		this.OnHideComp = _OnHideComp;
		back.SetActive(true);
		iTween.ScaleTo(dialog, iTween.Hash(
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack)
		);
		dialog.SetActive(true);
	}

	public void Click() {
		Hide();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
	}

	public void Hide() {
		iTween.ScaleTo(dialog, iTween.Hash(
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack)
		);
		// The wait matches the tween's 0.5 s, so the objects turn off only once the shrink is
		// done.
		StartCoroutine(_HideComp(0.5f));
	}

	public IEnumerator _HideComp(float _waitTIme) {
		yield return new WaitForSeconds(_waitTIme);
		dialog.SetActive(false);
		back.SetActive(false);
		if (OnHideComp != null) {
			OnHideComp();
		}
	}

	void OnDisable() {
		dialog.SetActive(false);
		back.SetActive(false);
	}
}
