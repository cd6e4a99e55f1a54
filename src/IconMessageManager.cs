using UnityEngine;

/// <summary>
/// The emote icons of the online battle. Pressing icon button i (the scene wires it to ClickIcon1 ... ClickIcon4) shows icon i on this player's side
/// and passes i to the callback given to Init, which sends it to the rival by RPC; the rival's
/// ShowIcon then shows it on the rival's side there.
/// </summary>
public class IconMessageManager : SingletonCustomPhoton<IconMessageManager>
{
	public enum TYPE
	{
		ICON1,
		ICON2,
		ICON3,
		ICON4,
	}

	// アイコンを出しておく時間
	private const float SHOW_TIME = 2.0f;

	[SerializeField, Header("アイコンの表示先（0:自分側 1:相手側）。画像名は \"icon_message_\" + 番号")]
	private tk2dSprite[] mIconSprite;

	private int mMyPlayerNo;
	private System.Action<int> mPushCallBack;
	private float[] mShowTime;

	/// <summary>
	/// _myPlayerNo はこの端末のプレイヤー番号、_callBack はアイコンを押した時に番号を受け取る
	/// </summary>
	public void Init(int _myPlayerNo, System.Action<int> _callBack)
	{
		mMyPlayerNo = _myPlayerNo;
		mPushCallBack = _callBack;
		mShowTime = new float[mIconSprite.Length];
		for(int i = 0; i < mIconSprite.Length; i++)
		{
			mIconSprite[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// _playerNo のプレイヤーの側に _iconNo のアイコンを SHOW_TIME 秒出す
	/// </summary>
	public void ShowIcon(int _playerNo, int _iconNo)
	{
		int side = (_playerNo == mMyPlayerNo) ? 0 : 1;
		mIconSprite[side].SetSprite("icon_message_" + _iconNo);
		mIconSprite[side].gameObject.SetActive(true);
		mShowTime[side] = SHOW_TIME;
	}

	void Update()
	{
		if(mShowTime == null)
		{
			return;
		}
		for(int i = 0; i < mShowTime.Length; i++)
		{
			if(mShowTime[i] <= 0f)
			{
				continue;
			}
			mShowTime[i] -= Time.deltaTime;
			if(mShowTime[i] <= 0f)
			{
				mIconSprite[i].gameObject.SetActive(false);
			}
		}
	}

	public void ClickIcon1()
	{
		PushIcon(TYPE.ICON1);
	}

	public void ClickIcon2()
	{
		PushIcon(TYPE.ICON2);
	}

	public void ClickIcon3()
	{
		PushIcon(TYPE.ICON3);
	}

	public void ClickIcon4()
	{
		PushIcon(TYPE.ICON4);
	}

	private void PushIcon(TYPE _type)
	{
		ShowIcon(mMyPlayerNo, (int)_type);
		mPushCallBack((int)_type);
	}
}
