/*
 * Shows the mini-game's turn icons and per-player word popups, and forwards online-battle UI calls
 * to an OnlineUIManager created on first use. ShowWord starts a slot's popup; Update then holds it
 * opaque for INTERVAL_TIME, fades it out and deactivates it. The per-slot arrays are sized to
 * mWordObj in OnEnable, so every slot method relies on OnEnable having run first.
 */
using UnityEngine;

public class MiniGameScreenManager : SingletonCustom<MiniGameScreenManager>
{
	/// <summary>
	/// Values below RANDOM_WIN are used directly as sprite numbers, e.g. WORD_31 names "word_31";
	/// RANDOM_WIN and RANDOM_LOSE instead ask ShowWord to pick one at random.
	/// </summary>
	public enum WORD_TYPE{
		WORD_0,
		WORD_1,
		WORD_2,
		WORD_3,
		WORD_4,
		WORD_5,
		WORD_6,
		WORD_7,
		WORD_8,
		WORD_9,
		WORD_10,
		WORD_30 = 30,
		WORD_31,
		WORD_32,
		WORD_33,
		WORD_34,
		WORD_35,
		WORD_36,
		WORD_37,
		WORD_50 = 50,
		WORD_60 = 60,
		WORD_61,
		RANDOM_WIN = 100,
		RANDOM_LOSE,
	};

	public GameObject[] mTurnObj;
	public GameObject[] mWordObj;
	private OnlineUIManager onlineUIManager;

	/// <summary>
	/// Per-slot popup state, indexed like mWordObj: whether the slot is animating, its remaining
	/// hold time and its current alpha.
	/// </summary>
	private bool[] mWordFlg;
	private float[] mWordIntervalTime;
	private const float INTERVAL_TIME = 1.0f;

	private float[] mWordAlpha;
	/// <summary>
	/// At 5 alpha per second a word fades from 1 to 0 in 0.2 seconds, about 12 frames at 60 fps.
	/// </summary>
	private const float ALPHA_SPEED = (1.0f/0.2f);

	/// <summary>
	/// The arrays are rebuilt on each enable, so any running word state is dropped; they must exist
	/// before HideWord writes mWordFlg. HideTurnIcon(2) needs at least two turn icons.
	/// </summary>
	void OnEnable()
	{
		mWordFlg = new bool[mWordObj.Length];
		mWordIntervalTime = new float[mWordObj.Length];
		mWordAlpha = new float[mWordObj.Length];

		HideTurnIcon(2);
		HideWord();
	}

