// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: a list of sprite names; a sprite id is a name's index.
using System.Collections.Generic;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	readonly List<string> spriteNames = new List<string>();

	// A name not yet in the list is added, so any name src sets is kept and read back.
	public int GetSpriteIdByName(string name)
	{
		if (name == null) return -1;
		int id = spriteNames.IndexOf(name);
		if (id < 0)
		{
			spriteNames.Add(name);
			id = spriteNames.Count - 1;
		}
		return id;
	}

	public string GetTextureName(int spriteId)
	{
		return spriteId >= 0 && spriteId < spriteNames.Count ? spriteNames[spriteId] : null;
	}
}
