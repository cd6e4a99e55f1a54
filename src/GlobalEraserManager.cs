/*
 * Resolves an eraser number to a prefab loaded from Resources, as either its MainObjectEraser or
 * its MiniGameObjectEraser component. Numbers listed in differentColorEraserNo also have an
 * alternate-colour prefab. OnEnable sizes four cache arrays from the serialized name arrays, and
 * GetEraser and GetMiniGameEraser then fill those caches lazily through the private loaders. The
 * loaders pick a Resources subfolder from a word in the prefab name. The remaining methods count
 * unlocked erasers per category, check whether a month's four erasers are all unlocked, and clear
 * custom eraser children.
 */
using UnityEngine;

public class GlobalEraserManager : SingletonCustom<GlobalEraserManager>
{
    public bool DebugEraserFlg;
    public int DebugEraserNo;

    /// <summary>
    /// This cache runs parallel to eraserPrefabName, and a null slot means not loaded yet. Its
    /// length is also the eraser count that GetEraserMaxNum returns.
    /// </summary>
    private MainObjectEraser[] eraserPrefab;
	/// <summary>
	/// This cache runs parallel to differentColorEraserPrefabName. It is indexed by position in
	/// differentColorEraserNo, not by eraser number.
	/// </summary>
	private MainObjectEraser[] differentColorEraserPrefab;
    /// <summary>
    /// The mini-game caches mirror the two above but hold the MiniGameObjectEraser component of the
    /// same prefabs.
    /// </summary>
    private MiniGameObjectEraser[] miniGameEraserPrefab;
    private MiniGameObjectEraser[] miniGameDifferentColorEraserPrefab;
    private MainObjectEraser baseCustomEraserPrefab;
    public const int CUSTOM_ERASER_OBJ_NUM=8;

    [SerializeField]
    private string[] eraserPrefabName;

	[SerializeField]
	private string[] differentColorEraserPrefabName;
	/// <summary>
	/// Lists the eraser numbers that have an alternate-colour prefab. Entry i pairs with
	/// differentColorEraserPrefabName[i], so the two arrays must stay in the same order, and the
	/// name array needs at least as many entries.
	/// </summary>
	private int[] differentColorEraserNo = {
        6, 7, 26, 33, 53, 77, 80, 109, 110,117, 139
    };

	/// <summary>
	/// GetOpenEraserCount uses these category lists. ALL adds up all three lists, so a number
	/// placed in two of them would be counted twice; keep the lists disjoint.
	/// </summary>
	private int[] NORMAL_ERASER_NO = {
        0, 1, 2, 3, 4, 5, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17,
        20, 25, 26, 27, 28, 29, 30, 31, 32, 33,
        128, 129, 130
    };

    private int[] SPECIAL_ERASER_NO =
    {
        6, 7,
        18, 19, 
        21,  22,  23,  24,
        34, 35, 36, 37, 38, 39, 40, 41,
        58, 59, 60, 61, 62, 63, 64, 65, 
        74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85,
        86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105,106,
        117, 118,119,120,
        123,124,125,126,
        127,
        131,132,133,134,
        137,
        138,
        142,143,144,145,146,147,148,149,150,151,
        155,156,
        160,161,
        166,
        170,171,172,173,174
    };

    private int[] DELUXE_ERASER_NO =
    {
        48,  49,  50,  51,  52,  53,  54, 55,  56,  57, 
        66,  67,  68,  69,  70,  71,  72,  73,
        107, 108, 109, 110, 111, 112, 113, 114, 115, 116,
        121, 122,
        135,
        136,
        139,140,141,
        152,153,154,
        157,158,159,
        162,163,164,
        165,
        167,168,169
    };

    /// <summary>
    /// Display names are indexed by eraser number, and lookups past the end fall back to entry 0.
    /// </summary>
    public string[] eraserName;
    public string[] eraserNameColor;

    public enum EraserType
    {
        ALL,
        NORMAL,
        SPECIAL,
        DELUXE
    }

