/*
 * Gives typed access to a tk2dSprite on the same object, looked up once and cached. Position,
 * scale and colour setters copy the value, change one part and write it back. On Start, when
 * English is active and the flag is set, Define.TEXTURE_ENGLISH_NAME is appended to the current
 * texture name and the sprite switches to that name.
 */
using System;
using UnityEngine;

public class tk2dSpriteController : MonoBehaviour
{
    public bool ENGLISH_CHANGE_FLG = false;

    protected tk2dSprite mThisSprite = null;	// キャッシュ用変数
	/// <summary>
	/// Null means not yet read; the TextureName getter fills it from the sprite once and the setter
	/// overwrites it, so a sprite id changed by other code is not reflected here.
	/// </summary>
	protected string mTextureName = null;	// キャッシュ用変数

    public void Start()
    {
        if (Define.IsEnglishLanguage() && ENGLISH_CHANGE_FLG == true)
        {
            this.TextureName = this.TextureName + Define.TEXTURE_ENGLISH_NAME;
            Debug.Log("TextureName = "+TextureName);
        }
    }
	
	public Vector3 GetSize()
	{
		return Sprite.GetBounds().size;
	}
	
	public void SetPositionX(float x)
	{
		Vector3 pos = Sprite.transform.position;
        pos.x = x;
        Sprite.transform.position = pos;
	}
	
	public void SetPositionY(float y)
	{
		Vector3 pos = Sprite.transform.position;
        pos.y = y;
        Sprite.transform.position = pos;
	}
	
	public void SetPositionZ(float z)
	{
		Vector3 pos = Sprite.transform.position;
        pos.z = z;
        Sprite.transform.position = pos;
	}

    public void SetScale(float scale)
    {
		Vector3 scl = Sprite.scale;
		// Sets x and y to the same value and keeps z.
		scl.x = scl.y = scale;
		Sprite.scale = scl;
    }
	
	public void SetScale(float width, float height)
	{
		Vector3 scl = Sprite.scale;
		scl.x = width;
		scl.y = height;
		Sprite.scale = scl;
	}
    
    public void SetScale(Vector2 scale)
    {
        // The Vector2 converts to a Vector3 with z set to 0.
        Sprite.scale = scale;
    }

    public void SetCollectionData(tk2dSpriteCollectionData newCollection)
    {
        // Switches to sprite index 0 of the new collection.
        Sprite.SetSprite(newCollection, 0);
    }

	//----------
	public tk2dSprite Sprite
	{
		get
		{
			if(null == mThisSprite)
			{
				mThisSprite = this.GetComponent<tk2dSprite>();
			}
			return mThisSprite;
		}
	}
	
	public float ColorR
	{
		get
		{
			return this.Sprite.color.r;
		}
		set
		{
			Color col = Sprite.color;
			col.r = value;
			Sprite.color = col;
		}
	}
	
	public float ColorG
	{
		get
		{
			return this.Sprite.color.g;
		}
		set
		{
			Color col = Sprite.color;
			col.g = value;
			Sprite.color = col;
		}
	}
	
	public float ColorB
	{
		get
		{
			return this.Sprite.color.b;
		}
		set
		{
			Color col = Sprite.color;
			col.b = value;
			Sprite.color = col;
		}
	}
	
	public float ColorA
	{
		get
		{
			return this.Sprite.color.a;
		}
		set
		{
			Color col = Sprite.color;
			col.a = value;
			Sprite.color = col;
		}
	}
	
	public Color Color
	{
		get
		{
			return this.Sprite.color;
		}
		set
		{
			this.Sprite.color = value;
		}
	}
	
	public Color SpriteColor
	{
		get
		{
			return this.Sprite.color;
		}
		set
		{
			this.Sprite.color = value;
		}
	}
	
	public String TextureName
	{
		get
		{
			if(mTextureName == null)
			{
				mTextureName = Sprite.GetTextureName();
			}
			return mTextureName;
		}
		set
		{
			mTextureName = value;
			// The cache is updated before the lookup, so the getter returns the requested name
			// whatever GetSpriteIdByName yields.
			Sprite.spriteId = this.Sprite.GetSpriteIdByName(value);
		}
	}
	
	public Vector2 Scale
	{
		get
		{
			return this.Sprite.scale;
		}
		set
		{
			this.SetScale(value);
		}
	}
	
	public float ScaleX
	{
		get
		{
			return this.Sprite.scale.x;
		}
		set
		{
			Vector3 scl = Sprite.scale;
			scl.x = value;
			Sprite.scale = scl;
		}
	}
	
	public float ScaleY
	{
		get
		{
			return this.Sprite.scale.y;
		}
		set
		{
			Vector3 scl = Sprite.scale;
			scl.y = value;
			Sprite.scale = scl;
		}
	}
	
	public Vector3 Size
	{
		get
		{
			return Sprite.GetBounds().size;
		}
	}
}
