/*
 * Extends the sprite controller with read and write access to a sliced sprite's dimensions,
 * caching the tk2dSlicedSprite on first use.
 */
using UnityEngine;

public class tk2dSlicedController : tk2dSpriteController
{
	protected tk2dSlicedSprite mThisSliced = null;	// キャッシュ用変数

	public Vector2 Dimensions
	{
		get
		{
			return this.Sliced.dimensions;
		}
		set
		{
			CalcManager.mCalcVector2 = value;
			this.Sliced.dimensions = CalcManager.mCalcVector2;
		}
	}

	public float DimensionsX
	{
		get
		{
			return this.Sliced.dimensions.x;
		}
		set
		{
			// Writes go through the shared CalcManager.mCalcVector2 scratch vector; each axis
			// setter copies the other axis from the current dimensions, so only one axis changes.
			CalcManager.mCalcVector2.x = value;
			CalcManager.mCalcVector2.y = this.Sliced.dimensions.y;
			this.Sliced.dimensions = CalcManager.mCalcVector2;
		}
	}

	public float DimensionsY
	{
		get
		{
			return this.Sliced.dimensions.y;
		}
		set
		{
			CalcManager.mCalcVector2.x = this.Sliced.dimensions.x;
			CalcManager.mCalcVector2.y = value;
			this.Sliced.dimensions = CalcManager.mCalcVector2;
		}
	}

	//-----------------
	public tk2dSlicedSprite Sliced
	{
		get
		{
			if(null == mThisSliced)
			{
				mThisSliced = this.GetComponent<tk2dSlicedSprite>();
			}
			return mThisSliced;
		}
	}
}
