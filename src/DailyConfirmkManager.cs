/*
 * Decides whether a once-a-day action may run again, using two values saved in PlayerPrefs: the
 * device uptime from the last time the day was marked, and a "standard" wall-clock time.
 * IsDayPasses loads both into fields and compares them with the current uptime. DataUpdate then
 * saves new values based on those same fields, so IsDayPasses must be called first. While uptime
 * keeps rising, the standard time is moved forward by the elapsed uptime, like a clock, and a day
 * passes when that clock crosses midnight. When uptime has gone backwards, the check falls back to
 * total uptime or the real clock.
 */
using UnityEngine;
using System;

/// <summary>
/// Reached through the SingletonCustom base. The result of IsDayPasses depends on the order of
/// calls described above.
/// </summary>
public class DailyConfirmkManager : SingletonCustom<DailyConfirmkManager>
{

    [SerializeField]
    private bool DEBUG;

    /// <summary>
    /// -1 turns the override off; any other value, while DEBUG is on, replaces the real uptime in
    /// both IsDayPasses and DataUpdate.
    /// </summary>
    [SerializeField]
    private int DEBUG_OPERATION_TIME = -1;

    //稼働時間
    private TimeSpan mOperationTime;
    //前回稼働時間
    private TimeSpan mOperationTimeOld;
    //チェック時間
    private DateTime mCheckTime;
    //チェック時間の差
    private TimeSpan mCheckTimeSpan;
    //変動時間
    private TimeSpan mChangeTime;
    //一日のミリ秒
    private int TIME_ON_THE_DAY = 86400000;
    //時間をミリ秒に変換
    private int HOUR_CONVERT_MILLISECONDS = 3600000;
    //基準時間保存用プリファレンスキー
    private string PREF_STANDARD_TIME = "PREF_STANDARD_TIME";
    //経過時間保存用プリファレンスキー
    private string PREF_OPERATION_TIME = "PREF_OPERATION_TIME";
    //基準時刻(前回引いた時刻)
    private DateTime mStandardTime = new DateTime();
    //初回起動用プリファレンスキー
    private string PREF_FIRST_START = "PREF_FIRST_START";
    //制限時刻
    private int RESTART_LIMIT = 300000;

