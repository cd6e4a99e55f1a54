/*
 * Grows a tk2d sprite's X scale each frame toward a target set by SetGauge, at 15 units per
 * second, and tints it pink or light blue; Reset snaps both the current width and the target to
 * zero.
 */
using UnityEngine;

public class RateGauge : MonoBehaviour {

	/// <summary>
	/// Full gauge width of 39 scale units, so SetGauge(0.5f, ...) targets 19.5.
	/// </summary>
	private float gaugeMaxPixel = 20.0f * 2.0f - 1.0f;

	private float gaugeSpeed = 15.0f;

	private float gaugeX = 0.0f;

	private float setGaugeX = 0.0f;

	[SerializeField]
	private tk2dSprite gaugeSprite;

	void Start () {
		Reset();
	}

	// ゲージ動作
	public void SetGauge(float _per, bool _changeColor) {
		SetColor (_changeColor);
		setGaugeX = _per * gaugeMaxPixel;
	}

	public void SetColor (bool _changeColor) {
		if (_changeColor) {
			// ピンク
			gaugeSprite.color = new Color (1.0f, 0.15f, 0.55f);
		} else {
			// 水色
			gaugeSprite.color = new Color (0.15f, 0.64f, 1.0f);
		}
	}

	// リセット
	public void Reset() {
		gaugeX = 0.0f;
		setGaugeX = 0.0f;
		gaugeSprite.scale = new Vector3 ( gaugeX, gaugeSprite.scale.y);
	}

	void Update () {
		// The width only grows here; a target below the current width leaves the sprite as it is
		// until Reset.
		if (gaugeX < setGaugeX) {
			gaugeX += gaugeSpeed * Time.deltaTime;

			if (gaugeX > setGaugeX) {
				gaugeX = setGaugeX;
			}

			gaugeSprite.scale = new Vector3 ( gaugeX, gaugeSprite.scale.y);
		}
	}
}
