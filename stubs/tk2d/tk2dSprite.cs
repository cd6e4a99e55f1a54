// Stand-in for 2D Toolkit's tk2dSprite: holds its collection, sprite id, colour, scale and flips; draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] private tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;
	public bool FlipY;

	// A sprite given no collection keeps its names in one of its own.
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null) collection = new tk2dSpriteCollectionData();
			return collection;
		}
		set { collection = value; }
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	// The name of the sprite shown (null when the id names none).
	public string GetTextureName()
	{
		return Collection.GetTextureName(spriteId);
	}

	public void SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		SetSprite(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		spriteId = newSpriteId;
	}

	// Local bounds of a unit-sized sprite at its scale.
	public virtual Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0f));
	}
}
