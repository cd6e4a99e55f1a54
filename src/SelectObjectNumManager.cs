/*
 * Holds the object-count choice of 2, 3 or 4 made by three buttons, and resets to 2 with no press
 * each time it is enabled. A caller can poll IsButtonDown, read GetObjectNum, and clear the flag
 * with SetButtonDownFlg(false) so the next press is noticed.
 */
using UnityEngine;

public class SelectObjectNumManager : MonoBehaviour {
	
    private int				mObjectNum;
	private bool			mButtonDownFlg;

	public void OnEnable()
    {
        mObjectNum = 2;
		mButtonDownFlg = false;
	}



    public void ClickObjTwoButton()
    {
        mObjectNum = 2;
		// The flag stays set until SetButtonDownFlg or a re-enable clears it.
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
	}
	
	public void ClickObjThreeButton()
	{
		mObjectNum = 3;
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

	}

	public void ClickObjFourButton()
	{
		mObjectNum = 4;
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

	}

	public int GetObjectNum(){
        return mObjectNum;
    }

	public bool IsButtonDown(){
		return mButtonDownFlg;
	}
	
	public void SetButtonDownFlg(bool _flg){
		mButtonDownFlg = _flg;
	}
	

}
