using UnityEngine;

/// <summary>
/// ゲーム内の色
/// </summary>
public class ColorPalet {

    // 紫 0.7f, 0.0f, 1.0f, 1.0f
    public static Color purple = new Color( 0.7f, 0, 1, 1.0f );

    // 赤
    public static Color red    = Color.red;
    
    // 青
    public static Color blue   = Color.blue;

    // 白
    public static Color white  = Color.white;

    // 緑
    public static Color green  = Color.green;

    // 黄緑 0.6f, 1.0f, 0.0f
    public static Color lightgreen = new Color( 0.6f, 1.0f, 0.0f, 1.0f);

    // 黄色
    public static Color yellow = Color.yellow;

    // 灰色
    public static Color gray = Color.gray;

    // シアン
    public static Color cyan = Color.cyan;

    // マゼンタ
    public static Color magenta = Color.magenta;

    // オレンジ
    public static Color orange = new Color( 1, 0.6f, 0.35f, 1);

    // ライトブルー 0.3f, 0.9f, 1.0f, 1.0f
    public static Color lightblue = new Color( 0.3f, 0.9f, 1.0f, 1.0f);

    // 黒
    public static Color black = Color.black;

    // テキストの色を変更する
    public static string ConvertColor( string _text, string _color )
    {
        //<color=#ff0000>赤</color>
        return "<color=#" + _color + ">"+ _text + "</color>";
    }
}
