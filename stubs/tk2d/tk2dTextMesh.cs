// Stand-in for 2D Toolkit (tk2d): tk2dTextMesh, a text label, and tk2dFontData, its font asset.
// As in tk2d, changes to text and maxChars show once Commit() builds the mesh: the label then shows
// DisplayedText, the text cut to maxChars characters.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public tk2dFontData font;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int maxChars = 16;

	[SerializeField]
	string displayedText = "";

	// What the label shows since its last Commit (read by the host).
	public string DisplayedText
	{
		get { return displayedText; }
	}

	void Awake()
	{
		Commit();
	}

	public void Commit()
	{
		string t = text ?? "";
		displayedText = t.Length > maxChars ? t.Substring(0, System.Math.Max(maxChars, 0)) : t;
	}
}

public class tk2dFontData : UnityEngine.Object
{
}
