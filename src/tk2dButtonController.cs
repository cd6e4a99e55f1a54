/*
 * Wraps a tk2dButton on the same object so that its clicks reach a UnityEvent. ButtonInit fetches
 * or adds the button, copies the inspector's scale, timing and wait settings onto it, and routes
 * its message to ButtonClick, which invokes clickEvent. Colour and texture access is forwarded to
 * a sprite or sliced controller that SpriteInit adds on first use, depending on which tk2d sprite
 * component exists. With neither present, the getters return 0, white or an empty string. The
 * Button property re-runs ButtonInit, so it works even before Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class tk2dButtonController : MonoBehaviour
{
	private tk2dButton button = null;

	private tk2dSpriteController sprite = null;
	private tk2dSlicedController slicedSprite = null;

	private enum SPRITE_TYPE
	{
		NONE	= 0,
		SPRITE,
		SLICED
	};

    [Header("拡大率")]
    public float targetScale = 1.1f;
    [Header("拡大時間")]
    public float scaleTime = 0.05f;
    [Header("クリックインターバル")]
    public float pressedWaitTime = 0.3f;
	
	[Header("ボタンテキスト")]
	public TextMesh text;
	
	[Header("ボタンテキスト")]
	public tk2dSprite textSprite;
	
	private SPRITE_TYPE spriteType = SPRITE_TYPE.NONE;
	
	private Color colorTemp;
	
	[Header("クリックイベント")]
	public Button.ButtonClickedEvent clickEvent;
	
	// Use this for initialization
	void Awake()
	{
		ButtonInit();
	}
	
	void ButtonInit()
	{
		// The null check means later calls from the Button property keep any target, message name
		// or sprite names set since the first call.
		if(button == null)
		{
			this.button = this.transform.GetComponent<tk2dButton>();
			if(button == null)
			{
				this.button = this.gameObject.AddComponent<tk2dButton>();
			}
			
			this.button.pressedWaitTime = this.pressedWaitTime;
			this.button.scaleTime = this.scaleTime;
			this.button.targetScale = this.targetScale;
			this.button.targetObject = this.gameObject;
			// tk2dButton uses this message name on targetObject, which is how ButtonClick gets
			// called; SetTartget and SetMessageName can redirect it.
			this.button.messageName = "ButtonClick";
			
			// The three sprite names start empty; the TextureNameDown, TextureNamePressed and
			// TextureNameUp setters fill them and refresh the sprite ids.
			this.button.buttonPressedSprite = string.Empty;
			this.button.buttonDownSprite = string.Empty;
			this.button.buttonUpSprite = string.Empty;
		}
	}
	
	void SpriteInit()
	{
		switch(spriteType)
		{
		// Detection only happens while the type is still NONE. If neither sprite component exists,
		// the type stays NONE and detection is retried on every access. If both exist, both
		// controllers are added and the type ends as SLICED because that check comes second.
		case SPRITE_TYPE.NONE:
			if(sprite == null && GetComponent<tk2dSprite>() != null)
			{
				sprite = this.gameObject.AddComponent<tk2dSpriteController>();
				this.spriteType = SPRITE_TYPE.SPRITE;
			}
			if(slicedSprite == null && GetComponent<tk2dSlicedSprite>() != null)
			{
				slicedSprite = this.gameObject.AddComponent<tk2dSlicedController>();
				this.spriteType = SPRITE_TYPE.SLICED;
			}
			break;
		}
	}
	
	//----------------
	
	public tk2dButton Button
	{
		get
		{
			this.ButtonInit();
			return this.button;
		}
	}
	
	public TextMesh Text
	{
		get
		{
			return this.text;
		}
	}
	
	public tk2dSprite TextSprite
	{
		get
		{
			return this.textSprite;
		}
	}
	
	public string TextureName
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.TextureName;
			case SPRITE_TYPE.SLICED:	return slicedSprite.TextureName;
			}
			return String.Empty;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.TextureName = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.TextureName = value;	break;
			}
		}
	}
	
	public string TextureNameDown
	{
		set
		{
			this.Button.buttonDownSprite = value;
			this.Button.UpdateSpriteIds();
		}
	}
	
	public string TextureNamePressed
	{
		set
		{
			this.Button.buttonPressedSprite = value;
			this.Button.UpdateSpriteIds();
		}
	}
	
	public string TextureNameUp
	{
		set
		{
			this.Button.buttonUpSprite = value;
			this.Button.UpdateSpriteIds();
		}
	}
	
	public void SetTartget(GameObject _target)
	{
		this.Button.targetObject = _target;
	}
	
	public void SetMessageName(string _name)
	{
		this.Button.messageName = _name;
	}
	
	/// <summary>
	/// With no argument this clears all runtime listeners; listeners set in the inspector are
	/// persistent, and RemoveAllListeners does not remove them.
	/// </summary>
	public void RemoveClickEvent(UnityAction _callBack = null)
	{
		if(_callBack != null)
		{
			this.clickEvent.RemoveListener(_callBack);
		}
		else
		{
			this.clickEvent.RemoveAllListeners();
		}
	}
	
	public void AddClickEvent(UnityAction _callBack)
	{
		this.clickEvent.AddListener(_callBack);
	}
	
	//----------------
	void ButtonClick()
	{
		this.clickEvent.Invoke();
	}
	
	//----------------
	
	public float ColorR
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.ColorR;
			case SPRITE_TYPE.SLICED:	return slicedSprite.ColorR;
			}
			return 0;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.ColorR = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.ColorR = value;break;
			}
		}
	}
	
	public float ColorG
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.ColorG;
			case SPRITE_TYPE.SLICED:	return slicedSprite.ColorG;
			}
			return 0;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.ColorG = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.ColorG = value;break;
			}
		}
	}
	
	public float ColorB
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.ColorB;
			case SPRITE_TYPE.SLICED:	return slicedSprite.ColorB;
			}
			return 0;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.ColorB = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.ColorB = value;break;
			}
		}
	}
	
	public float ColorA
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.ColorA;
			case SPRITE_TYPE.SLICED:	return slicedSprite.ColorA;
			}
			return 0;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.ColorA = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.ColorA = value;break;
			}
			// Only alpha is also copied onto the caption TextMesh and text sprite, so fading the
			// button fades its label; the other channels and Color leave the text untouched.
			if(this.Text != null)
			{
				this.colorTemp = this.Text.color;
				this.colorTemp.a = value;
				this.Text.color = this.colorTemp;
			}
			if(this.TextSprite != null)
			{
				this.colorTemp = this.TextSprite.color;
				this.colorTemp.a = value;
				this.TextSprite.color = this.colorTemp;
			}
		}
	}
	
	public Color Color
	{
		get
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	return sprite.Color;
			case SPRITE_TYPE.SLICED:	return slicedSprite.Color;
			}
			return Color.white;
		}
		set
		{
			SpriteInit();
			switch(spriteType)
			{
			case SPRITE_TYPE.SPRITE:	sprite.Color = value;		break;
			case SPRITE_TYPE.SLICED:	slicedSprite.Color = value;	break;
			}
		}
	}
}
