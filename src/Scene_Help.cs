/*
 * Shows help as a sequence of pages, one visible at a time. HelpManager only exposes the page
 * objects of a prefab. Scene_Help instantiates the Japanese or English prefab on first use, caches
 * its page array and steps mHelpNo through it. ShowHelp must run first in the current language,
 * because ClickHelp and ClickCloseHelp index the array it fills.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    /// <summary>
    /// Page objects in display order; index 0 is the first page shown.
    /// </summary>
    public GameObject[] mHelpList;

    public GameObject[] GetHelpList()
    {
        return mHelpList;
    }
}

/// <summary>
/// ヘルプシーンクラス
/// </summary>
public class Scene_Help : SingletonCustom<Scene_Help>
{
    /// <summary>
    /// 表示オブジェクト
    /// </summary>
    [SerializeField]
    private HelpManager mHelpObjJapanesePref;
    [SerializeField]
    private HelpManager mHelpObjEnglishPref;

    /// <summary>
    /// Created on demand and kept as children of this object, so each language prefab is
    /// instantiated at most once.
    /// </summary>
    private HelpManager mHelpObjJapanese;
    private HelpManager mHelpObjEnglish;

    private GameObject[] mHelpList;
    private GameObject[] mHelpListEnglish;

    /// <summary>
    /// 戻るボタン
    /// </summary>
    [SerializeField]
    private GameObject mReturnButton;

    /// <summary>
    /// 背景
    /// </summary>
    [SerializeField]
    public GameObject mBackGround;

    /// <summary>
    /// ヘルプの番号
    /// </summary>
    private int mHelpNo;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Scene_Help()
    {

    }
    
    /// <summary>
    /// ヘルプの表示
    /// </summary>
    public void ShowHelp()
    {
        //番号初期化
        mHelpNo = 0;

        //表示
        mReturnButton.SetActive(true);
        mBackGround.SetActive(true);

        // The language is checked again in each click handler, so those handlers use the array
        // filled here for the same language.
        if (Define.IsEnglishLanguage())
        {
            if (!mHelpObjEnglish)
            {
                // Instantiating the component returns the HelpManager on the new copy, and its
                // page list is then cached.
                mHelpObjEnglish = Instantiate(mHelpObjEnglishPref, transform.position, Quaternion.identity);
                mHelpObjEnglish.transform.parent = transform;
                mHelpListEnglish = mHelpObjEnglish.GetHelpList();
            }

            mHelpListEnglish[mHelpNo].SetActive(true);

        }
        else
        {
            if (!mHelpObjJapanese)
            {
                mHelpObjJapanese = Instantiate(mHelpObjJapanesePref, transform.position, Quaternion.identity);
                mHelpObjJapanese.transform.parent = transform;
                mHelpList = mHelpObjJapanese.GetHelpList();
            }

            mHelpList[mHelpNo].SetActive(true);


        }
    }

    /// <summary>
    /// ヘルプ終了クリック
    /// </summary>
    public void ClickCloseHelp()
    {
        if (Define.IsEnglishLanguage())
        {
            mHelpListEnglish[mHelpNo].SetActive(false);
        }
        else
        {
            mHelpList[mHelpNo].SetActive(false);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);

        mReturnButton.SetActive(false);
        mBackGround.SetActive(false);
    }
    
    /// <summary>
    /// ヘルプクリック
    /// </summary>
    public void ClickHelp()
    {
        if (Define.IsEnglishLanguage())
        {
            mHelpListEnglish[mHelpNo].SetActive(false);

            // 次へ
            mHelpNo++;
            // With three pages, clicks move 0→1→2; the third click makes mHelpNo 3, which exceeds
            // 2, so help closes instead of showing a page.
            if (mHelpNo <= mHelpListEnglish.Length - 1)
            {
                mHelpListEnglish[mHelpNo].SetActive(true);
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);
            }
            else
            {
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);
                // Closing here leaves every page hidden, since the last page was deactivated
                // above.
                mReturnButton.SetActive(false);
                mBackGround.SetActive(false);
            }
        }
        else
        {
            mHelpList[mHelpNo].SetActive(false);

            // 次へ
            mHelpNo++;
            if (mHelpNo <= mHelpList.Length - 1)
            {
                mHelpList[mHelpNo].SetActive(true);
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);
            }
            else
            {
                mReturnButton.SetActive(false);
                mBackGround.SetActive(false);
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0F, 1F, 1F);
            }
        }
    }

}
