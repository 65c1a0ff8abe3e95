// Stand-in for 2D Toolkit (tk2d): tk2dBaseSprite and tk2dSprite, a sprite showing one named sprite of
// a collection, with a tint colour and a scale, drawn by its object's MeshRenderer.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	// The sprite's collection; a sprite given none gets an empty one of its own at its first SetSprite.
	public tk2dSpriteCollectionData collection;
	[SerializeField]
	protected int _spriteId;
	[SerializeField]
	protected Color _color = Color.white;
	[SerializeField]
	protected Vector3 _scale = Vector3.one;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	// The definition of the sprite shown, or null while the sprite id names none.
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			if(collection == null || _spriteId < 0 || _spriteId >= collection.spriteDefinitions.Length)
			{
				return null;
			}
			return collection.spriteDefinitions[_spriteId];
		}
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection().GetSpriteIdByName(name);
	}

	public bool SetSprite(string spriteName)
	{
		_spriteId = GetSpriteIdByName(spriteName);
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		return SetSprite(spriteName);
	}

	tk2dSpriteCollectionData Collection()
	{
		if(collection == null)
		{
			collection = new tk2dSpriteCollectionData { name = name };
		}
		return collection;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
