using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppQuitDialog : MonoBehaviour {
	[SerializeField]
	[Header("ダイアログアンカー")]
	private GameObject 	dialogAnchor;
	[SerializeField]
	[Header("広告画像")]
	private RawImage  	adImage;
	private int			showAdNo = 0;
	private string		showAdUrl;
	private bool		isShow = false;
	private Texture[]	adTex;
	private string[]	adUrl;
	/// <summary>
	/// Starts above 0 so Show does nothing for the first 0.1 s after the dialog loads.
	/// </summary>
	private float		pushInterval = 0.1f;

	// Update is called once per frame
	void Update () {
		pushInterval -= Time.deltaTime;
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Show(false);
		}
	}

	/// <summary>
	/// Show the specified _show.
	/// </summary>
	/// <param name="_show">If set to <c>true</c> show.</param>
	public void Show(bool _show){
		// Debounces within 0.1 s of the last change, so Escape and a button press in the same
		// moment cannot toggle twice.
		if(pushInterval > 0)	return;
		// Acts only on a real change of state; a new random ad is picked on hiding as well as
		// showing.
		if(isShow == !_show) {
			dialogAnchor.SetActive(_show);

			isShow = _show;
			// int Random.Range excludes the max, so the index is valid; an empty or unset adTex
			// array makes this fail.
			showAdNo = Random.Range(0, adTex.Length);
			adImage.texture = adTex[showAdNo];
			showAdUrl = adUrl[showAdNo];
			pushInterval = 0.1f;
		}
	}

	/// <summary>
	/// Calls Show(false), which does nothing if the 0.1 s debounce is still running.
	/// </summary>
	void OnDisable() {
		Show(false);
	}

	public void Hide() {
		Show(false);
	}

	/// <summary>
	/// Sets the house ad data.
	/// </summary>
	/// <param name="_tex">Tex.</param>
	/// <param name="_url">URL.</param>
	public void SetHouseAdData(Texture[] _tex, string[] _url){
		adTex = _tex;
		adUrl = _url;
	}

	public void ClickAdBtn(){
		Debug.Log("ClickAdBtn");
		Application.OpenURL(showAdUrl);
	}

	public void ClickCancelBtn(){
		Debug.Log("ClickCancelBtn");
		Hide();
	}

	public void ClickAppQuitBtn(){
		Debug.Log("ClickApplicationQuitBtn");
		Application.Quit();
	}
}
