// Stand-in for 2D Toolkit's tk2dButton: Press() sends messageName to targetObject and shows the pressed sprite for pressedWaitTime.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";
	public string buttonDownSprite = "";
	public string buttonUpSprite = "";
	public string buttonPressedSprite = "";
	public float targetScale = 1.1f;
	public float scaleTime = 0.05f;
	public float pressedWaitTime = 0.3f;

	private int buttonUpSpriteId = -1;
	private int buttonPressedSpriteId = -1;
	private float pressedUntil = -1f;	// real time until which further presses are ignored
	private bool pressed;

	// Looks the sprite names up in the collection of the sprite on this object (a press and release happen
	// at once, so the down sprite is never shown).
	public void UpdateSpriteIds()
	{
		buttonUpSpriteId = SpriteId(buttonUpSprite);
		buttonPressedSpriteId = SpriteId(buttonPressedSprite);
	}

	private int SpriteId(string spriteName)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		return sprite == null || string.IsNullOrEmpty(spriteName) ? -1 : sprite.GetSpriteIdByName(spriteName);
	}

	private void ShowSprite(int id)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null && id >= 0) sprite.spriteId = id;
	}

	// A touch pressed and released on the button (the host's `click`). Ignored while the button is inactive,
	// disabled or still within pressedWaitTime of the last press.
	public void Press()
	{
		if (!enabled || !gameObject.activeInHierarchy || Time.realtimeSinceStartup < pressedUntil) return;
		pressed = true;
		pressedUntil = Time.realtimeSinceStartup + pressedWaitTime;
		ShowSprite(buttonPressedSpriteId);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}

	private void Update()
	{
		if (pressed && Time.realtimeSinceStartup >= pressedUntil)
		{
			pressed = false;
			ShowSprite(buttonUpSpriteId);
		}
	}
}
