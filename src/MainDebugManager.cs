using UnityEngine;

public class MainDebugManager
{
    public static bool IS_DEBUG = true;

    /// <summary>
    /// デバッグするステージ番号
    /// </summary>
    public static int STAGE_NO;

    public static bool IS_STAGE_DEBUG;

    /// <summary>
    /// デバッグリセット
    /// </summary>
    public static void DebugReset()
    {
        IS_STAGE_DEBUG = false;
        STAGE_NO = 0;
    }

    /// <summary>
    /// ステージデータデバッグフラグを渡す
    /// </summary>
    /// <returns></returns>
    public static bool IsStageDebug()
    {
        // Stage debugging takes effect only while IS_DEBUG is also on; clearing IS_DEBUG turns it
        // off without touching IS_STAGE_DEBUG.
        return IS_STAGE_DEBUG && IS_DEBUG;
    }

    /// <summary>
    /// ステージ番号を渡す
    /// </summary>
    /// <returns></returns>
    public static int GetStageNo()
    {
        return STAGE_NO;
    }
};
