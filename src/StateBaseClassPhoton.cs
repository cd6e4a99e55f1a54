/*
 * Runs a per-object state machine from Unity's Update. Subclasses register an init delegate and a
 * per-frame delegate, and after each state change the init runs once before the per-frame delegate
 * takes over. Time comes from DELTA_TIME, which returns zero when a static pause mask shared by
 * every instance has ALL set or overlaps the instance's mPauseLevel. Awake resets the counters and
 * calls Init, and OnEnable calls Resume. The translate, rotate and scale helpers multiply by that
 * same delta.
 */
using UnityEngine;
using System.Collections;

public abstract class StateBaseClassPhoton : Photon.PunBehaviour
{
	public enum PAUSE_LEVEL
	{
		NONE	= 0,
		ALL		= 1,
		GAME	= (1 << 1),		// ゲーム・ポーズ中
		EFFECT_CUT_IN = (1 << 2),	// エフェクト・カットイン中
		EFFECT	= (1 << 3),		// エフェクト中
		CHARACTER = (1 << 4),	// キャラ演出中
		OBJECT	= (1 << 5),
		MAX		= (1 << 6),
	};

	/// <summary>
	/// Static, so one pause mask is shared by every instance of every subclass; SetPauseFlg
	/// replaces the whole mask rather than adding bits.
	/// </summary>
	private static PAUSE_LEVEL mPauseFlg = PAUSE_LEVEL.NONE;

	public delegate void StateMethod();
	protected float mTotalTime;
	protected float mStateTime;
	protected bool mStateInitFlg;
	protected float mIntervalTime;
	protected bool mStateDebugFlg;
	
	protected PAUSE_LEVEL mPauseLevel;
	
	private StateMethod mStateMethod;
	private StateMethod mStateInitMethod;
	private StateMethod mStateMethodBackUp;
	
	//--------------------
	protected float DELTA_TIME	// デルタタイムの取得
	{
		get
		{
			if(mPauseFlg == PAUSE_LEVEL.NONE)
			{
				return Time.deltaTime;
			}
			if((mPauseFlg & PAUSE_LEVEL.ALL) != PAUSE_LEVEL.NONE)
			{
				return 0;
			}
			// Partial pause: a mask of GAME|EFFECT (10) against an instance level of EFFECT (8)
			// gives 8, so that object freezes, while one with level CHARACTER (16) gives 0 and
			// keeps running.
			if((mPauseFlg & mPauseLevel) != PAUSE_LEVEL.NONE)
			{
				return 0;
			}
			return Time.deltaTime;
		}
	}
	
	//-----------
	public static void SetPauseFlg(PAUSE_LEVEL _level)
	{
		mPauseFlg = _level;
	}
	
	/**
	 * ポーズレベルのチェック
	 */
	public static bool CheckPauseFlg(PAUSE_LEVEL _level)
	{
		return ((mPauseFlg & _level) == PAUSE_LEVEL.NONE) ? false : true;
	}
	
	//-----------
	
	/**
	 * Awake
	 */
	protected void Awake()
	{
		mTotalTime = 0;
		mStateTime = 0;
		mStateInitFlg = false;
		mIntervalTime = 0;
		mPauseLevel = PAUSE_LEVEL.NONE;
		mStateMethodBackUp = null;
		
		Init();
	}
	
	void OnEnable()
	{
		Resume();
	}
	
