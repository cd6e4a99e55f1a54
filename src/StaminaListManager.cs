/*
 * Shows stamina as a row of heart sprites: white means full and half-transparent black means
 * empty. OnEnable redraws everything from the saved count through UpdateHeart. ReduceHeart and
 * AddHeart change the saved count and then recolor hearts, emptying from the end or filling from
 * the start.
 */
using UnityEngine;

public class StaminaListManager : MonoBehaviour
{
    [SerializeField, Header("スタミナ画像")]
    private tk2dSprite[] staminaSprite = default;
    private float UPDATE_INTERVAL = 1.0f;
    private float updateInterval = 0f;
    private bool init = false;

    private void OnEnable()
    {
        UpdateHeart();
    }

    private void Update()
    {
        if (init == false)
            return;
    }

    /// <summary>
    /// The saved count always changes by the full num, even when fewer hearts can change. Hearts
    /// empty from the last white one backward; with 3 of 5 full and num 1, index 2 is emptied.
    /// </summary>
    public void ReduceHeart(int num = 1, bool _production = true)
    {
        GameSaveData.SetStaminaNum(GameSaveData.GetStaminaNum() - num);

        for (int i = staminaSprite.Length - 1; i >= 0; i--)
        {
            if (staminaSprite[i].color == Color.white)
            {
                num--;
                staminaSprite[i].color = new Color(0, 0, 0, 0.5f);

                iTween.Stop(staminaSprite[i].gameObject);
                TransformExtension.SetLocalScale(staminaSprite[i].transform, 1f, 1f, 1f);
                if (num <= 0)
                {
                    return;
                }
            }
        }
    }

    public void AddHeart(int num = 1, bool _production = true)
    {
        GameSaveData.SetStaminaNum(GameSaveData.GetStaminaNum() + num);

        for (int i = 0; i < staminaSprite.Length; i++)
        {
            // Colors are compared exactly, and hearts fill from the first empty one forward.
            if (staminaSprite[i].color == new Color(0, 0, 0, 0.5f))
            {
                num--;
                staminaSprite[i].color = Color.white;
                TransformExtension.SetLocalScale(staminaSprite[i].transform, 1f, 1f, 1f);
                if (num <= 0)
                {
                    return;
                }
            }
        }
    }

    public void UpdateHeart()
    {
        for (int i = 0; i < staminaSprite.Length; i++)
        {
            staminaSprite[i].color = new Color(0, 0, 0, 0.5f);
            TransformExtension.SetLocalScale(staminaSprite[i].transform, 1f, 1f, 1f);
        }

        // The saved stamina must not exceed staminaSprite.Length; a count of 0 or less leaves
        // every heart empty.
        for (int i = 0; i < GameSaveData.GetStaminaNum(); i++)
        {
            staminaSprite[i].color = Color.white;
        }
        init = true;
    }

    /// <summary>
    /// easeOutBack curve with overshoot s, for value from 0 to 1. At value 0 it returns start, at 1
    /// it returns end, and it overshoots end in between.
    /// </summary>
    private float easeOutBackPowerfull(float start, float end, float value)
    {
        float s = 5.00158f;
        end -= start;
        value = (value / 1) - 1;
        return end * ((value) * value * ((s + 1) * value + s) + 1) + start;
    }

}
