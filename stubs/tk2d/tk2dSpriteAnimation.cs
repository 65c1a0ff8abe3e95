// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimation (the animation asset, a list of clips),
// tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame, as tk2dAnimatedSprite plays them.
using UnityEngine;

public class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Index of the clip of that name, or -1.
	public int GetClipIdByName(string name)
	{
		for(int i = 0; i < clips.Length; i++)
		{
			if(clips[i] != null && clips[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30.0f;
	public WrapMode wrapMode = WrapMode.Loop;
}

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
	// The sprite this frame shows, by name in the playing sprite's collection (the art is missing).
	public string spriteName = "";

	// When set, reaching this frame calls the sprite's animationEventDelegate.
	public bool triggerEvent;
	public string eventInfo = "";
}
