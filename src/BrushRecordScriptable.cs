/*
 * Stores brushes as two Unity-serialized parallel lists, one of keys and one of values, and builds
 * a lookup dictionary from them on request.
 */
using UnityEngine;


using System.Collections.Generic;



[System.Serializable]

public class BrushRecordScriptable : ScriptableObject
{
	[SerializeField]
	private List<string> _brushKeys;

	public List<string> brushKeys {

		get { return _brushKeys; }

		set { _brushKeys = value; }

	}

	[SerializeField]
	private List<Rotorz.Tile.Brush> _brushValues;

	public List<Rotorz.Tile.Brush> brushValues {

		get { return _brushValues; }

		set { _brushValues = value; }

	}

	private Dictionary<string, Rotorz.Tile.Brush> _brushDictionary;

	public Dictionary<string, Rotorz.Tile.Brush> BrushDictionary {

		get { return _brushDictionary; }

		set { _brushDictionary = value; }

	}



	/// <summary>
	/// Pairs entry i of each list. BrushDictionary stays null until this runs. A repeated key
	/// throws, and so does a values list shorter than the keys list.
	/// </summary>
	public void GetBrushDictionary()

	{

		_brushDictionary = new Dictionary<string, Rotorz.Tile.Brush>();

		for(int keyIndex = 0; keyIndex < _brushKeys.Count; keyIndex++)

		{

			_brushDictionary.Add(_brushKeys[keyIndex], _brushValues[keyIndex]);

		}

	}

}
