// Stand-in for 2D Toolkit (tk2d): tk2dStaticSpriteBatcher, many sprites drawn as one, and
// tk2dBatchedSprite, one of them. Nothing is drawn, so Build() (which shows colour changes to
// batchedSprites in tk2d) has nothing to do.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dStaticSpriteBatcher : MonoBehaviour
{
	public tk2dBatchedSprite[] batchedSprites = new tk2dBatchedSprite[0];

	void Awake()
	{
		Build();
	}

	public void Build()
	{
	}
}

[System.Serializable]
public class tk2dBatchedSprite
{
	public Color color = Color.white;
}
