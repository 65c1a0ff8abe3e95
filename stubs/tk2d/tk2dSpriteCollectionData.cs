// Stand-in for 2D Toolkit (tk2d): tk2dSpriteCollectionData, the sprite collection asset, and tk2dSpriteDefinition.
// The art is missing, so a collection is a list of sprite names; asking for a name it lacks adds a
// blank placeholder sprite of that name, so every sprite the scripts name can be shown.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public string spriteCollectionName = "";
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string name)
	{
		for(int i = 0; i < spriteDefinitions.Length; i++)
		{
			if(spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		int id = spriteDefinitions.Length;
		Array.Resize(ref spriteDefinitions, id + 1);
		spriteDefinitions[id] = new tk2dSpriteDefinition { name = name };
		return id;
	}
}

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}
