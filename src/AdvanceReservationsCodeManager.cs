/*
 * Shows a reservation-code pop-up and grants a one-time point reward. OpenDialog scales the dialog
 * in and raises a touch guard. ClickReturnButton scales it out, and a coroutine hides both once
 * the shrink ends. ClickGetButton checks the saved claim flag, then the entered text, and finally
 * CheckInvitationCode, which credits the paired points and stores the flag on a match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdvanceReservationsCodeManager : SingletonCustom<AdvanceReservationsCodeManager>
{
    [Label("入力コード")]
    [SerializeField]
    private Text mInvitationCode;

    [Label("ダイアログ")]
    [SerializeField]
    private GameObject mDialogObj;

    [Label("タッチガード")]
    [SerializeField]
    private GameObject mTouchBack;

    /// <summary>
    /// Accepted codes are compared by exact string equality, and the position of each code selects
    /// its reward in GET_REWARD_POINT.
    /// </summary>
    private string[] INVITATION_CODE = { "pixel_sat_201509", "pixel_box_201509" }; //認証コード一覧

    /// <summary>
    /// PlayerPrefs key that holds 1 once a reward is claimed; it is shared by every code, so
    /// claiming with either one blocks the other.
    /// </summary>
    private string GET_REWARD = "GET_REWARD"; //報酬受け取り済みフラグ保存用

    /// <summary>
    /// Reward per code, matched by index: a match on the second code adds 3000 points.
    /// </summary>
    private int[] GET_REWARD_POINT = { 2000, 3000}; //報酬ポイント
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AdvanceReservationsCodeManager()
    {

    }
    
    public void OpenDialog()
    {
        //オブジェクトをポップアップ
        CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
        // Start almost flat on X and Y while Z stays 1, so the tween below only has to grow the
        // visible axes.
        CalcManager.mCalcVector3.x = 0.01f;
        CalcManager.mCalcVector3.y = 0.01f;
        CalcManager.mCalcVector3.z = 1;
        mDialogObj.transform.localScale = CalcManager.mCalcVector3;
        iTween.ScaleTo(mDialogObj, iTween.Hash(iTween.PARAM_LIST.X, 0.01f,
                                              iTween.PARAM_LIST.Y, 0.01f,
                                              iTween.PARAM_LIST.TIME, 0f
                                              ));

        //非アクティブを解除
        mDialogObj.SetActive(true);

        iTween.ScaleTo(mDialogObj, iTween.Hash(iTween.PARAM_LIST.X, 1f,
                                                                         iTween.PARAM_LIST.Y, 1f,
                                                                         iTween.PARAM_LIST.TIME, 0.5f,
                                                                         iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
                                                                         ));

        //無効
        mTouchBack.SetActive(true);
    }

    void Update()
    {

    }
    private void ClickReturnButton()
    {
        Debug.Log("ClickReturnButton");

        // アイテム情報画面閉じる
        iTween.ScaleTo(mDialogObj.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0.01f,
                                              iTween.PARAM_LIST.Y, 0.01f,
                                              iTween.PARAM_LIST.TIME, 0.5f,
                                              iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack
                                              ));
        // The shrink takes 0.5 s and _DialogClose waits the same 0.5 s, so both durations must
        // change together or the dialog vanishes mid-shrink or lingers.
        StartCoroutine(_DialogClose());
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);
    }
    private IEnumerator _DialogClose()
    {
        yield return new WaitForSeconds(0.5f);

        mDialogObj.SetActive(false);
        // The touch guard stays up until the dialog is gone, so it blocks input behind the dialog
        // during the shrink.
        mTouchBack.SetActive(false);
    }

    private void ClickGetButton()
    {
        Debug.Log("ClickGetButton");

        //SE再生
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);

        // The claim flag is checked first, so once a reward is taken even a valid code only gets
        // this message.
        if (IsGetReward())
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("報酬は既に受け" + System.Environment.NewLine + "取り済みです", null, string.Empty, -1, false, 1);
        }
        else if (mInvitationCode.text == string.Empty)
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("コードを入力して下さい", null, string.Empty, 9, false, 1);
        }
        else if (!CheckInvitationCode(mInvitationCode.text))
        {
            // Only the failure message is opened here; on a match, CheckInvitationCode has already
            // shown the reward dialog and saved the claim.
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("コードが間違っています", null, string.Empty, 9, false, 1);
        }
    }
    
    private bool CheckInvitationCode(string _invitationCode)
    {
        for(int i = 0; i < INVITATION_CODE.Length; i++)
        {
            if(_invitationCode == INVITATION_CODE[i])
            {
                SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("事前予約報酬として" + System.Environment.NewLine 
                                                                      + GET_REWARD_POINT[i] + "Pを" + System.Environment.NewLine
                                                                      + "受け取りました!", null, string.Empty, -1, false, 1);
                GameSaveData.AddEraserPoint(GET_REWARD_POINT[i]);
                GetReward();
                return true;
            }
        }

        return false;
    }

    private bool IsGetReward()
    {
        // A missing key reads as 0, so only a stored 1 counts as claimed.
        return PlayerPrefs.GetInt(GET_REWARD, 0) == 1;
    }

    private void GetReward()
    {
        PlayerPrefs.SetInt(GET_REWARD, 1);
    }
}