    private void OnEnable()
    {
        // OnEnable runs on every enable, so re-enabling drops all cached references and they
        // reload on demand. The main and mini-game caches both take the name array's length.
        eraserPrefab = new MainObjectEraser[eraserPrefabName.Length];
        miniGameEraserPrefab = new MiniGameObjectEraser[eraserPrefabName.Length];
        differentColorEraserPrefab = new MainObjectEraser[differentColorEraserPrefabName.Length];
        miniGameDifferentColorEraserPrefab = new MiniGameObjectEraser[differentColorEraserPrefabName.Length];
    }

    public string GetEraserName(int _no)
    {
        // Only the upper bound is checked. For example, with 175 names a request for 200 returns
        // name 0, while a negative number throws.
        if (_no > eraserName.Length - 1)
        {
            _no = 0;
        }
        return eraserName[_no];
    }

    public string GetEraserNameColor(int _no)
    {
        // Uses the same fallback to entry 0 as GetEraserName, applied to the colour name table.
        if (_no > eraserNameColor.Length - 1)
        {
            _no = 0;
        }
        return eraserNameColor[_no];
    }

    public MainObjectEraser GetEraser(int _no, bool _differentColor = false)
    {
        // Out-of-range numbers return eraser 0 in its normal colour, even when an alternate colour
        // is requested.
        if (_no > GetEraserMaxNum() - 1)
        {
            if(eraserPrefab[0]==null)
            {
                // Slot 0 is loaded on demand here as well, since nothing fills it in advance.
                eraserPrefab[0] = GetEraserPrefab(0);
            }
            return eraserPrefab[0];
        }

        if (!_differentColor)
        {
            if (eraserPrefab[_no] == null)
            {
                eraserPrefab[_no] = GetEraserPrefab(_no);
            }
            return eraserPrefab[_no];
        }
        else
        {
            // A linear search finds the number's position. For example, 53 sits at position 4, so
            // differentColorEraserPrefabName[4] is loaded and cached in slot 4.
            for (int i = 0; i < differentColorEraserNo.Length; ++i)
            {
                if (differentColorEraserNo[i] == _no)
                {
                    if (differentColorEraserPrefab[i] == null)
                    {
                        differentColorEraserPrefab[i] = GetDifferentColorEraserPrefab(i);
                    }
                    return differentColorEraserPrefab[i];
                }
            }

            // Numbers without an alternate colour fall back to the normal prefab.
            if (eraserPrefab[_no] == null)
            {
                eraserPrefab[_no] = GetEraserPrefab(_no);
            }
            return eraserPrefab[_no];
        }
    }

    /// <summary>
    /// Applies the same selection rules as GetEraser, using the separate mini-game caches and
    /// component.
    /// </summary>
    public MiniGameObjectEraser GetMiniGameEraser(int _no, bool _differentColor = false)
    {
        if (_no > GetEraserMaxNum() - 1)
        {
            if (miniGameEraserPrefab[0] == null)
            {
                miniGameEraserPrefab[0] = GetMiniGameEraserPrefab(0);
            }
            return miniGameEraserPrefab[0];
        }

        if (!_differentColor)
        {
            if (miniGameEraserPrefab[_no] == null)
            {
                miniGameEraserPrefab[_no] = GetMiniGameEraserPrefab(_no);
            }
            return miniGameEraserPrefab[_no];
        }
        else
        {
            for (int i = 0; i < differentColorEraserNo.Length; ++i)
            {
                if (differentColorEraserNo[i] == _no)
                {
                    if (miniGameDifferentColorEraserPrefab[i] == null)
                    {
                        miniGameDifferentColorEraserPrefab[i] = GetMiniGameDifferentColorEraserPrefab(i);
                    }
                    return miniGameDifferentColorEraserPrefab[i];
                }
            }

            if (miniGameEraserPrefab[_no] == null)
            {
                miniGameEraserPrefab[_no] = GetMiniGameEraserPrefab(_no);
            }
            return miniGameEraserPrefab[_no];
        }
    }

