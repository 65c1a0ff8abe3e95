// Stand-in for the iTween extension helpers: GameObject extension methods (also called as static
// methods of iTweenExtensions) that start an iTween from plain arguments, and the top-level LoopType
// they take. Callback messages go to the moved object itself.
using System.Collections;
using UnityEngine;

public enum LoopType
{
	none,
	loop,
	pingPong
}

public static class iTweenExtensions
{
	// Moves to a position in the parent's space.
	public static void MoveTo(this GameObject go, Vector3 position, float time, iTween.EaseType easeType)
	{
		Move(go, position, time, easeType, true, false, null, null);
	}

	public static void MoveTo(this GameObject go, Vector3 position, float time, iTween.EaseType easeType, bool isLocal)
	{
		Move(go, position, time, easeType, isLocal, false, null, null);
	}

	public static void MoveTo(this GameObject go, Vector3 position, float time, iTween.EaseType easeType, bool isLocal, bool ignoreTimeScale)
	{
		Move(go, position, time, easeType, isLocal, ignoreTimeScale, null, null);
	}

	// Moves to a world position, then sends oncomplete.
	public static void MoveTo(this GameObject go, Vector3 position, float time, iTween.EaseType easeType, string oncomplete)
	{
		Move(go, position, time, easeType, false, false, oncomplete, null);
	}

	public static void MoveTo(this GameObject go, Vector3 position, float time, iTween.EaseType easeType, string oncomplete, bool isLocal)
	{
		Move(go, position, time, easeType, isLocal, false, oncomplete, null);
	}

	// Turns to the Euler angles rotation (world), after delay.
	public static void RotateTo(this GameObject go, Vector3 rotation, float time, float delay, iTween.EaseType easeType)
	{
		iTween.RotateTo(go, iTween.Hash("rotation", rotation, "time", time, "delay", delay, "easetype", easeType));
	}

	// Turns by amount full turns about each local axis, after delay.
	public static void RotateBy(this GameObject go, Vector3 amount, float time, float delay, iTween.EaseType easeType, LoopType loopType, bool ignoreTimeScale)
	{
		iTween.RotateBy(go, iTween.Hash("amount", amount, "time", time, "delay", delay, "easetype", easeType, "looptype", (iTween.LoopType)loopType, "ignoretimescale", ignoreTimeScale));
	}

	// Shakes by up to amount on the axes named in axes ("x", "y", "z" or a mix), dying down over time.
	public static void ShakePosition(this GameObject go, Vector3 amount, float time, bool isLocal, string axes)
	{
		Vector3 shake = new Vector3(axes.Contains("x") ? amount.x : 0f, axes.Contains("y") ? amount.y : 0f, axes.Contains("z") ? amount.z : 0f);
		iTween.ShakePosition(go, iTween.Hash("amount", shake, "time", time, "islocal", isLocal));
	}

	static void Move(GameObject go, Vector3 position, float time, iTween.EaseType easeType, bool isLocal, bool ignoreTimeScale, string oncomplete, string onupdate)
	{
		Hashtable args = iTween.Hash("position", position, "time", time, "easetype", easeType, "islocal", isLocal, "ignoretimescale", ignoreTimeScale);
		if(oncomplete != null)
		{
			args["oncomplete"] = oncomplete;
		}
		if(onupdate != null)
		{
			args["onupdate"] = onupdate;
		}
		iTween.MoveTo(go, args);
	}
}
