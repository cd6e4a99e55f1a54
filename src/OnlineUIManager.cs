/*
 * Drives the online battle's on-screen effects: the turn cut-in frame, the two player name plates,
 * the two speech bubbles and the round cut-in. Start looks up child objects by name, so the other
 * methods need it to have run first. Speech bubbles are timed in Update: ShowWord arms a bubble,
 * Update holds it for a second and then fades it out, and HideWord stops both at once.
 * ShowRoundCutIn advances a round counter and starts coroutines that scale the round frame in and
 * out. SetActivePlayerName reads stored names and slides each plate to an x derived from text
 * length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineUIManager : MonoBehaviour
{
    [SerializeField]
    private GameObject turnCutInObj;    // ターン演出のオブジェクト

    [SerializeField]
    private GameObject enemyNameObj;    // 名前表示オブジェクト：相手
    [SerializeField]
    private GameObject myNameObj;       // 名前表示オブジェクト：自身

    [SerializeField]
    private GameObject wordObj;         // セリフのオブジェクト
    private tk2dSpriteController        turnCutInSprite;
    private GameObject[]                wordSprite;
    /// <summary>
    /// Per-bubble state, indexed by player number 0 or 1: whether Update is still animating the
    /// bubble, the seconds left before fading starts, and its current alpha.
    /// </summary>
    private bool[]                      wordFlg;
    private float[]                     wordIntervalTime;
    private const float                 WORD_INTERVAL_TIME = 1f;
    private float[]                     wordAlpha;
    /// <summary>
    /// Alpha lost per second once fading starts, so a bubble goes from 1 to 0 in 0.2 s after its 1
    /// s hold.
    /// </summary>
    private const float                 WORD_ALPHA_SPEED = 5f;

    [SerializeField]
    private GameObject roundCutInObj;       // ラウンド演出のオブジェクト
    [SerializeField]
    private GameObject finalRoundObj;
    private tk2dSpriteController roundFrameSprite;
    private tk2dSpriteController roundValueSprite;
    private tk2dSpriteController roundTextSprite;
    private tk2dSpriteController roundFinalSprite;

    private TextMesh enemyNameText;
    private TextMesh enemyAchieveNameText;
    private TextMesh myNameText;
    private TextMesh myAchieveNameText;

    /// <summary>
    /// Starts at 1 and is raised by each ShowRoundCutIn call up to 3; it decides what the next
    /// cut-in shows.
    /// </summary>
    private int roundCount = 1;
    
    public struct WORD_DATA
    {
        public string word_jp;
        public string word_en;

        public WORD_DATA(string _wordJP, string _wordEN)
        {
            word_jp = _wordJP;
            word_en = _wordEN;
        }
    }
    /// <summary>
    /// Pool of greetings picked at random by ShowWord; the index also decides font size there, so
    /// reordering entries changes which ones are drawn larger.
    /// </summary>
    public static WORD_DATA[]
    WordData = new WORD_DATA[]
    {
        // 挨拶系
        new WORD_DATA("よろしく！","Hi")            // よろしく！
        , new WORD_DATA("勝負！","Hi")              // 勝負！
        , new WORD_DATA("ハロー！","Hi")            // ハロー！
        , new WORD_DATA("わくわく","Hi")            // わくわく
        , new WORD_DATA("おはよう！","Hi")          // おはよう！
        , new WORD_DATA("勝負だぁ！","Hi")          // 勝負だぁ！
        , new WORD_DATA("おはー！","Hi")            // おはー！
        , new WORD_DATA("(^v^)/","Hi")              // (^v^)／

        , new WORD_DATA("こんにちは！","Hello!")  // こんにちは！
        , new WORD_DATA("負けないぞ！","Hello!")  // 負けないぞ！
        , new WORD_DATA("お手柔らかに！","Hello!")  // お手柔らかに！
        , new WORD_DATA("勝てるかな？","Hello!")    // 勝てるかな？
        , new WORD_DATA("絶対勝つ！","Hello!")       // 絶対勝つ！
        , new WORD_DATA("連戦連勝中！","Hello!")    // 連戦連勝中
    };

	void Start ()
    {
        turnCutInSprite = turnCutInObj.transform.Find("CutIn").GetComponent<tk2dSpriteController>();

        // Exactly two bubbles, found as the children WordBubble_0 and WordBubble_1, so player
        // numbers passed to ShowWord must be 0 or 1.
        wordSprite = new GameObject[2];
        wordFlg = new bool[wordSprite.Length];
        wordIntervalTime = new float[wordSprite.Length];
        wordAlpha = new float[wordSprite.Length];
        for (int i = 0; i < 2; ++i)
        {
            wordSprite[i] = wordObj.transform.Find("WordBubble_" + i).gameObject;
        }

        roundFrameSprite = roundCutInObj.transform.Find("RoundFrame").GetComponent<tk2dSpriteController>();
        roundValueSprite = roundFrameSprite.transform.Find("RoundValue").GetComponent<tk2dSpriteController>();
        roundTextSprite = roundFrameSprite.transform.Find("RoundText").GetComponent<tk2dSpriteController>();
        roundFinalSprite = roundFrameSprite.transform.Find("RoundFinal").GetComponent<tk2dSpriteController>();
    }
	
	void Update ()
    {
	    for (int i = 0; i < wordSprite.Length; ++i)
        {
            // セリフ表示中になっている方のみ処理
            if (!wordFlg[i])continue;

            // セリフ処理
            wordIntervalTime[i] -= Time.deltaTime;
            // Example: after ShowWord the bubble stays fully opaque for 1 s; alpha then falls by 5
            // per second, so about 0.2 s later it drops below 0 and the bubble is turned off.
            if (wordIntervalTime[i] < 0)
            {
                // アルファ値を変更する
                wordAlpha[i] -= Time.deltaTime * WORD_ALPHA_SPEED;
                
                // 消し終わったら非表示にさせとく
                if (wordAlpha[i] < 0)
                {
                    wordFlg[i] = false;
                    wordSprite[i].SetActive(false);
                }
            }

            // 背景（本体）のスプライトは白、セリフはテキストメッシュで黒
            wordSprite[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, wordAlpha[i]);
            // Every child of a bubble is expected to carry a TextMesh; each child gets black text
            // at the bubble's alpha, while the bubble sprite itself stays white.
            foreach (Transform t in wordSprite[i].transform)
            {
                t.gameObject.GetComponent<TextMesh>().color = new Color(0, 0, 0, wordAlpha[i]);
            }
        }
	}

    // ターン演出フレームの表示状態をセットする
    public void SetActiveTurnCutIn(bool _value, int _playerNo = 0)
    {
        if (_value)
        {
            // The cut-in texture is chosen by player number; e.g. player 1 gives turn_cutin_1.
            turnCutInSprite.TextureName = "turn_cutin_" + _playerNo;
            turnCutInObj.SetActive(true);
        }
        else
        {
            turnCutInObj.SetActive(false);
        }
    }
    
    // ターン演出フレームのアルファ値を変更する
    public void SetTurnCutInAlpha(float _alpha)
    {
        turnCutInSprite.ColorA = _alpha;
    }

    // 名前の表示状態をセットする
    public void SetActivePlayerName(bool _value)
    {
        if (_value)
        {
            // The TextMesh references are looked up here each time the plates are shown, not in
            // Start.
            enemyNameText = enemyNameObj.transform.Find("RivalName").GetComponent<TextMesh>();
            enemyAchieveNameText = enemyNameObj.transform.Find("Achieve").GetComponent<TextMesh>();

            myNameText = myNameObj.transform.Find("MyName").GetComponent<TextMesh>();
            myAchieveNameText = myNameObj.transform.Find("Achieve").GetComponent<TextMesh>();

            // All four strings come from PlayerPrefs keys written elsewhere; a missing key yields
            // an empty string.
            string enemyStr = PlayerPrefs.GetString("PREF_RIVAL_NAME");

            string enemyAchieveStr = PlayerPrefs.GetString("PREF_RIVAL_ACHIEVE");

            string myStr = PlayerPrefs.GetString("PREF_MY_NAME");

            string myAchieveStr = PlayerPrefs.GetString("PREF_MY_ACHIEVE");

            enemyNameText.text = enemyStr;
            enemyAchieveNameText.text = enemyAchieveStr;
            enemyNameObj.SetActive(true);

            myNameText.text = myStr;
            myAchieveNameText.text = myAchieveStr;
            myNameObj.SetActive(true);

            //名前の最大文字数は7文字
            int maxWord = 7;
            // The rival plate's x is 260 minus one seventh of 260 per character of the name.
            // Example: a 4-letter name gives 260 - 4 × 37.14 ≈ 111.4, and names shorter than 2
            // characters leave it at 260.
            float mojidasainx = 260f / maxWord;

            if (enemyStr.Length >= 2)
            {
                mojidasainx = 260 - enemyStr.Length * mojidasainx;
            }
            else
            {
                mojidasainx = 260f;
            }

            // CalcManager.mCalcFloat holds the name-based x while mojidasainx is reused for the
            // title-based value, which subtracts twelfths of 260 per character.
            CalcManager.mCalcFloat = mojidasainx;


            maxWord = 12;
            mojidasainx = 260f / maxWord;

            if (enemyAchieveStr.Length >= 2)
            {
                mojidasainx = 260 - enemyAchieveStr.Length * mojidasainx;
            }
            else
            {
                mojidasainx = 260f;
            }

            //より長いテキストに合わせて移動
            if (GetTextMeshWidth(enemyNameText) > GetTextMeshWidth(enemyAchieveNameText))
            {
                mojidasainx = CalcManager.mCalcFloat;
                enemyAchieveNameText.anchor = TextAnchor.MiddleCenter;
                enemyAchieveNameText.transform.SetPositionX(enemyNameText.GetComponent<MeshRenderer>().bounds.center.x);
            }
            else
            {
                enemyNameText.anchor = TextAnchor.MiddleCenter;
                enemyNameText.transform.SetPositionX(enemyAchieveNameText.GetComponent<MeshRenderer>().bounds.center.x);
            }



            //名前の最大文字数は7文字
            maxWord = 7;
            // The own plate uses the mirrored formula on -250: a 4-letter name gives -250 + 4 ×
            // 35.71 ≈ -107.1, and a 7-letter name reaches 0, which the clamp below turns into -20.
            float mojidasainxy = -250f / maxWord;

            if (myStr.Length >= 2)
            {
                mojidasainxy = -250f - (myStr.Length * mojidasainxy);
            }
            else
            {
                mojidasainxy = -250f;
            }

            CalcManager.mCalcFloat = mojidasainxy;

            maxWord = 12;
            mojidasainxy = -250f / maxWord;

            if (myAchieveStr.Length >= 2)
            {
                mojidasainxy = -250f - (myAchieveStr.Length * mojidasainxy);
            }
            else
            {
                mojidasainxy = -250f;
            }
            
            //より長いテキストに合わせて移動
            if (GetTextMeshWidth(myNameText) > GetTextMeshWidth(myAchieveNameText))
            {
                mojidasainxy = CalcManager.mCalcFloat;
                myAchieveNameText.anchor = TextAnchor.MiddleCenter;
                myAchieveNameText.transform.SetPositionX(myNameText.GetComponent<MeshRenderer>().bounds.center.x);
            }
            else
            {
                myNameText.anchor = TextAnchor.MiddleCenter;
                myNameText.transform.SetPositionX(myAchieveNameText.GetComponent<MeshRenderer>().bounds.center.x);
            }



            // The rival plate is clamped to 0..260 and slides there over 1.5 s in local space.
            mojidasainx = mojidasainx > 260 ? 260 : mojidasainx;
            mojidasainx = mojidasainx < 0 ? 0 : mojidasainx;
            iTween.MoveTo(enemyNameObj, iTween.Hash(iTween.PARAM_LIST.X, mojidasainx,
                                                      iTween.PARAM_LIST.TIME, 1.5f,
                                                      iTween.PARAM_LIST.IS_LOCAL, true));

            // The own plate is clamped to -250..-20 before its 1.5 s slide.
            mojidasainxy = mojidasainxy < -250 ? -250 : mojidasainxy;
            mojidasainxy = mojidasainxy > -20 ? -20 : mojidasainxy;
            iTween.MoveTo(myNameObj, iTween.Hash(iTween.PARAM_LIST.X, mojidasainxy,
                                                      iTween.PARAM_LIST.TIME, 1.5f,
                                                      iTween.PARAM_LIST.IS_LOCAL, true));
        }
        else
        {
            enemyNameObj.SetActive(false);
            myNameObj.SetActive(false);
        }
    }

    //TextMesh.textの文字幅を求める
    public static float GetTextMeshWidth(TextMesh mesh)
    {
        // Adds the glyph width of each character the font knows (unknown characters add nothing),
        // then scales the sum by characterSize × 0.1 and the object's world x scale.
        // SetActivePlayerName uses it only to compare two texts.
        float width = 0.0f;
        char ch;
        for (int i = 0; i < mesh.text.Length; i++)
        {
            ch = mesh.text[i];

            CharacterInfo info;
            if (mesh.font.GetCharacterInfo(ch, out info))
            {
                width += info.width;
            }
        }

        return width * mesh.characterSize * 0.1f * mesh.transform.lossyScale.x;
    }

    // セリフの表示
    public void ShowWord(int _playerNo)
    {
        // 表示開始
        wordFlg[_playerNo] = true;
        // 消えるまでの時間設定
        wordIntervalTime[_playerNo] = WORD_INTERVAL_TIME;
        // 表示状態に
        wordSprite[_playerNo].SetActive(true);
        // 透明度をリセット
        wordAlpha[_playerNo] = 1;

        // 吹き出しの中のテキストを更新
        foreach (Transform t in wordSprite[_playerNo].transform)
        {
            // ランダムでセリフを取得する
            CalcManager.mCalcInt = Random.Range(0, WordData.Length);

            // Random.Range with ints excludes the upper bound, so each child gets an index from 0
            // to WordData.Length - 1, drawn separately for each child.
            if (!Define.IsEnglishLanguage())
            {
                t.GetComponent<TextMesh>().text = WordData[CalcManager.mCalcInt].word_jp;
            }
            else
            {
                t.GetComponent<TextMesh>().text = WordData[CalcManager.mCalcInt].word_en;
            }

            //テキストのサイズを変更
            int fontsize = 8;
            // Entries 0-7 and 12 get character size 10 and every other entry gets 8; e.g. index 9
            // is drawn at 8.
            switch (CalcManager.mCalcInt)
            {
                case (0):
                case (1):
                case (2):
                case (3):
                case (4):
                case (5):
                case (6):
                case (7):
                case (12):
                    fontsize = 10;
                    break;
                default:
                    fontsize = 8;
                    break;
            }
            t.GetComponent<TextMesh>().characterSize = fontsize;
        }
        // 吹き出しが出現する演出
        wordSprite[_playerNo].transform.localScale = new Vector3(1, 0, 1);
        // The bubble opens from zero height and overshoots back to full height over 0.5 s.
        iTween.ScaleTo(wordSprite[_playerNo], iTween.Hash("y", 1,
                                            "time", 0.5f,
                                            "easetype", iTween.EaseType.easeOutBack));
    }

    // セリフを消す
    public void HideWord()
    {
        // Stops both bubbles at once; Update skips them until ShowWord flags them again.
        for (int i = 0; i < wordSprite.Length; ++i)
        {
            wordFlg[i] = false;
            wordSprite[i].SetActive(false);
        }
    }

    public void ShowRoundCutIn(bool _startFlg)
    {
        // Example: the first call shows nothing and only moves the counter to 2, the second shows
        // the round-2 frame, and the third and every later call show the final-round frame because
        // the counter stops at 3.
        if (roundCount != 1)
        {
            if (roundCount == 2)
            {
                roundValueSprite.TextureName = "round_2";
                roundValueSprite.gameObject.SetActive(true);
                roundFinalSprite.gameObject.SetActive(false);

                roundTextSprite.gameObject.SetActive(true);
                finalRoundObj.SetActive(false);
            }
            else if (roundCount == 3)
            {
                roundValueSprite.gameObject.SetActive(false);
                roundFinalSprite.gameObject.SetActive(true);
                
                roundTextSprite.gameObject.SetActive(false);
                finalRoundObj.SetActive(true);
            }

            if (_startFlg)
            {
                // Both values of _startFlg place the frame at z -1 and run the same sequence: open
                // immediately, close 1 s later.
                roundFrameSprite.transform.localPosition = new Vector3(0, 0, -1);
                StartCoroutine(ShowStartCutIn(0));
                StartCoroutine(HideStartCutIn(1.0f));
            }
            else
            {
                roundFrameSprite.transform.localPosition = new Vector3(0, 0, -1);
                StartCoroutine(ShowStartCutIn(0));
                StartCoroutine(HideStartCutIn(1.0f));
            }
        }

        if (roundCount < 3)
        {
            ++roundCount;
        }
    }

    IEnumerator MoveRoundCutIn0(float _waitTime)
    {
       
        // After the wait, snaps the frame to full height and slides it to local x 1000 over 1.5 s
        // at constant speed.
        yield return new WaitForSeconds(_waitTime);
        iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 1f,
                                                 iTween.PARAM_LIST.TIME, 0f,
                                                 iTween.PARAM_LIST.IS_LOCAL, true));
        iTween.MoveTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1000f,
                                                       iTween.PARAM_LIST.TIME, 1.5f,
                                                       iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                                                       iTween.PARAM_LIST.IS_LOCAL, true));
    }

    // 開始時の演出
    IEnumerator ShowStartCutIn(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        // A zero-time scale first flattens the frame, so the following 0.3 s tween always grows
        // from zero height, with an overshoot.
        iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 0f,
                                                                iTween.PARAM_LIST.TIME, 0f,
                                                                iTween.PARAM_LIST.IS_LOCAL, true));
        iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 1f,
                                                                iTween.PARAM_LIST.TIME, 0.3f,
                                                                iTween.PARAM_LIST.IS_LOCAL, true,
                                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
    }

    // 終了時の演出
    IEnumerator HideStartCutIn(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        // Shrinks the frame to zero height over 0.3 s. This coroutine starts together with the
        // show coroutine, so its 1 s wait ends after the 0.3 s opening.
        iTween.ScaleTo(roundFrameSprite.gameObject, iTween.Hash(iTween.PARAM_LIST.Y, 0f,
                                                                iTween.PARAM_LIST.TIME, 0.3f,
                                                                iTween.PARAM_LIST.IS_LOCAL, true,
                                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
    }
}