	void Update()
	{
		// Only flagged slots are touched: the hold timer runs down first, then alpha falls until
		// it goes below zero, which clears the flag and deactivates the slot.
		for( int i = 0; i < mWordObj.Length; ++i )
		{
			if( mWordFlg[i] )
			{
				mWordIntervalTime[i] -= Time.deltaTime;
				if( mWordIntervalTime[i] < 0.0f )
				{
					mWordAlpha[i] -= Time.deltaTime * ALPHA_SPEED;
					if( mWordAlpha[i] < 0.0f )
					{
						mWordFlg[i] = false;
						mWordObj[i].SetActive( false );
					}
				}

				mWordObj[i].GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,mWordAlpha[i]);
				// Iterating a Transform visits only its direct children, so each child, like the
				// root, must carry a tk2dSprite.
				foreach( Transform child in mWordObj[i].transform )
				{
					child.gameObject.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,mWordAlpha[i]);
				}
			}
		}
	}

	public void ShowTurnIcon( int _nowTurn )
	{
		// Single mode uses only the first icon, shown on turn 0 and hidden on any other turn.
		if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
		{
			if( _nowTurn == 0 )
			{
				mTurnObj[0].SetActive( true );
			}
			else
			{
				mTurnObj[0].SetActive( false );
			}
		}
		else
		{
			// Only the icon at _nowTurn stays active; a turn outside the array hides them all.
			for( int i = 0; i < mTurnObj.Length; ++i )
			{
				if( i == _nowTurn )
				{
					mTurnObj[i].SetActive( true );
				}
				else
				{
					mTurnObj[i].SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// Hides the first _totalPlayerNum icons; the count must not exceed the length of mTurnObj.
	/// </summary>
	public void HideTurnIcon( int _totalPlayerNum )
	{
		for( int i = 0; i < _totalPlayerNum; ++i )
		{
			mTurnObj[i].SetActive( false );
		}
	}

	public void SetNowAreaNum( int _areaNum )
	{
	}

	/// <summary>
	/// Restarts the slot even if it was mid-fade: alpha back to 1 and a fresh one-second hold.
	/// </summary>
	public void ShowWord( int _playerNo, WORD_TYPE _word )
	{
		mWordFlg[_playerNo] = true;
		mWordIntervalTime[_playerNo] = INTERVAL_TIME;
		mWordObj[_playerNo].SetActive( true );
		mWordAlpha[_playerNo] = 1.0f;

		if( _word < WORD_TYPE.RANDOM_WIN )
		{
			foreach( Transform child in mWordObj[_playerNo].transform )
			{
				if( Define.IsEnglishLanguage() )
				{
					child.gameObject.GetComponent<tk2dSprite>().SetSprite( "word_"+(int)_word+"_english" );
				}
				else
				{
					child.gameObject.GetComponent<tk2dSprite>().SetSprite( "word_"+(int)_word );
				}
			}
		}
		else
		{
			if( _word == WORD_TYPE.RANDOM_WIN )
			{
				// Random.Range with ints excludes its upper bound, so this gives 0-10, matching
				// WORD_0 to WORD_10, and the lose range gives 30-37; CalcManager.mCalcInt is
				// shared scratch and is overwritten here.
				CalcManager.mCalcInt = Random.Range( 0, 11 );
			}
			else if( _word == WORD_TYPE.RANDOM_LOSE )
			{
				CalcManager.mCalcInt = Random.Range( 30, 38 );
			}

			foreach( Transform child in mWordObj[_playerNo].transform )
			{
				if( Define.IsEnglishLanguage() )
				{
					child.gameObject.GetComponent<tk2dSprite>().SetSprite( "word_"+CalcManager.mCalcInt+"_english" );
				}
				else
				{
					child.gameObject.GetComponent<tk2dSprite>().SetSprite( "word_"+CalcManager.mCalcInt );
				}
			}
		}

		// Slot 1's sprites are flipped on both axes, turning them 180 degrees, whatever _playerNo
		// is; nothing in this class clears the flips.
		if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
		{
			foreach( Transform child in mWordObj[1].transform ){
				child.gameObject.GetComponent<tk2dSprite>().FlipX = true;
				child.gameObject.GetComponent<tk2dSprite>().FlipY = true;
			}
		}

		// Height grows from 0 to full over 0.5 seconds with the overshoot of easeOutBack,
		// finishing inside the one-second hold.
		mWordObj[_playerNo].transform.localScale = new Vector3(1,0,1);
		iTween.ScaleTo( mWordObj[_playerNo], iTween.Hash( "y",1,"time",0.5f, "easetype", iTween.EaseType.easeOutBack ) );
	}

	public void HideWord()
	{
		for( int i = 0; i < mWordObj.Length; ++i )
		{
			// Only the flags are cleared; ShowWord resets alpha and timer when a slot is shown
			// again.
			mWordFlg[i] = false;
			mWordObj[i].SetActive( false );
		}
	}

	public void ShowTurnCutIn( int _playerNo )
	{
	}

	public void ShowNoStock( int _playerNo )
	{
	}

	public void ShowPlayerIcon( int _playerNum )
	{
	}

	public void ShowMaxStockIcon( bool _flg )
	{
	}

	//オンライン対戦のみ--------------------------------
	public void ShowOnlineActiveTurnCutIn(bool _value, int _playerNo = (int)MiniGamePlayerManager.PLAYER_TYPE.MY)
	{
		CreateOnlineUIManager();
		onlineUIManager.SetActiveTurnCutIn(_value, _playerNo);
	}

	public void ShowOnlinePlayerName(bool _value)
	{
		CreateOnlineUIManager();
		onlineUIManager.SetActivePlayerName(_value);
	}

	public void ShowOnlineWord(int _playerNo)
	{
		CreateOnlineUIManager();
		onlineUIManager.ShowWord(_playerNo);
	}

	public void HideOnlineWord()
	{
		CreateOnlineUIManager();
		onlineUIManager.HideWord();
	}

	public void ShowOnlineRoundCutIn(bool _startFlg)
	{
		CreateOnlineUIManager();
		onlineUIManager.ShowRoundCutIn(_startFlg);
	}

	/// <summary>
	/// Loaded and instantiated once under this manager, then reused; Unity's null check also
	/// recreates it if it was destroyed.
	/// </summary>
	private void CreateOnlineUIManager()
	{
		if(onlineUIManager == null)
		{
			onlineUIManager = Instantiate(((GameObject)Resources.Load("UI/OnlineUIAnchor")).GetComponent<OnlineUIManager>(), transform.position, Quaternion.identity);
			onlineUIManager.transform.parent = transform;
		}
	}
	//-------------------------------------------------
}
