/*
 * Shows one player's profile (title, name, gender, age, record, rating, streak) on a set of
 * TextMeshes. Each setter stores its value and redraws its own text at once, while Commit redraws
 * every text from the stored values 0.1 s later. Start clears only the displayed texts, not the
 * stored values. The private name field hides the inherited Object.name inside this class.
 */
using UnityEngine;

public class OnlineUser : MonoBehaviour
{
    [SerializeField, Header("称号")]
    private TextMesh    textAchieve;
    [SerializeField,  Header("名前")]
    private TextMesh    textName;
    [SerializeField,  Header("性別")]
    private TextMesh    textGender;
    [SerializeField,  Header("年齢")]
    private TextMesh    textAge;
    [SerializeField,  Header("戦績")]
    private TextMesh    textBattle;
    [SerializeField,  Header("レート")]
    private TextMesh    textRate;
    [SerializeField,  Header("連勝 or 連敗")]
    private TextMesh    textStreak;

    // 称号
    private string      achieve;
    // 名前
    private string      name;
    // 性別
    private int         gender;
    // 年齢
    private int         age;
    // 戦績
    private int         win;
    private int         lose;
    // レート
    private int         rate;
    // 連勝・連敗
    private int         streak;

    public GameObject frame;        // 名前のフレーム

    [SerializeField]
    private tk2dSlicedSprite nameFrame;
    private GameObject onlineRewardEffect;

    [SerializeField]
    private bool        myFlg = true;   // 自分の場合はtrue，相手（通信対戦）の場合はfalse


    void Start()
    {
        Init();
    }

    // 初期化
    private void Init()
    {
        textAchieve.text = string.Empty;
        textName.text = string.Empty;
        textGender.text = string.Empty;
        textAge.text = string.Empty;
        textBattle.text = string.Empty;
        textRate.text = string.Empty;
        textStreak.text = string.Empty;
    }

    public void Commit()
    {
        // The texts are written 0.1 s later, so values set after this call in the same frame are
        // still shown.
        Invoke("CommitInvoke", 0.1f);

    }

    private void CommitInvoke()
    {
        textAchieve.text = achieve;
        textName.text = name ;
        // Uses the stored gender, which SetGender has already reset to 0 if it was out of range.
        textGender.text = OnlineUserData.GenderList[gender];
        textAge.text = age.ToString() + "才";

        textBattle.text = win.ToString() + "勝" + lose.ToString() + "敗";
        textRate.text = rate.ToString();
        // A streak of 1 or -1 shows nothing, as in SetStreak and the battle result.
        if (streak < -1)
        {
            textStreak.color = Color.blue;
            textStreak.text = Mathf.Abs(streak).ToString() +"連敗中";
        }
        else if (streak > 1)
        {
            textStreak.color = Color.red;
            textStreak.text = Mathf.Abs(streak).ToString() + "連勝中";
        }
        else
        {
            textStreak.text = string.Empty;
        }
        
    }

    // 称号を設定
    public void SetAchieve(int _achieve1, int _achieve2, int _achieveLink)
    {
        // テーブル番号に不具合があったら全部に「無称号」をセットする
        if (OnlineUserData.AchiveList.GetLength(0) <= _achieve1 ||
            OnlineUserData.AchiveList.GetLength(0) <= _achieve2 ||
            OnlineUserData.AchiveLinkList.Length <= _achieveLink ||
            (_achieve1 == 0 && _achieve2 == 0)
            )
        {
            // Fallback: the first title comes from the stored win count, so it reflects the record
            // only if SetBattle ran earlier; the second title and the link reset to entry 0.
            _achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(win);
            _achieve2 = 0;
            _achieveLink = 0;
        }

        // The title is first title + link + second title, each taken from column 0 of its table;
        // e.g. arguments 3, 5, 1 join AchiveList[3,0], AchiveLinkList[1] and AchiveList[5,0].
        achieve = OnlineUserData.AchiveList[_achieve1, 0] +
                OnlineUserData.AchiveLinkList[_achieveLink] +
                OnlineUserData.AchiveList[_achieve2, 0];

        textAchieve.text = achieve;
    }

    // 名前を設定する
    public void SetName(string _name)
    {
        name = _name;

        textName.text = name;
    }

    // 性別を設定する
    public void SetGender(int _gender)
    {
        gender = _gender;

        // リストに登録されてる性別以外をゲットした場合の例外処理
        if (OnlineUserData.GenderList.Length <= gender)
        {
            // Any gender at or beyond the list length falls back to entry 0 and is stored that
            // way.
            gender = 0;
        }
        textGender.text = OnlineUserData.GenderList[gender];
    }

    // 年齢を設定
    public void SetAge(int _age)
    {
        age = _age;
        textAge.text = age.ToString() + "才";
    }

    // 戦績を設定
    public void SetBattle(int _win, int _lose)
    {
        win = _win;
        lose = _lose;
        textBattle.text = win.ToString() + "勝" + lose.ToString() + "敗";
    }

    // レート値を設定
    public void SetRate(int _rate)
    {
        rate = _rate;
        textRate.text = rate.ToString();
    }

    // 連勝・連敗数を設定
    public void SetStreak(int _streak)
    {
        streak = _streak;
        // Example: -3 shows 3 in blue with the losing-streak suffix, 4 shows 4 in red with the
        // winning-streak suffix, and -1, 0 or 1 clear the text.
        if (streak < -1)
        {
            textStreak.color = Color.blue;
            textStreak.text = Mathf.Abs(streak).ToString() + "連敗中";
        }
        else if (streak > 1)
        {
            textStreak.color = Color.red;
            textStreak.text = streak.ToString() + "連勝中";
        }
        else
        {
            textStreak.text = string.Empty;
        }
    }
}
