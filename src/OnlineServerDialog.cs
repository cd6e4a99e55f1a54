/*
 * Pops up one of three server dialogs (version, message, error) over a frame and fade layer, then
 * removes it again. Show records the type, fills the matching text and turns the frame and fade
 * on; 0.3 s later ShowInvoke scales the chosen dialog in. Hide scales it out, and HideInvoke
 * switches every dialog off 0.3 s later. The button handlers play the OK sound before acting, and
 * ToStart and ToTitle first call back into the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineServerDialog : MonoBehaviour
{
    public enum DIALOG_TYPE
    {
        SERVER_VERSION = 0,
        SERVER_MESSAGE,
        SERVER_ERROR,
    }
    public DIALOG_TYPE dialogType;

    [SerializeField, Header("Scene_Title.cs")]
    private Scene_Title mSceneTitle;
    /// <summary>
    /// Indexed by the DIALOG_TYPE value, so element 0 is the version dialog, 1 the message dialog
    /// and 2 the error dialog.
    /// </summary>
    [SerializeField]
    private GameObject[] dialog;
    [SerializeField]
    private Text message;
    [SerializeField]
    private Text error;
    [SerializeField]
    private GameObject Frame;
    public  GameObject fade;

    void Start()
    {
        fade.SetActive(false);
    }

    public void Show(DIALOG_TYPE type,string text="")
    {
        dialogType = type;

        // Only the message and error types take text; for SERVER_VERSION the argument is ignored.
        if (dialogType == DIALOG_TYPE.SERVER_MESSAGE)
        {
            message.text = text;
        }
        if (dialogType == DIALOG_TYPE.SERVER_ERROR)
        {
            error.text = text;
        }
        Frame.SetActive(true);
        Invoke("ShowInvoke", 0.3f);
        fade.SetActive(true);
    }

    public void ShowInvoke()
    {
        // The dialog starts at zero scale (keeping its z) and grows to 1 over 0.2 s, so it pops
        // out rather than appearing at full size.
        dialog[(int)dialogType].transform.localScale = new Vector3(0, 0, dialog[(int)dialogType].transform.localScale.z);
        iTween.ScaleTo(dialog[(int)dialogType]
            , iTween.Hash("x", 1
                        , "y", 1
                        , "time", 0.2f
                        , "islocal", true
                        , "easetype", iTween.EaseType.easeOutQuad
                        )
        );

        dialog[(int)dialogType].SetActive(true);
    }

    public void ClickHide()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
        Hide();
    }

    public void Hide()
    {
       
        iTween.ScaleTo(dialog[(int)dialogType]
          , iTween.Hash("x", 0
                      , "y", 0
                      , "time", 0.2f
                      , "islocal", true
                      , "easetype", iTween.EaseType.easeOutQuad
                      )
        );
        Frame.SetActive(false);
        // The 0.3 s delay outlasts the 0.2 s shrink, so the dialogs are switched off only after
        // the animation has finished.
        Invoke("HideInvoke", 0.3f);
        fade.SetActive(false);
    }

    public void HideInvoke()
    {



        for (int i = 0; i < dialog.Length; ++i)
        {
            dialog[i].SetActive(false);
        }
    }

    public void ToStart()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
        
        mSceneTitle.BackTitle();
        Hide();

    }

    public void ToTitle()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
       
        mSceneTitle.BackTitle();
        Hide();

    }

    public void ToMarket()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
        Debug.Log("マーケットへ");

        // iPhone builds open one store page; every other platform opens the other.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/jp/app/id1420374994");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaserbattle");
        }
    }
}
