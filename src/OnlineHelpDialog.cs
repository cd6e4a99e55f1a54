/*
 * Shows one of three help dialogs with a scale-in tween, steps through that dialog's pages on each
 * click, and closes it with a scale-out after the last page. Show picks the page list by
 * dialogType, ClickHide advances the pages through Hide, and HideInvoke finishes the close after a
 * delay. Interval is a shared 0.4 s cooldown, counted down in Update, that blocks Show and
 * ClickHide while it is positive.
 */
using UnityEngine;

public class OnlineHelpDialog : MonoBehaviour
{
    /// <summary>
    /// Each value's int is used as an index into dialog, so dialog must list its objects in this
    /// order.
    /// </summary>
    public enum DIALOG_TYPE : int
    {
        HELP_PROFILE = 0,//ヘルプダイアログ
        HELP_MAIN,
        HELP_RANKING
    };
    // ダイアログモード
    public DIALOG_TYPE dialogType;

    [SerializeField] private GameObject[] dialog;
    [SerializeField]
    private TitleProfile mTitleProfile;
    [SerializeField]
    private GameObject[] profilePage;
    [SerializeField]
    private GameObject[] mainPage;
    [SerializeField]
    private GameObject[] rankingPage;

    [SerializeField]
    private GameObject Frame;

    public bool showFlg;
    /// <summary>
    /// Seconds left before Show or ClickHide respond again; Hide itself ignores it.
    /// </summary>
    private float Interval;
    private int maxPage, page;

    private void Start()
    {
    }

    private void Update()
    {
        if (Interval > 0.0f) {
            Interval -= Time.deltaTime;
        }
        else {
            Interval = 0.0f;
        }
    }

    // ダイアログの表示処理
    public void Show(DIALOG_TYPE type)
    {
        if (Interval > 0.0f) { return; }
        showFlg = true;
        Interval = 0.4f;
        dialogType = type;
        page = 0;


        for (int i = 0; i < profilePage.Length; ++i)
        {
            profilePage[i].SetActive(false);
        }
        for (int i = 0; i < mainPage.Length; ++i)
        {
            mainPage[i].SetActive(false);
        }
        for (int i = 0; i < rankingPage.Length; ++i)
        {
            rankingPage[i].SetActive(false);
        }

        if (dialogType == DIALOG_TYPE.HELP_PROFILE)
        {
            // Last valid page index; the chosen list must be non-empty, or the [page] access below
            // throws.
            maxPage = profilePage.Length - 1;
            profilePage[page].SetActive(true);
        }
        if (dialogType == DIALOG_TYPE.HELP_MAIN)
        {
            maxPage = mainPage.Length - 1;
            mainPage[page].SetActive(true);
        }
        if (dialogType == DIALOG_TYPE.HELP_RANKING)
        {
            maxPage = rankingPage.Length - 1;
            rankingPage[page].SetActive(true);
        }
        Frame.SetActive(true);
        ShowInvoke();
    }

    public void ShowInvoke()
    {
        // Zeroes x and y but keeps z, so the tween grows the dialog from nothing to full size in
        // 0.2 s.
        dialog[(int)dialogType].transform.localScale = new Vector3(0.0f, 0.0f, dialog[(int)dialogType].transform.localScale.z);

        iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

        dialog[(int)dialogType].SetActive(true);

    }

    // ダイアログを消すときのクリック
    public void ClickHide()
    {
        if (Interval > 0.0f) { return; }
        //SE再生
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
        Hide();
    }

    // ダイアログを消す処理
    public void Hide()
    {
        // Each click moves one page forward until page reaches maxPage. With three main pages,
        // clicks take page 0 to 1, then 1 to 2, and the third click closes the dialog.
        if (page >= maxPage)
        {
            showFlg = false;
            Interval = 0.4f;
            Frame.SetActive(false);

            iTween.ScaleTo(dialog[(int)dialogType], iTween.Hash("x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));

            // Deactivates all dialogs 0.3 s later, after the 0.2 s shrink has finished.
            Invoke("HideInvoke", 0.3f);
            mTitleProfile.Interactable(true);
        }
        else
        {
            for (int i = 0; i < profilePage.Length; ++i)
            {
                profilePage[i].SetActive(false);
            }
            for (int i = 0; i < mainPage.Length; ++i)
            {
                mainPage[i].SetActive(false);
            }
            for (int i = 0; i < rankingPage.Length; ++i)
            {
                rankingPage[i].SetActive(false);
            }
            page++;
            if (dialogType == DIALOG_TYPE.HELP_PROFILE)
            {
                profilePage[page].SetActive(true);
            }
            if (dialogType == DIALOG_TYPE.HELP_MAIN)
            {
                mainPage[page].SetActive(true);
            }
            if (dialogType == DIALOG_TYPE.HELP_RANKING)
            {
                rankingPage[page].SetActive(true);
            }
        }

    }

    public void HideInvoke()
    {
        for (int i = 0; i < dialog.Length; ++i)
        {
            dialog[i].SetActive(false);
        }
    }

}
