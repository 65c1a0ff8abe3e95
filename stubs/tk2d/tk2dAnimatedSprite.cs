// Stand-in for 2D Toolkit (tk2d): tk2dAnimatedSprite, a sprite that plays the clips of its
// tk2dSpriteAnimation. A playing clip advances by Time.deltaTime at the clip's fps, shows each
// frame's sprite, calls animationEventDelegate on frames marked triggerEvent; a Loop clip plays on,
// a Once clip stops on its last frame and calls animationCompleteDelegate.
using System;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public tk2dSpriteAnimation anim;
	// The clip Play() plays.
	public int clipId;
	// Plays clip clipId when the sprite starts.
	public bool playAutomatically;

	[NonSerialized]
	public AnimationCompleteDelegate animationCompleteDelegate;
	[NonSerialized]
	public AnimationEventDelegate animationEventDelegate;

	[NonSerialized]
	tk2dSpriteAnimationClip currentClip;
	// Clip time in frames since the clip started; the frame shown is its whole part.
	[NonSerialized]
	float clipTime;
	// Bumped by every Play and Stop, so a delegate that plays or stops ends the step in progress.
	[NonSerialized]
	int playCount;

	void Start()
	{
		if(playAutomatically)
		{
			Play();
		}
	}

	public int GetClipIdByName(string name)
	{
		return anim == null ? -1 : anim.GetClipIdByName(name);
	}

	public void Play()
	{
		PlayClip(clipId, "number " + clipId);
	}

	public void Play(string name)
	{
		PlayClip(GetClipIdByName(name), name);
	}

	void PlayClip(int id, string clipName)
	{
		clipId = id;
		if(anim == null || id < 0 || id >= anim.clips.Length || anim.clips[id] == null || anim.clips[id].frames.Length == 0)
		{
			Debug.LogWarning("tk2dAnimatedSprite " + gameObject.name + " has no clip " + clipName + " to play");
			Stop();
			return;
		}
		currentClip = anim.clips[id];
		clipTime = 0.0f;
		int count = ++playCount;
		EnterFrame(0, count);
	}

	public void Stop()
	{
		currentClip = null;
		playCount++;
	}

	void Update()
	{
		if(currentClip == null)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = currentClip;
		int count = playCount;
		int frameCount = clip.frames.Length;
		int shown = (int)clipTime;
		clipTime += Time.deltaTime * clip.fps;
		int reached = (int)clipTime;
		for(int step = shown + 1; step <= reached; step++)
		{
			if(clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= frameCount)
			{
				currentClip = null;
				if(animationCompleteDelegate != null)
				{
					animationCompleteDelegate(this, clipId);
				}
				return;
			}
			if(!EnterFrame(step % frameCount, count))
			{
				return;
			}
		}
	}

	// Shows frame frameNum of the current clip and raises its event; false when the event's
	// delegate played or stopped a clip.
	bool EnterFrame(int frameNum, int count)
	{
		tk2dSpriteAnimationFrame frame = currentClip.frames[frameNum];
		SetSprite(frame.spriteName);
		if(frame.triggerEvent && animationEventDelegate != null)
		{
			animationEventDelegate(this, currentClip, frame, frameNum);
		}
		return playCount == count;
	}
}
