/*
 * Cycles an eraser between x = 600, the centre and x = −600 alongside a paired opponent: a centred
 * eraser moves left once the incoming opponent passes x < 230, wraps from below −600 back to 600
 * and slides in again. A num of 0 starts centred, any other value starts on the right.
 */
using UnityEngine;

public class OnlineAccessEraser : MonoBehaviour {

	[SerializeField]
	private float num;
	[SerializeField]
	private OnlineAccessEraser oppornent;

	public STATE_TYPE StateType;
	public enum STATE_TYPE
	{
		RIGHT,
		CENTER,
		LEFT,
	}

	public Vector3 pos;
	private float speed = 5;

	// Use this for initialization
	void Start () {
		pos = transform.localPosition;

		if (num == 0)
		{
			pos.x = 0;
			StateType = STATE_TYPE.CENTER;
		}
		else
		{
			pos.x = 600;
			StateType = STATE_TYPE.RIGHT;
		}
		transform.localPosition = pos;
	}
	
	void FixedUpdate () {

		if (StateType == STATE_TYPE.RIGHT)
		{
			//右から中央へ移動
			pos.x -= speed;
			if (pos.x < 0)
			{
				StateType = STATE_TYPE.CENTER;
				pos.x = 0;
			}
		}
		if (StateType == STATE_TYPE.LEFT)
		{
			//左へ移動
			pos.x -= speed;
			if (pos.x < -600)
			{
				StateType = STATE_TYPE.RIGHT;
				pos.x = 600;
			}
		}

		//反対側の消しゴムをどかす
		if (StateType == STATE_TYPE.CENTER && oppornent.pos.x < 230 && oppornent.StateType == STATE_TYPE.RIGHT)
		{
			StateType = STATE_TYPE.LEFT;
		}

		transform.localPosition = pos;
	}
}
