/*
 * Animates a waiting indicator. Once a second it appends a dot to the text mesh, and after three
 * dots it empties the text and starts again.
 */
using UnityEngine;

public class MiniGameConnectText : MonoBehaviour
{
    [SerializeField][Header("ドット")]  private TextMesh m_Dot;

    private float countTime;        // 経過時間
    private const float WAIT_TIME = 1f; // ドットの間隔

    /// <summary>
    /// スクリプト有効時
    /// </summary>
    void OnEnable()
    {
        // 初期化
        countTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        countTime += Time.deltaTime;

        // 経過時間がドットの間隔を超えた時にドット数を変えて経過時間をリセット
        if (countTime > WAIT_TIME)
        {
            // Starting from empty text, the display cycles through "", ".", "..", "..." with one
            // step per second.
            if( m_Dot.text.Length == 3 )
            {
                m_Dot.text = string.Empty;
                countTime = 0f;
            }
            else
            {
                m_Dot.text += ".";
                countTime = 0f;
            }
        }
    }
}
