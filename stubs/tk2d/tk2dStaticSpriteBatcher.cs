// Stand-in for 2D Toolkit (tk2d): tk2dStaticSpriteBatcher, many sprites drawn as one, and
// tk2dBatchedSprite, one of them. As in tk2d, colour changes to batchedSprites show after Build():
// BuiltColors holds the colours of the last build.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dStaticSpriteBatcher : MonoBehaviour
{
	public tk2dBatchedSprite[] batchedSprites = new tk2dBatchedSprite[0];

	[SerializeField]
	Color[] builtColors = new Color[0];

	// The sprites' colours as last built (read by the host).
	public Color[] BuiltColors
	{
		get { return builtColors; }
	}

	void Awake()
	{
		Build();
	}

	public void Build()
	{
		builtColors = new Color[batchedSprites.Length];
		for(int i = 0; i < batchedSprites.Length; i++)
		{
			builtColors[i] = batchedSprites[i].color;
		}
	}
}

[System.Serializable]
public class tk2dBatchedSprite
{
	public Color color = Color.white;
}
