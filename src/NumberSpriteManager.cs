using UnityEngine;

/// <summary>
/// A number drawn with one digit sprite per character ("number_" + font + "_" + digit), laid out
/// left to right around this object's centre.
/// </summary>
public class NumberSpriteManager : MonoBehaviour
{
	public enum FONT_TYPE
	{
		TYPE_BLUE,
		MAX,	// 今のフォントのまま
	}

	private static readonly string[] FONT_NAME = { "blue" };

	[SerializeField, Header("桁ごとの数字画像（左から、最大桁数ぶん）")]
	private tk2dSprite[] mNumberSprite;
	[SerializeField, Header("拡大率1での数字の間隔")]
	private float mSpace = 100f;
	[SerializeField]
	private FONT_TYPE mFont = FONT_TYPE.TYPE_BLUE;

	/// <summary>
	/// _number の各文字を数字画像で出す。使わない桁は隠す。_font が MAX なら今のフォント
	/// </summary>
	public void SetNumber(string _number, float _scale, FONT_TYPE _font = FONT_TYPE.MAX)
	{
		SetFont(_font);
		for(int i = 0; i < mNumberSprite.Length; i++)
		{
			if(i >= _number.Length)
			{
				mNumberSprite[i].gameObject.SetActive(false);
				continue;
			}
			mNumberSprite[i].gameObject.SetActive(true);
			mNumberSprite[i].SetSprite("number_" + FONT_NAME[(int)mFont] + "_" + _number[i]);
			mNumberSprite[i].scale = new Vector3(_scale, _scale, 1f);
			mNumberSprite[i].transform.localPosition = new Vector3((i - (_number.Length - 1) * 0.5f) * mSpace * _scale, 0f, 0f);
		}
	}

	/// <summary>
	/// 次の SetNumber から使うフォント（MAX は変えない）
	/// </summary>
	public void SetFont(FONT_TYPE _font)
	{
		if(_font != FONT_TYPE.MAX)
		{
			mFont = _font;
		}
	}

	public void SetAlpha(float _alpha)
	{
		for(int i = 0; i < mNumberSprite.Length; i++)
		{
			Color col = mNumberSprite[i].color;
			col.a = _alpha;
			mNumberSprite[i].color = col;
		}
	}
}