    /// <summary>
    /// This depends on OnEnable having allocated eraserPrefab; before that the field is null.
    /// </summary>
    public int GetEraserMaxNum()
    {
        return eraserPrefab.Length;
    }

    private MainObjectEraser GetEraserPrefab(int _no)
    {
        // The folder is chosen by the first word found, checked in the order Normal, Special,
        // Deluxe. A name containing none of them logs an error and returns null, which leaves the
        // cache slot null so the load is retried on the next request. If no asset exists at the
        // path, Resources.Load returns null and the GetComponent call throws.
        if (eraserPrefabName[_no].IndexOf("Normal") >= 0)
        {
            return (Resources.Load("Eraser/Normal/" + eraserPrefabName[_no]) as GameObject).GetComponent<MainObjectEraser>();
        }
        else if (eraserPrefabName[_no].IndexOf("Special") >= 0)
        {
            return (Resources.Load("Eraser/Special/" + eraserPrefabName[_no]) as GameObject).GetComponent<MainObjectEraser>();
        }
        else if (eraserPrefabName[_no].IndexOf("Deluxe") >= 0)
        {
            return (Resources.Load("Eraser/Deluxe/" + eraserPrefabName[_no]) as GameObject).GetComponent<MainObjectEraser>();
        }
        Debug.LogError("No eraser prefab");
        return null;
    }

