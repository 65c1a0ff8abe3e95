// Stand-in for iTween: tweens driven by hashtables of named arguments. Each call adds an iTween
// component to the target, which after "delay" runs the tween over "time" seconds (default 1), on
// real time when "ignoretimescale" is set, eased by "easetype": it moves ("position", local when
// "islocal"), scales ("scale"), turns or shakes the target, or, for ValueTo, sends "onupdate" with
// the value between "from" and "to" each frame. At the end it sends "oncomplete" (with
// "oncompleteparams") to "oncompletetarget" or the target. A tween with "looptype" loop or pingPong
// runs until stopped and never completes. Messages need no receiver. Numbers may be int, float or
// double.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeOutQuint,
		easeInExpo,
		easeOutExpo,
		easeOutSine,
		easeInOutSine,
		easeOutBack
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	const string VALUE = "value";
	const string MOVE = "move";
	const string SCALE = "scale";
	const string ROTATE_TO = "rotateTo";
	const string ROTATE_BY = "rotateBy";
	const string SHAKE = "shake";

	[NonSerialized]
	string kind;
	[NonSerialized]
	Hashtable args;
	[NonSerialized]
	float time, delay, runningTime;
	[NonSerialized]
	EaseType easeType;
	[NonSerialized]
	LoopType loopType;
	[NonSerialized]
	bool ignoreTimeScale, isLocal, running, stopped, reverse;
	[NonSerialized]
	object fromValue, toValue;
	[NonSerialized]
	Vector3 startVector, endVector;
	[NonSerialized]
	Quaternion startRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for(int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, VALUE, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, MOVE, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, SCALE, args);
	}

	// "rotation": the Euler angles to turn to (the shorter way round on each axis).
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, ROTATE_TO, args);
	}

	// "amount": full turns about each local axis.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, ROTATE_BY, args);
	}

	// "amount": the largest offset on each axis; the shake dies down over the time and the target
	// ends where it started.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, SHAKE, args);
	}

	// Ends every tween on the target at once, without "oncomplete".
	public static void Stop(GameObject target)
	{
		foreach(iTween tween in target.GetComponents<iTween>())
		{
			tween.Halt();
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable();
		foreach(DictionaryEntry entry in args)
		{
			tween.args[entry.Key is string ? ((string)entry.Key).ToLowerInvariant() : entry.Key] = entry.Value;
		}
		tween.time = tween.Number("time", 1f);
		tween.delay = tween.Number("delay", 0f);
		tween.easeType = tween.args.Contains("easetype") ? (EaseType)tween.args["easetype"] : EaseType.easeOutExpo;
		tween.loopType = tween.args.Contains("looptype") ? (LoopType)tween.args["looptype"] : LoopType.none;
		tween.ignoreTimeScale = tween.Flag("ignoretimescale");
		tween.isLocal = tween.Flag("islocal");
	}

	void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		// A copy made by Instantiate carries no tween.
		if(stopped || args == null)
		{
			return;
		}
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if(!running)
		{
			delay -= dt;
			if(delay > 0f)
			{
				return;
			}
			dt = -delay;
			if(!TweenStart())
			{
				return;
			}
		}
		runningTime += dt;
		float percentage = time > 0f ? runningTime / time : 1f;
		if(percentage >= 1f)
		{
			if(loopType == LoopType.none)
			{
				Apply(1f);
				Complete();
				return;
			}
			runningTime = time > 0f ? runningTime % time : 0f;
			percentage = time > 0f ? runningTime / time : 0f;
			if(loopType == LoopType.pingPong)
			{
				reverse = !reverse;
			}
		}
		Apply(reverse ? 1f - percentage : percentage);
	}

	// Takes the start values, ending any other running tween of the same kind on the object.
	bool TweenStart()
	{
		running = true;
		Transform t = transform;
		switch(kind)
		{
			case VALUE:
				fromValue = Value(args["from"]);
				toValue = Value(args["to"]);
				if(fromValue == null || toValue == null || fromValue.GetType() != toValue.GetType())
				{
					Debug.LogError("iTween ValueTo on " + gameObject.name + " needs 'from' and 'to' of one type (number, Vector3 or Color)");
					Halt();
					return false;
				}
				return true;
			case MOVE:
				startVector = isLocal ? t.localPosition : t.position;
				endVector = (Vector3)args["position"];
				break;
			case SCALE:
				startVector = t.localScale;
				endVector = (Vector3)args["scale"];
				break;
			case ROTATE_TO:
				startVector = isLocal ? t.localEulerAngles : t.eulerAngles;
				endVector = (Vector3)args["rotation"];
				endVector = new Vector3(Nearer(startVector.x, endVector.x), Nearer(startVector.y, endVector.y), Nearer(startVector.z, endVector.z));
				break;
			case ROTATE_BY:
				startRotation = t.localRotation;
				endVector = (Vector3)args["amount"] * 360f;
				break;
			case SHAKE:
				startVector = isLocal ? t.localPosition : t.position;
				endVector = (Vector3)args["amount"];
				break;
		}
		foreach(iTween other in GetComponents<iTween>())
		{
			if(other != this && other.running && !other.stopped && other.kind == kind)
			{
				other.Halt();
			}
		}
		return true;
	}

	void Apply(float percentage)
	{
		float e = Ease(easeType, percentage);
		Transform t = transform;
		switch(kind)
		{
			case VALUE:
				object value;
				if(fromValue is float)
				{
					value = Lerp((float)fromValue, (float)toValue, e);
				}
				else if(fromValue is Vector3)
				{
					value = Lerp((Vector3)fromValue, (Vector3)toValue, e);
				}
				else
				{
					Color a = (Color)fromValue, b = (Color)toValue;
					value = new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));
				}
				Send("onupdate", value);
				return;
			case MOVE:
				SetPosition(Lerp(startVector, endVector, e));
				break;
			case SCALE:
				t.localScale = Lerp(startVector, endVector, e);
				break;
			case ROTATE_TO:
				if(isLocal)
				{
					t.localEulerAngles = Lerp(startVector, endVector, e);
				}
				else
				{
					t.eulerAngles = Lerp(startVector, endVector, e);
				}
				break;
			case ROTATE_BY:
				t.localRotation = startRotation * Quaternion.Euler(endVector * e);
				break;
			case SHAKE:
				float left = 1f - percentage;
				if(left <= 0f)
				{
					SetPosition(startVector);
				}
				else
				{
					Vector3 amount = endVector * left;
					SetPosition(startVector + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)));
				}
				break;
		}
		Send("onupdate", null);
	}

	void Complete()
	{
		Halt();
		Send("oncomplete", args["oncompleteparams"]);
	}

	// Sends the message named by args[callback] to args[callback + "target"] or the tween's object.
	void Send(string callback, object value)
	{
		string method = args[callback] as string;
		if(string.IsNullOrEmpty(method))
		{
			return;
		}
		GameObject target = gameObject;
		if(args.Contains(callback + "target"))
		{
			target = args[callback + "target"] as GameObject;
			if(target == null)
			{
				return;
			}
		}
		if(value != null)
		{
			target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	void SetPosition(Vector3 position)
	{
		if(isLocal)
		{
			transform.localPosition = position;
		}
		else
		{
			transform.position = position;
		}
	}

	float Number(string key, float fallback)
	{
		object value = args[key];
		return value == null ? fallback : Convert.ToSingle(value);
	}

	bool Flag(string key)
	{
		object value = args[key];
		return value != null && (bool)value;
	}

	// A from/to value as the tween interpolates it: any number as a float.
	static object Value(object value)
	{
		if(value is int || value is long || value is double || value is float)
		{
			return Convert.ToSingle(value);
		}
		if(value is Vector3 || value is Color)
		{
			return value;
		}
		return null;
	}

	// to, moved by whole turns to within half a turn of from.
	static float Nearer(float from, float to)
	{
		float d = (to - from) % 360f;
		if(d > 180f)
		{
			d -= 360f;
		}
		else if(d < -180f)
		{
			d += 360f;
		}
		return from + d;
	}

	static float Lerp(float a, float b, float e)
	{
		return a + (b - a) * e;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
	}

	// The eased share of the way at percentage p of the time (0 at the start, 1 at the end).
	static float Ease(EaseType type, float p)
	{
		switch(type)
		{
			case EaseType.spring:
				return (float)((Math.Sin(p * Math.PI * (0.2 + 2.5 * p * p * p)) * Math.Pow(1 - p, 2.2) + p) * (1 + 1.2 * (1 - p)));
			case EaseType.easeInCubic:
				return p * p * p;
			case EaseType.easeOutCubic:
				p -= 1f;
				return p * p * p + 1f;
			case EaseType.easeInOutCubic:
				p *= 2f;
				if(p < 1f)
				{
					return 0.5f * p * p * p;
				}
				p -= 2f;
				return 0.5f * (p * p * p + 2f);
			case EaseType.easeOutQuint:
				p -= 1f;
				return p * p * p * p * p + 1f;
			case EaseType.easeInExpo:
				return p <= 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1));
			case EaseType.easeOutExpo:
				return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
			case EaseType.easeOutSine:
				return (float)Math.Sin(p * Math.PI / 2);
			case EaseType.easeInOutSine:
				return (float)(-0.5 * (Math.Cos(Math.PI * p) - 1));
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				p -= 1f;
				return p * p * ((s + 1f) * p + s) + 1f;
			default:
				return p;
		}
	}
}