	/**
	 * Update
	 */
	public virtual void Update()
	{
		mTotalTime += DELTA_TIME;
		
		if(mStateDebugFlg) Debug.Log("mTotalTime = " + mTotalTime);
		
		// While an interval is pending, no state code runs and mStateTime does not grow; the
		// interval shrinks by the pause-aware delta, so it also freezes during a pause.
		if(mIntervalTime > 0)
		{
			mIntervalTime -= DELTA_TIME;
		}
		else
		{
			// A state change is found by comparing the current delegate with the one seen on the
			// last frame; on a change the state clock restarts and the init is scheduled for this
			// frame.
			if(this.mStateMethodBackUp == this.mStateMethod)
			{
				mStateTime += DELTA_TIME;
			}
			else
			{
				mStateTime = 0;
				mStateInitFlg = false;
				this.mStateMethodBackUp = this.mStateMethod;
			}
			
			// The init and the per-frame delegate never run in the same frame, so a new state's
			// per-frame delegate first runs one frame after its init.
			if(!mStateInitFlg)
			{
				if(this.mStateInitMethod == null)
				{
					if(this.mStateDebugFlg) Debug.Log(this.gameObject.name + " > mStateInitMethod = null");
				}
				else
				{
					this.mStateInitMethod();
					if(this.mStateDebugFlg) Debug.Log(this.gameObject.name + " > mStateInitMethod = " + this.mStateMethod);
				}
				this.mStateInitFlg = true;
			}
			else if(this.mStateMethod == null)
			{
				if(this.mStateDebugFlg) Debug.Log(this.gameObject.name + " > mStateMethod = null");
			}
			else
			{
				this.mStateMethod();
				if(this.mStateDebugFlg) Debug.Log(this.gameObject.name + " > mStateInitMethod = " + this.mStateMethod);
			}
		}
	}
	
	public virtual void Init()
	{
	}
	
	/**
	 * ポーズから復帰
	 */
	public virtual void Resume()
	{
	}
	
	//--------------------
	protected void StatePause()
	{
	}
	
	protected void StateResume()
	{
	}
	
	private void AddState(StateMethod _Initmethod, StateMethod _method)
	{
		this.mStateInitMethod = _Initmethod;
		// Combining makes a multicast delegate, so old and new methods both run each frame; the
		// changed delegate also counts as a state change in Update, and IsState no longer matches
		// either method alone.
		this.mStateMethod += _method;
	}
	
	protected void SetState(StateMethod _Initmethod, StateMethod _method, bool _addflg = false)
	{
		if(_addflg)
		{
			this.AddState(_Initmethod, _method);
			return;
		}
		this.mStateInitMethod = _Initmethod;
		this.mStateMethod = _method;
	}
	
	protected void ReduceState(StateMethod _Initmethod, StateMethod _method)
	{
		this.mStateInitMethod -= _Initmethod;
		this.mStateMethod -= _method;
	}
	
	protected void SetState(StateMethod _method, bool _initFlg = true)
	{
		if(_initFlg)
		{
			this.mStateInitMethod = null;
		}
		this.mStateMethod = _method;
	}
	
	protected StateMethod GetState()
	{
		return this.mStateMethod;
	}
	
	protected bool IsState(StateMethod _method)
	{
		return (this.mStateMethod == _method);
	}
	
	protected void SetStateInit(StateMethod _Initmethod, bool _initFlg = false)
	{
		mStateInitFlg = _initFlg;
		this.mStateInitMethod = _Initmethod;
	}
	
	protected void ResetStateInitFlg()
	{
		mStateInitFlg = false;
	}
	
	protected void CalcTranslate(GameObject _obj, Vector3 _dir)
	{
		_obj.transform.Translate(
			_dir.x * DELTA_TIME,
			_dir.y * DELTA_TIME,
			_dir.z * DELTA_TIME);
	}
	
	protected void CalcRotate(GameObject _obj, Vector3 _rot)
	{
		_obj.transform.Rotate(
			_rot.x * DELTA_TIME,
			_rot.y * DELTA_TIME,
			_rot.z * DELTA_TIME);
	}
	
	protected void CalcScale(GameObject _obj, Vector3 _scale)
	{
		_obj.transform.localScale = _obj.transform.localScale + (_scale * DELTA_TIME);
	}
	
	protected void ResetState()
	{
		// Subtracting a delegate from itself yields null, so both slots end up cleared.
		this.mStateMethod -= this.mStateMethod;
		this.mStateInitMethod -= this.mStateInitMethod;
	}
	
	protected void ResetStateInit()
	{
		this.mStateInitMethod = null;
	}
	
	IEnumerator _CharacterDamage(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
	}
}