    /// <summary>
    /// Loads the same assets as GetEraserPrefab but returns the mini-game component.
    /// </summary>
    private MiniGameObjectEraser GetMiniGameEraserPrefab(int _no)
    {
        if (eraserPrefabName[_no].IndexOf("Normal") >= 0)
        {
            return (Resources.Load("Eraser/Normal/" + eraserPrefabName[_no]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        else if (eraserPrefabName[_no].IndexOf("Special") >= 0)
        {
            return (Resources.Load("Eraser/Special/" + eraserPrefabName[_no]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        else if (eraserPrefabName[_no].IndexOf("Deluxe") >= 0)
        {  
            return (Resources.Load("Eraser/Deluxe/" + eraserPrefabName[_no]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        Debug.LogError("No eraser prefab");
        return null;
    }

    /// <summary>
    /// _index is a position in differentColorEraserNo, not an eraser number.
    /// </summary>
    private MainObjectEraser GetDifferentColorEraserPrefab(int _index)
	{
        if (differentColorEraserPrefabName[_index].IndexOf("Normal") >= 0)
        {
            return (Resources.Load("Eraser/Normal/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MainObjectEraser>();
        }
        else if (differentColorEraserPrefabName[_index].IndexOf("Special") >= 0)
        {
            return (Resources.Load("Eraser/Special/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MainObjectEraser>();
        }
        else if (differentColorEraserPrefabName[_index].IndexOf("Deluxe") >= 0)
        {
            return (Resources.Load("Eraser/Deluxe/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MainObjectEraser>();
        }
        Debug.LogError("No eraser prefab");
        return null;
    }

    private MiniGameObjectEraser GetMiniGameDifferentColorEraserPrefab(int _index)
    {
        if (differentColorEraserPrefabName[_index].IndexOf("Normal") >= 0)
        {
            return (Resources.Load("Eraser/Normal/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        else if (differentColorEraserPrefabName[_index].IndexOf("Special") >= 0)
        {
            return (Resources.Load("Eraser/Special/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        else if (differentColorEraserPrefabName[_index].IndexOf("Deluxe") >= 0)
        {
            return (Resources.Load("Eraser/Deluxe/" + differentColorEraserPrefabName[_index]) as GameObject).GetComponent<MiniGameObjectEraser>();
        }
        Debug.LogError("No eraser prefab");
        return null;
    }

    /// <summary>
    /// Counts only the normal-colour unlock state of each listed number. Numbers that appear on no
    /// list are never counted.
    /// </summary>
    public int GetOpenEraserCount(EraserType _type)
    {
        int count = 0;
        switch (_type)
        {
            // ALL repeats the three category loops, so its result equals the NORMAL, SPECIAL and
            // DELUXE counts added together.
            case EraserType.ALL:
                {
                    for(int i=0;i<NORMAL_ERASER_NO.Length;++i)
                    {
                        if(GameSaveData.IsEraserUnlock(NORMAL_ERASER_NO[i],GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    for (int i = 0; i < SPECIAL_ERASER_NO.Length; ++i)
                    {
                        if (GameSaveData.IsEraserUnlock(SPECIAL_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    for (int i = 0; i < DELUXE_ERASER_NO.Length; ++i)
                    {
                        if (GameSaveData.IsEraserUnlock(DELUXE_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    break;
                }
            case EraserType.NORMAL:
                {
                    for (int i = 0; i < NORMAL_ERASER_NO.Length; ++i)
                    {
                        if (GameSaveData.IsEraserUnlock(NORMAL_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    break;
                }
            case EraserType.SPECIAL:
                {
                    for (int i = 0; i < SPECIAL_ERASER_NO.Length; ++i)
                    {
                        if (GameSaveData.IsEraserUnlock(SPECIAL_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    break;
                }
            case EraserType.DELUXE:
                {
                    for (int i = 0; i < DELUXE_ERASER_NO.Length; ++i)
                    {
                        if (GameSaveData.IsEraserUnlock(DELUXE_ERASER_NO[i], GameSaveData.ERASER_COLOR_TYPE.NORMAL))
                        {
                            count++;
                        }
                    }
                    break;
                }
        }

        return count;
    }

    /// <summary>
    /// Months 1–12 each map to four eraser numbers that must all be unlocked; for example, month 4
    /// checks 60–63. Any other value logs an error and returns false.
    /// </summary>
    public bool IsOpenAllSeasonEraser(int _monthNo)
    {
        bool ret = false;
        switch(_monthNo)
        {
            case 1:
                {
                    ret = IsOpen(131, 132, 133, 134);
                    break;
                }

            case 2:
                {
                    ret = IsOpen(21, 22, 23, 24);
                    break;
                }

            case 3:
                {
                    ret = IsOpen(34, 35, 36, 37);
                    break;
                }

            case 4:
                {
                    ret = IsOpen(60, 61, 62, 63);
                    break;
                }

            case 5:
                {
                    ret = IsOpen(76, 77, 78, 79);
                    break;
                }

            case 6:
                {
                    ret = IsOpen(80, 81, 82, 83);
                    break;
                }

            case 7:
                {
                    ret = IsOpen(86, 87, 88, 89);
                    break;
                }

            case 8:
                {
                    ret = IsOpen(90, 91, 92, 93);
                    break;
                }

            case 9:
                {
                    ret = IsOpen(96, 97, 98, 99);
                    break;
                }

            case 10:
                {
                    ret = IsOpen(102, 103, 104, 105);
                    break;
                }

            case 11:
                {
                    ret = IsOpen(117, 118, 119, 120);
                    break;
                }

            case 12:
                {
                    ret = IsOpen(123, 124, 125, 126);
                    break;
                }

            default:
                Debug.LogError("そんな月ないよ！！");
                break;
        }

        return ret;
    }

    /// <summary>
    /// Returns true only when every given number is unlocked in normal colour, stopping at the
    /// first locked one. With no arguments it returns true.
    /// </summary>
    private bool IsOpen(params int[] _eraserNo)
    {
        bool ret = true;
        for(int i=0;i< _eraserNo.Length;++i)
        {
            if(!GameSaveData.IsEraserUnlock(_eraserNo[i],GameSaveData.ERASER_COLOR_TYPE.NORMAL))
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    public void DestroyCustomEraser(GameObject _parentObj)
    {
        // Destroy is deferred to the end of the frame, so the children stay in place while the
        // loop iterates. The parent itself is kept.
        foreach (Transform child in _parentObj.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    public int GetCustomObjectNum()
    {
        return CUSTOM_ERASER_OBJ_NUM;
    }
}
