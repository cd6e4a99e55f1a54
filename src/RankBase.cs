/*
 * Fills one ranking row and fades it as it scrolls. SetData writes the rank, name and rating,
 * swaps the rank text for a medal sprite on the top three, tints the frame for the local user and
 * records the world Y of the two edge markers. Update then eases the row's CanvasGroup alpha
 * toward 0.5 outside those bounds and back to 1 inside them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankBase : MonoBehaviour {
	[SerializeField]
	private Image imageFrame; // 枠画像

	[SerializeField]
	private Text numText; // 順位

	[SerializeField]
	private Text nameText; // 名前

	[SerializeField]
	private Text rateText; // レーティング

	[SerializeField]
	private Image numImage; // 順位画像

	[SerializeField]
	private Sprite gold;
	[SerializeField]
	private Sprite silver;
	[SerializeField]
	private Sprite bronze;

	[SerializeField]
	private CanvasGroup canvasGroup;

	private GameObject topObj;

	private GameObject bottomObj;

	private float topY;

	private float bottomY;

	private float alpha = 1.0f;

	void Update ()
	{
		// Rows that SetData has not yet filled skip fading.
		if (topObj == null) {
			return;
		}

		// 上下端より上か下ならアルファ値変更
		if (this.transform.position.y > topY || this.transform.position.y < bottomY) {
			if (alpha > 0.5f) {
				// At 3 per second, a fade from 1 to 0.5 takes about 0.17 s; for example 0.52 minus
				// 0.048 gives 0.472 for one frame before the else branch sets it to 0.5.
				alpha -= Time.deltaTime * 3.0f;
			} else {
				alpha = 0.5f;
			}
		} else {
			if (alpha < 1.0f) {
				alpha += Time.deltaTime * 3.0f;
			} else {
				alpha = 1.0f;
			}
		}

		// アルファ値適用
		if (canvasGroup.alpha != alpha) {
			canvasGroup.alpha = alpha;
		}
	}

	public void SetData(int _num, string _userId, string _userName, long _rate,GameObject _top, GameObject _bottom)
	{
		topObj = _top;
		bottomObj = _bottom;

		// The edge heights are read once here, so moving the markers later does not change the
		// fade bounds.
		topY = topObj.transform.position.y;
		bottomY = bottomObj.transform.position.y;

		//テキストの示す数値が0から始まるので1足しておく
		numText.text = (_num + 1) + "位";
		nameText.text = _userName;
		rateText.text = _rate + "";

		// 1、2、3位なら画像変更
		if (_num == 0 || _num == 1 || _num == 2)
		{
			numText.gameObject.SetActive(false);
			numImage.gameObject.SetActive(true);

			// 画像変更
			if (_num == 0) {
				numImage.sprite = gold;
			} else if (_num == 1) {
				numImage.sprite = silver;
			} else if (_num == 2) {
				numImage.sprite = bronze;
			}
		} else {
			numText.gameObject.SetActive(true);
			numImage.gameObject.SetActive(false);
		}

		// 自分なら枠緑、他人なら白に色変更
		if (_userId == NiftyNetwork.userId) {
			imageFrame.color = new Color(0.6f, 1.0f, 0.3f, 0.5f);
		} else {
			imageFrame.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}

		return;
	}

	public void Click() {
	}
}
