/*
 * Asset holding tk2d sprite collections and font data, looked up by name.
 */
using UnityEngine;

public class HotelSpriteCollectionManagerScriptable : ScriptableObject 
{
	[SerializeField]
	public tk2dSpriteCollectionData[] hotelSpriteCollections;

	[SerializeField]
	public tk2dFontData[] hotelFontData;

	
	
	/// <summary>
	/// Linear search that returns the first collection with a matching name, or null when none
	/// matches.
	/// </summary>
	public tk2dSpriteCollectionData GetHotelCollection(string collectionName)
	{
		for(int index = 0; index < hotelSpriteCollections.Length; index ++)
		{
			
			if(collectionName == hotelSpriteCollections[index].spriteCollectionName)
			{
				return hotelSpriteCollections[index];
			}
		}
		
		return null;
	}

	public tk2dFontData GetHotelFont(string fontName)
	{
		foreach(tk2dFontData fontData in hotelFontData)
		{
			// Fonts are matched on the asset name.
			if(fontName == fontData.name)
			{		
				return fontData;
			}
		}

		return null;
	}
}
