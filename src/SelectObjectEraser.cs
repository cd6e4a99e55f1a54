/*
 * Recolors an eraser's meshes and swaps its tk2d thumbnail, depending on whether the PlayerPrefs
 * key SINGLE_MODE_FLG is 0. ChangeColor gives every renderer in each of the three object arrays a
 * material from its matching material array. That material is indexed by mTurnPlayer when the flag
 * is 0 and by 0 otherwise. ChangeColorThumbnail picks one of two sprite collections by eraserNum
 * and then sets the sprite name listed in OnlineEraserSetting.EraserTable for that number.
 * SetEraserNo only replaces eraserNum, so it must run before ChangeColorThumbnail for the new
 * eraser to show.
 */
using UnityEngine;

/// <summary>
/// Each material array needs an entry at mTurnPlayer when the flag is 0, and at least one entry
/// otherwise; an empty object array just skips its loop.
/// </summary>
public class SelectObjectEraser : MonoBehaviour 
{
	// 消しゴムの番号
	[SerializeField]
	private int eraserNum;

	// 変更するマテリアルのオブジェクト
	public GameObject[] mChangeColorObject;
	// 変更するマテリアル
	public Material[] mChangeColorMaterial;

	// 変更するマテリアルのオブジェクト２
	public GameObject[] mChangeColorObject2;
	// 変更するマテリアル２
	public Material[] mChangeColorMaterial2;

	// 変更するマテリアルのオブジェクト３
	public GameObject[] mChangeColorObject3;
	// 変更するマテリアル３
	public Material[] mChangeColorMaterial3;


	// 消しゴムのサムネイル
	public Sprite[] mThumbnailSprite;

	// 色を変えた時のサムネイル画像
	public Sprite[] mDifferentColorThumbnail;

	// サムネイルの画像レンダラー
	private SpriteRenderer ThumbnailSpriteRenderer;

	/// <summary>
	/// Every thumbnail branch checks this for null first, so leaving it unset makes
	/// ChangeColorThumbnail change nothing.
	/// </summary>
	[SerializeField]
	public tk2dSprite thumbnailSprite;				// スプライト

	/// <summary>
	/// Chosen when eraserNum is 160 or less, so eraser 160 draws its thumbnail from here.
	/// </summary>
	[SerializeField]
	public tk2dSpriteCollectionData thumbnailSpriteCollection_0;	// スプライトコレクション

	/// <summary>
	/// Chosen when eraserNum is above 160, so eraser 161 uses this one; the collection is set
	/// before SetSprite so the name resolves in it.
	/// </summary>
	[SerializeField]
	public tk2dSpriteCollectionData thumbnailSpriteCollection_1;	// スプライトコレクション


	// 色を変えるプレイヤー
	private int mTurnPlayer;


	// Use this for initialization
	void Start () 
	{
	}


	/// <summary>
	/// マテリアルから色を変える
	/// </summary>
	public void ChangeColor()
	{
		// シングルモードフラグが0ならば
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
		{
			// 数分ループ
			for(int i = 0; i < mChangeColorObject.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject[i].GetComponent<Renderer>().material
					= mChangeColorMaterial[mTurnPlayer];
			}

			// 数分ループ
			for(int i = 0; i < mChangeColorObject2.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject2[i].GetComponent<Renderer>().material
					= mChangeColorMaterial2[mTurnPlayer];
			}

			// 数分ループ
			for(int i = 0; i < mChangeColorObject3.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject3[i].GetComponent<Renderer>().material
					= mChangeColorMaterial3[mTurnPlayer];
			}
		}
		// 0以外
		else
		{
			// 数分ループ
			for(int i = 0; i < mChangeColorObject.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject[i].GetComponent<Renderer>().material
					= mChangeColorMaterial[0];
			}

			// 数分ループ
			for(int i = 0; i < mChangeColorObject2.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject2[i].GetComponent<Renderer>().material
					= mChangeColorMaterial2[0];
			}

			// 数分ループ
			for(int i = 0; i < mChangeColorObject3.Length; i++)
			{
				// マテリアルを見る
				mChangeColorObject3[i].GetComponent<Renderer>().material
					= mChangeColorMaterial3[0];
			}
		}
	}


	/// <summary>
	/// サムネイル画像を変える
	/// </summary>
	public void ChangeColorThumbnail()
	{
		// シングルモードフラグ
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
		{
			// スプライトがNULLではないならば
			if(thumbnailSprite != null)
			{
				// 頭の数値が１６０以下ならば
				if(eraserNum <= 160)
				{
					// スプライトコレクションを変える
					thumbnailSprite.Collection = thumbnailSpriteCollection_0;
				}
				// 頭の数値が１６０より大きいならば
				else
				{
					// スプライトコレクションを変える
					thumbnailSprite.Collection = thumbnailSpriteCollection_1;
				}
				
				//　スプライト画像の変更
				thumbnailSprite.SetSprite(OnlineEraserSetting.EraserTable[eraserNum].image_name[mTurnPlayer
					>= OnlineEraserSetting.EraserTable[eraserNum].image_name.Length ? 0 : mTurnPlayer]);	
			}
		}
		else
		{
			// クラス内の変数の色を調べて０なら
			if(PuckStatusManager.GetUseEraserColor() == 0)
			{
				// スプライトがNULLではないならば
				if(thumbnailSprite != null)
				{
					// 頭の数値が１６０以下ならば
					if(eraserNum <= 160)
					{
						// スプライトコレクションを変える
						thumbnailSprite.Collection = thumbnailSpriteCollection_0;
					}
					// 頭の数値が１６０より大きいならば
					else
					{
						// スプライトコレクションを変える
						thumbnailSprite.Collection = thumbnailSpriteCollection_1;
					}
					
					//　スプライト画像の変更
					thumbnailSprite.SetSprite(OnlineEraserSetting.EraserTable[eraserNum].image_name[0]);	
				}
			}
			else
			{
				// スプライトがNULLではないならば
				if(thumbnailSprite != null)
				{
					// 頭の数値が１６０以下ならば
					if(eraserNum <= 160)
					{
						// スプライトコレクションを変える
						thumbnailSprite.Collection = thumbnailSpriteCollection_0;
					}
					// 頭の数値が１６０より大きいならば
					else
					{
						// スプライトコレクションを変える
						thumbnailSprite.Collection = thumbnailSpriteCollection_1;
					}
					
					//　スプライト画像の変更
					thumbnailSprite.SetSprite(OnlineEraserSetting.EraserTable[eraserNum].image_name[0]);	
				}
			}
		}
	}


	// 消しゴムの番号をSET
	public void SetEraserNo(int _eraserNo)
	{
		// When the flag is 0, an mTurnPlayer at or past the length of image_name falls back to
		// index 0; for example, 2 names and turn 2 give the first name.
		eraserNum = _eraserNo;
	}
}
