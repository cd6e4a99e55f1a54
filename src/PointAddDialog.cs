/*
 * Writes an awarded point value into a text mesh, in English or Japanese depending on the language
 * setting; for example, 100 gives "You got 100P!!" in English.
 */
using UnityEngine;

public class PointAddDialog : MonoBehaviour
{
    [SerializeField]
    private TextMesh mText;

    public void SetPoint(int _value)
    {
        if (Define.IsEnglishLanguage())
        {
            mText.text = "You got " + _value + "P!!";
        }
        else
        {
            mText.text = _value + "Pゲット!!";
        }
    }
}
