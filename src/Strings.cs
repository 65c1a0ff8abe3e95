using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// The game's text in the player's language, by key, read from the text asset "Strings/" + language
/// ({"KEY": "text", ...}). A key with no text gives the key itself.
/// </summary>
public class Strings
{
	public const string STRINGS_PATH = "Strings/";

	private string _language = "English";
	private Dictionary<string, string> _strings;

	private static Strings instance;
	public static Strings Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new Strings();
			}
			return instance;
		}
	}

	private Strings()
	{
		TextAsset textAsset = AssetLoaderUtil.LoadTextAsset(STRINGS_PATH + _language);
		_strings = (Dictionary<string, string>)new JsonReader(textAsset.text).Deserialize(typeof(Dictionary<string, string>));
	}

	/// <summary>
	/// With multiLine false (text for a link or a post rather than a label) line breaks become
	/// spaces.
	/// </summary>
	public string GetString(string key, bool multiLine = true)
	{
		string text;
		if(!_strings.TryGetValue(key, out text))
		{
			Debug.LogWarning("No text for string key " + key);
			return key;
		}
		if(!multiLine)
		{
			text = text.Replace("\n", " ");
		}
		return text;
	}

	public string language
	{
		get { return _language; }
	}
}
