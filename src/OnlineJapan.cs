/*
 * Drives a marker across a map image in an L-shaped path and then zooms the map in on it.
 * SetAddress or SetAddressRandom picks a destination, a per-axis step and a random first axis.
 * Update then moves along that axis, switches to the other axis, and stops once both are within 4
 * units. In random mode, reaching the spot or a 2–3 second timer picks a new spot. Otherwise
 * arrival sets productionEnd and calls onlineMain.PlayFase1(). Zoom, the effect methods and
 * _SePlay are called separately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnlineJapan : MonoBehaviour
{
    [SerializeField] private OnlineMain onlineMain;
    /// <summary>
    /// Destination markers indexed by address; the last entry is replaced by a random
    /// addressOtherObject position in SetAddress.
    /// </summary>
    [SerializeField] private GameObject[] addressObject;
    [SerializeField] private GameObject[] addressOtherObject;
    [SerializeField] private GameObject target;
    /// <summary>
    /// Working position of the marker, written back to target every frame; targetMove holds the
    /// signed per-frame step for each axis.
    /// </summary>
    private Vector3 targetPos;
    private Vector3 targetMove;
    private int     address;
    private bool    MoveXFlg;
    /// <summary>
    /// The EndFlg pair records which axis has already arrived, so finishing one axis either hands
    /// over to the other or ends the move.
    /// </summary>
    private bool MoveXEndFlg = true;
    private bool    MoveYFlg;
    private bool    MoveYEndFlg = true;
    private bool    randomMode;
    private float   randomInterval;
    public  bool    productionEnd = false;
	[SerializeField] private ParticleSystem targetEffect;
	[SerializeField] private ParticleSystem targetEffect2;
    [SerializeField] public ParticleSystem fadeEffect;
    public Image japan;
    private Vector2 addressPos;

    // Start is called before the first frame update
    void Start()
    {
        targetPos       = target.transform.localPosition;
        targetMove      = new Vector3();
        // DefaultPos overwrites the position read just above with the fixed start point.
        DefaultPos();

		//エフェクト停止
		targetEffect.Stop();
		targetEffect2.Stop();
        fadeEffect.Stop();

        addressPos = new Vector2(0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Steps of 2 or 4 against a 4-unit window cannot jump past the destination, so each axis
        // always ends.
        if ( MoveXFlg ) 
        {
            targetPos.x += targetMove.x;
            
            float dis = Mathf.Abs( addressPos.x - targetPos.x );
            if ( dis <= 4.0f ) 
            {
                // The other axis is already done, so this is the final arrival.
                if ( MoveYEndFlg ) 
                {
                    MoveXFlg = false;
                    MoveYFlg = false;
                    MoveXEndFlg = true;
                    MoveYEndFlg = true;
                
                    if ( randomMode ) 
                    {
                        SetAddressRandom();
                        randomInterval = Random.Range( 2.0f, 3.0f );
                    }
                    else 
                    {
                        productionEnd = true;
                        onlineMain.PlayFase1();
                    }
                }
                else 
                {
                    // First axis reached; continue on Y and mark X as finished.
                    MoveXFlg = false;
                    MoveYFlg = true;
                    MoveXEndFlg = true;
                    MoveYEndFlg = false;
                }
            }
        }
        if ( MoveYFlg ) 
        {
            targetPos.y += targetMove.y;

            float dis = Mathf.Abs( addressPos.y - targetPos.y );
            if ( dis <= 4.0f ) 
            {
                if ( MoveXEndFlg ) 
                {
                    MoveXFlg = false;
                    MoveYFlg = false;
                    MoveXEndFlg = true;
                    MoveYEndFlg = true;
                
                    if ( randomMode ) 
                    {
                        SetAddressRandom();
                        randomInterval = Random.Range( 2.0f, 3.0f );
                    }
                    else 
                    {
                        productionEnd = true;
                        onlineMain.PlayFase1();
                    }
                }
                else 
                {
                    MoveXFlg = true;
                    MoveYFlg = false;
                    MoveXEndFlg = false;
                    MoveYEndFlg = true;
                }
            }
        }

        // This timer runs even while the marker is moving, so a new random spot can cut a move
        // short.
        if ( randomMode ) 
        {
            if ( randomInterval <= 0.0f ) 
            {
                SetAddressRandom();
                randomInterval = Random.Range( 2.0f, 3.0f );
            }
            else 
            {
                randomInterval -= Time.deltaTime;
            }
        }

        // Writing every frame means any outside change to the target's position is overwritten.
        target.transform.localPosition = targetPos;
    }

    /// <summary>
    /// randomInterval is 0 after DefaultPos, so the next Update picks a spot at once.
    /// </summary>
    public void RandomStart() 
    {
        randomMode = true;
    }

    /// <summary>
    /// Random wandering uses half the speed of SetAddress (2 instead of 4 units per frame).
    /// </summary>
    private void SetAddressRandom() 
    {
        address = Random.Range( 0, addressObject.Length );

        MoveXFlg = false;
        MoveYFlg = false;
        MoveXEndFlg = false;
        MoveYEndFlg = false;
        Vector2 moveLength = new Vector2();

        addressPos = addressObject[address].transform.localPosition;

        moveLength.x = addressPos.x - targetPos.x;
        moveLength.y = addressPos.y - targetPos.y;

        float speed = 2.0f;
        if ( moveLength.x > 0 ) 
        {
            targetMove.x = speed;
        }
        else {
            targetMove.x = -speed;
        }
        if ( moveLength.y > 0 ) 
        {
            targetMove.y = speed;
        }
        else {
            targetMove.y = -speed;
        }

        // Picks X or Y as the first leg with even odds; the other leg follows in Update.
        if ( Random.Range( 0, 2 ) == 0 ) 
        {
            MoveXFlg = true;
        }
        else 
        {
            MoveYFlg = true;
        }
    }

    public void DefaultPos() 
    {
        targetPos       = new Vector3( -170.0f,0.0f, target.transform.localPosition.z );
        targetMove      = new Vector3();
        MoveXFlg        = false;
        MoveYFlg        = false;
        MoveXEndFlg     = true;
        MoveYEndFlg     = true;
        randomMode      = false;
        randomInterval  = 0.0f;
    }

    /// <summary>
    /// Starts a guided move to one marker and ends random mode, so arrival triggers PlayFase1.
    /// </summary>
    public void SetAddress( int _address ) 
    {        
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ONLINE_TARGET1, false, 0.0f, 1.0f, 1.0f);

        randomMode = false;
        address = _address;

        MoveXFlg = false;
        MoveYFlg = false;
        MoveXEndFlg = false;
        MoveYEndFlg = false;
        Vector2 moveLength = new Vector2();


        // Only indexes past the end fall back to 0.
        if ( addressObject.Length <= address ) 
        {
            address = 0; 
        }


        addressPos = addressObject[address].transform.localPosition;


        //xがrestだった場合
        if ( address == addressObject.Length - 1 ) 
        {
            // The last index moves to one of the alternate positions, chosen at random.
            addressPos = addressOtherObject[Random.Range( 0, addressOtherObject.Length )].transform.localPosition;
        }

        moveLength.x = addressPos.x - targetPos.x;
        moveLength.y = addressPos.y - targetPos.y;

        float speed = 4.0f;
        if ( moveLength.x > 0 ) 
        {
            targetMove.x = speed;
        }
        else {
            targetMove.x = -speed;
        }
        if ( moveLength.y > 0 ) 
        {
            targetMove.y = speed;
        }
        else {
            targetMove.y = -speed;
        }

        if ( Random.Range( 0, 2 ) == 0 ) 
        {
            MoveXFlg = true;
        }
        else 
        {
            MoveYFlg = true;
        }
    }

    public void Zoom() 
    {
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.ONLINE_TARGET1);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ONLINE_TARGET2, false, 0.0f, 1.0f, 1.0f);

        Vector2 size    = new Vector2( 673.0f, 567.0f );
        Vector2 pos     = new Vector2( 0.0f,0.0f );
        Vector2 rect    = new Vector2( 0.5f, 0.5f );


        // Maps the marker into 0–1 pivot space over a 669 by 560 area, e.g. x = 167.25 gives
        // pivot.x 0.75.
        rect.x = target.transform.localPosition.x / 669.0f + 0.5f;
        rect.y = target.transform.localPosition.y / 560.0f + 0.5f;

        japan.rectTransform.pivot = rect;

        // Offsets the image so moving the pivot does not visibly shift it: pivot.x 0.75 gives
        // pos.x = (0.5 − 0.75) × −673 = 168.25.
        pos.x = ( 0.5f - rect.x ) * -size.x;
        pos.y = ( 0.5f - rect.y ) * -size.y;

        japan.rectTransform.localPosition = pos;


        // Scaling about the marker-centred pivot makes the 5× zoom close in on the marker over 2
        // seconds.
        iTween.ScaleTo( japan.gameObject, iTween.Hash(  "x", 5.0f,
                                                        "y", 5.0f,
                                                        "time", 2.0f,
                                                        "islocal", true,
                                                        "easetype", iTween.EaseType.linear ) );
    }

	/// <summary>
	/// Both particles start at once, and the sound follows 1.5 seconds later through _SePlay.
	/// </summary>
	public void StartTargetEffect() 
	{
		targetEffect.Play();
		targetEffect2.Play();
		StartCoroutine(_SePlay(AudioManager.SE_INDEX.ONLINE_EFFECT1, 1.5f));
	}

    public void StartFadeEffect() 
    {
        fadeEffect.Play();
		StartCoroutine(_SePlay(AudioManager.SE_INDEX.ONLINE_EFFECT2, 0.5f));
    }

	/// <summary>
	/// Runs as a coroutine, so the delay does not block the caller.
	/// </summary>
	public IEnumerator _SePlay(AudioManager.SE_INDEX _index, float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		SingletonCustom<AudioManager>.Instance.SePlay(_index, false, 0, 1, 1);
	}
}
