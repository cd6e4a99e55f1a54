/*
 * Scene controller for online mode. The To methods show one panel and hide the others over a given
 * time; ToStart opens the main panel with a hide time of 0. ToTitle and ToBattle leave through
 * SceneManager and are ignored while a fade runs. The class also holds the user data and dialog
 * references, and picks the help page from StateType.
 */
using UnityEngine;

public class Scene_Online : StateBaseClass
{
    public enum STATE_TYPE
    {
        NONE,
        PROFILE,
        MAIN,
        SELECT,
        RANKING,
        EDIT,
    };

    public const string DEFINE_FIRST_HELP_PROFILE = "DEFINE_FIRST_HELP_PROFILE";
    public const string DEFINE_FIRST_HELP_MAIN = "DEFINE_FIRST_HELP_MAIN";
    public const string DEFINE_FIRST_HELP_RANKING = "DEFINE_FIRST_HELP_RANKING";

    /// <summary>
    /// ClickHelp reads StateType to pick the help page. None of the To methods change it.
    /// </summary>
    public STATE_TYPE StateType,StateTypeBefore;

    [SerializeField]
    private OnlineProfile onlineProfile;
    [SerializeField]
    private OnlineMain onlineMain;
    [SerializeField]
    private OnlineSelect onlineSelect;
    [SerializeField]
    private OnlineEdit onlineEdit;

    public OnlineUserData myData;
    public OnlineUserData rivalData;

    public OnlineAccessDialog accessDialog;
    public OnlineAccessFailedDialog accessFailedDialog;
    public OnlineBattleDialog battleDialog;
    public OnlinePointDialog pointDialog;
    public OnlineEditableDialog editableDialog;
    public OnlineHelpDialog helpDialog;
    public OnlineServerDialog serverDialog;
    public OnlineDebugAccessFailed debugFailed;

    void Start()
    {
    }

    public void ToStart()
    {
        StateType = STATE_TYPE.MAIN;
        StateTypeBefore = STATE_TYPE.MAIN;

        // A time of 0 hides the other panels instantly at start-up.
        ToMain(0);
    }


    public void ToProfile(float time = 0.5f)
    {
        onlineProfile.Show();
        onlineMain.Hide(time);
        onlineSelect.Hide(time);
        onlineEdit.Hide(time);
    }

    public void ToMain(float time = 0.5f)
    {
        onlineMain.Show();
        onlineProfile.Hide(time);
        onlineSelect.Hide(time);
        onlineEdit.Hide(time);
    }

    public void ToSelect(float time = 0.5f)
    {
        onlineSelect.Show();
        onlineProfile.Hide(time);
        onlineMain.Hide(time);
        onlineEdit.Hide(time);
    }

    /// <summary>
    /// Hides all four panels and shows none of them.
    /// </summary>
    public void ToRanking(float time = 0.5f)
    {
        onlineSelect.Hide(time);
        onlineProfile.Hide(time);
        onlineMain.Hide(time);
        onlineEdit.Hide(time);
    }

    public void ToEdit(float time = 0.5f)
    {
        onlineSelect.Hide(time);
        onlineProfile.Hide(time);
        onlineMain.Hide(time);
        onlineEdit.Show();
    }

    public void ToTitle()
    {
        // Ignored while a scene fade or the delay before it is running, so repeated taps cannot
        // queue several scene changes.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() || IsInvoking("InvkeToTitle"))
            return;

        // Only three panels are hidden here; onlineEdit is left as it is.
        onlineSelect.Hide(0.5f);
        onlineProfile.Hide(0.5f);
        onlineMain.Hide(0.5f);
        // The scene change starts 0.4 s later, while the 0.5 s hides are still running.
        Invoke("InvkeToTitle",0.4f);
    }

    private void InvkeToTitle()
    {
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
    }

    public void ToBattle()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 0);
        // Writes both flags to storage before the scene change starts.
        PlayerPrefs.Save();

        //オンラインのエンドレスはここからスタート
        Scene_Main.SetEndlessStartFlg(false);
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT);
    }

    public void ClickHelp()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        // Each state is tested separately. NONE and EDIT show nothing, SELECT reuses the profile
        // help, and only PROFILE also disables the profile panel.
        if (StateType == STATE_TYPE.PROFILE)
        {
            helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_PROFILE);
            onlineProfile.Interactable(false);
        }

        if (StateType == STATE_TYPE.MAIN)
        {
            helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN);
        }

        if (StateType == STATE_TYPE.RANKING)
        {
            helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_RANKING);
        }

        if (StateType == STATE_TYPE.SELECT)
        {
            helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_PROFILE);
        }
    }

    #region 0917追加
    public void ClickPrivacyPolicyButton()
    {
        // Ignored while a scene fade runs.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
        Application.OpenURL("https://mb.api.cloud.nifty.com/2013-09-01/applications/YOUR_APPLICATION_ID/publicFiles/agreement_all.html");
    }
    #endregion
}