    private void LoadStandardTime()
    {
        // With no saved key, the default is DateTime.Now, so the time counts as "now".
        // Convert.ToInt64 throws if the stored text is not an integer.
        mStandardTime = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(PREF_STANDARD_TIME, DateTime.Now.ToBinary().ToString())));
        if (DEBUG)
        {
            Debug.Log("保存された基準時間 = " + mStandardTime);
        }
    }

    public DateTime GetStandardTime()
    {
        // Same read as LoadStandardTime, but it only returns the value and leaves mStandardTime
        // unchanged.
        return DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(PREF_STANDARD_TIME, DateTime.Now.ToBinary().ToString())));
    }

    private void SaveStandardTime(DateTime _nowTime)
    {
        // PlayerPrefs has no 64-bit integer type, so the ToBinary value is stored as a decimal
        // string.
        PlayerPrefs.SetString(PREF_STANDARD_TIME, _nowTime.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    private void SaveOperationTime(int _nowOperationTime)
    {
        PlayerPrefs.SetString(PREF_OPERATION_TIME, _nowOperationTime.ToString());
        PlayerPrefs.Save();
    }

    private int GetOperationTime()
    {

        // TickCount is milliseconds since system start and turns negative after passing
        // Int32.MaxValue (about 24.9 days). Masking off the sign bit keeps the value non-negative,
        // so a wrap looks like a drop in uptime.
        return  Environment.TickCount & Int32.MaxValue;
    }

    public bool IsDayPasses() {
        //保存された稼働時間の取得
        mOperationTimeOld = new TimeSpan(0, 0, 0, 0, Int32.Parse(PlayerPrefs.GetString(PREF_OPERATION_TIME, "0")));
        if (DEBUG)
        {
            Debug.Log("保存された端末稼働時間 = " + mOperationTimeOld.Ticks / 10000);
        }

        //保存された基準時間
        LoadStandardTime();

        //初回起動判定
        if (PlayerPrefs.GetInt(PREF_FIRST_START, 0) == 0)
        {
            if (DEBUG)
            {
                Debug.Log("初回起動なので無条件で引ける");
            }
            // Returns before mOperationTime is set; DataUpdate's first-start branch does not read
            // it.
            return true;
        }

        if (DEBUG && DEBUG_OPERATION_TIME != -1)
        {
            mOperationTime = new TimeSpan(0, 0, 0, 0, DEBUG_OPERATION_TIME);
        }
        else
        {
            mOperationTime = new TimeSpan(0, 0, 0, 0, GetOperationTime());
        }

        //経過時間でどっちが時間が大きいかを見る
        if (mOperationTime.Ticks - mOperationTimeOld.Ticks < 0)
        {
            // A negative difference means the uptime counter restarted or wrapped. In that case
            // the day counts as passed if current uptime alone is at least 86,400,000 ms.
            if (mOperationTime.Days >= 1)
            {
                if (DEBUG)
                {
                    Debug.Log("端末がリセットされてから２４時間が経過した");
                }
                return true;
            }
            else
            {
                // Otherwise the real clock decides. For example, a standard time of 10:00
                // yesterday and now 09:59 gives 23h59m, so Days is 0 and the result is false.
                if ((DateTime.Now - mStandardTime).Days >= 1)
                {
                    if (DEBUG)
                    {
                        Debug.Log("前回引いた日から１日が経過した");
                    }
                    return true;
                }
            }

            return false;
        }

        //ここまできたら経過時間は正常に動いてるので、経過時間を使って時計のように時間を計る
        mCheckTimeSpan = mOperationTime - mOperationTimeOld;
        if (DEBUG)
        {
            //経過時間をタイムに変換すると [00秒.00]なので複雑な計算をするのはやめる
            Debug.Log("前回引いた時刻 = " + mStandardTime.Hour);
            Debug.Log("経過時間 = " + mCheckTimeSpan.Ticks / 10000 / 1000f / 60 / 60);
            Debug.Log("今回引いた時刻 = " + (float)(mStandardTime.Hour * HOUR_CONVERT_MILLISECONDS + mCheckTimeSpan.Ticks / 10000) / 1000 / 60 / 60);
        }

        // Counts from the saved time of day. Example: 22:00 and 5,400,000 ms elapsed give
        // 79,200,000 + 5,400,000 = 84,600,000 < 86,400,000 (23:30), so it returns false; 7,200,000
        // ms elapsed reach midnight and return true.
        if (mStandardTime.TimeOfDay.Ticks / 10000 + mCheckTimeSpan.Ticks / 10000 >= TIME_ON_THE_DAY)
        {
            if (DEBUG)
            {
                Debug.Log("日付が変わったので引く");
            }
            return true;
        }

        return false;

    }

    /// <summary>
    /// Uses the mOperationTime, mOperationTimeOld and mStandardTime values left by the latest
    /// IsDayPasses call, but saves a freshly read uptime.
    /// </summary>
    public void DataUpdate()
    {

        // The uptime is saved first in every branch, so the next IsDayPasses measures from this
        // call.
        if(DEBUG && DEBUG_OPERATION_TIME != -1)
        {
            SaveOperationTime(DEBUG_OPERATION_TIME);
            Debug.Log("経過時間保存 : " + DEBUG_OPERATION_TIME);
        }else{
            SaveOperationTime(GetOperationTime());
            if (DEBUG)
            {
                Debug.Log("経過時間保存 : " + GetOperationTime());
            }
        }

        //初回起動判定
        if (PlayerPrefs.GetInt(PREF_FIRST_START, 0) == 0)
        {
            // Once the flag is set, IsDayPasses stops returning true unconditionally and uses the
            // elapsed-time checks.
            PlayerPrefs.SetInt(PREF_FIRST_START, 1);
            PlayerPrefs.Save();

            //初回の基準時間
            SaveStandardTime(DateTime.Now);

        }
        else//初回起動ではなかったら前回引いた時刻と基準時刻を更新する
        {

            //今回引いた時刻の計算
            mCheckTime = mStandardTime;

            //経過時間チェック
            if (mOperationTime.Ticks - mOperationTimeOld.Ticks < 0)
            {
                //基準時刻の更新(現在時刻)
                SaveStandardTime(DateTime.Now);
            }
            else
            {
                //基準時刻から経過時間をもとに今回引いた時刻を計算
                mCheckTime = mStandardTime;
                // The standard time is moved forward by elapsed uptime rather than set to
                // DateTime.Now, so changes to the device clock do not move it. For example, a
                // standard time of 22:00 plus 7,200,000 ms gives midnight of the next day.
                mCheckTime += mOperationTime - mOperationTimeOld;
                if (DEBUG)
                {
                    Debug.Log("引いた時刻 = " + mCheckTime);
                }

                //今回引いた時刻を保存
                SaveStandardTime(mCheckTime);
            }
            

        }

    }

}
