using UnityEngine;

/// <summary>
/// Touches (or, with none, the mouse as finger 0) in the UI camera's world space: the press of this
/// frame, its release, the current point and the drag from the press point.
/// </summary>
public class TouchManager : SingletonCustom<TouchManager>
{
	public enum TOUCH_TYPE
	{
		DOWN,	// 押したフレーム・押した位置
		UP,		// 離したフレーム
		MAX,	// 今の位置
	}

	// 扱う指の数
	private const int TOUCH_NUM = 5;

	private Vector3[] mDownPos = new Vector3[TOUCH_NUM];

	void Update()
	{
		for(int i = 0; i < TOUCH_NUM; i++)
		{
			UpdatePos(i);
		}
	}

	/// <summary>
	/// 押したフレームの位置を覚える。読む側が先に動いても同じ値になるよう、各取得でも呼ぶ
	/// </summary>
	private void UpdatePos(int _no)
	{
		if(CheckTouchFlg(TOUCH_TYPE.DOWN, _no))
		{
			mDownPos[_no] = GetNowPos(_no);
		}
	}

	/// <summary>
	/// DOWN なら押したフレーム、UP なら離したフレームで true。MAX なら押している間 true
	/// </summary>
	public bool CheckTouchFlg(TOUCH_TYPE _type, int _no = 0)
	{
		if(Input.touchCount > 0)
		{
			if(_no >= Input.touchCount)
			{
				return false;
			}
			TouchPhase phase = Input.GetTouch(_no).phase;
			switch(_type)
			{
			case TOUCH_TYPE.DOWN:	return (phase == TouchPhase.Began);
			case TOUCH_TYPE.UP:		return (phase == TouchPhase.Ended || phase == TouchPhase.Canceled);
			}
			return (phase != TouchPhase.Ended && phase != TouchPhase.Canceled);
		}
		if(_no != 0)
		{
			return false;
		}
		switch(_type)
		{
		case TOUCH_TYPE.DOWN:	return Input.GetMouseButtonDown(0);
		case TOUCH_TYPE.UP:		return Input.GetMouseButtonUp(0);
		}
		return Input.GetMouseButton(0);
	}

	/// <summary>
	/// DOWN は押した位置、それ以外は今の位置（UI カメラのワールド座標）
	/// </summary>
	public Vector3 GetTouchPos(TOUCH_TYPE _type, int _no = 0)
	{
		UpdatePos(_no);
		if(_type == TOUCH_TYPE.DOWN)
		{
			return mDownPos[_no];
		}
		return GetNowPos(_no);
	}

	/// <summary>
	/// 押した位置から今の位置までの長さ（離したフレームでは離した位置まで）
	/// </summary>
	public float MoveLength(int _no = 0)
	{
		return CalcManager.Length(GetTouchPos(TOUCH_TYPE.DOWN, _no), GetTouchPos(TOUCH_TYPE.MAX, _no));
	}

	/// <summary>
	/// 押した位置から今の位置への向き（正規化）
	/// </summary>
	public Vector3 MoveDir(int _no = 0)
	{
		return (GetTouchPos(TOUCH_TYPE.MAX, _no) - GetTouchPos(TOUCH_TYPE.DOWN, _no)).normalized;
	}

	/// <summary>
	/// 今の位置（タッチが無ければマウスの位置）
	/// </summary>
	private Vector3 GetNowPos(int _no)
	{
		Vector3 screenPos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(_no).position : Input.mousePosition;
		return SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(screenPos);
	}
}
