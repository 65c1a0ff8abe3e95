// Stand-in for the Unity engine (UnityEngine): legacy Animation, AnimationState, AnimationClip (length, events), AnimationEvent, AnimationCurve.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		float m_Length = -1f;
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float frameRate = 60f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		// Set by the maker of the clip; otherwise the last event's time.
		public float length
		{
			get
			{
				if (m_Length >= 0f) return m_Length;
				float l = 0f;
				foreach (AnimationEvent e in m_Events) l = Math.Max(l, e.time);
				return l;
			}
		}

		public void AddEvent(AnimationEvent evt)
		{
			int i = 0;
			while (i < m_Events.Count && m_Events[i].time <= evt.time) i++;
			m_Events.Insert(i, evt);
		}

		internal List<AnimationEvent> EventList { get { return m_Events; } }

	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		internal bool fromStart;
		internal int generation;
		float m_Time;

		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode = WrapMode.Default;

		public float time { get { return m_Time; } set { m_Time = value; fromStart = false; } }
		internal float RawTime { get { return m_Time; } set { m_Time = value; } }

		public float length { get { return clip == null ? 0f : clip.length; } }

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (wrapMode != WrapMode.Default) return wrapMode;
				if (clip != null && clip.wrapMode != WrapMode.Default) return clip.wrapMode;
				return owner != null ? owner.wrapMode : WrapMode.Once;
			}
		}
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_ClipNames = new List<string>();
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;

		List<AnimationState> m_States;

		List<AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new List<AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++) m_States.Add(NewState(m_Clips[i], m_ClipNames[i]));
				}
				return m_States;
			}
		}

		AnimationState NewState(AnimationClip c, string n) { return new AnimationState { owner = this, clip = c, name = n }; }

		// The default clip, played by Play() and on enable when playAutomatically.
		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = m_ClipNames.IndexOf(newName);
			if (i >= 0)
			{
				m_Clips.RemoveAt(i);
				m_ClipNames.RemoveAt(i);
				States.RemoveAll(s => s.name == newName);
			}
			m_Clips.Add(clip);
			m_ClipNames.Add(newName);
			States.Add(NewState(clip, newName));
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s == null ? null : s.clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
				{
					if (s.name == name) return s;
				}
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States) if (s.playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play()
		{
			if (m_Clip == null) return false;
			AnimationState s = StateForClip(m_Clip);
			return Start(s);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			return Start(s);
		}

		/// <summary>
		/// fadeLength is ignored here: the named state starts at once and the others stop. Unity's
		/// CrossFade fades the new state in over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		AnimationState StateForClip(AnimationClip c)
		{
			foreach (AnimationState st in States)
			{
				if (ReferenceEquals(st.clip, c)) return st;
			}
			AnimationState s = NewState(c, c.name);
			States.Add(s);
			return s;
		}

		// Plays the state from its current time (0 after a stop), stopping the others; playing on keeps going.
		bool Start(AnimationState s)
		{
			foreach (AnimationState o in States)
			{
				if (!ReferenceEquals(o, s) && o.playing) { o.playing = false; o.RawTime = 0f; }
			}
			if (!s.playing)
			{
				s.playing = true;
				s.fromStart = true;
				s.generation++;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States) { s.playing = false; s.RawTime = 0f; }
		}

		internal override void EngineEnable()
		{
			if (playAutomatically && m_Clip != null) Play();
		}

		internal override void EngineDisable()
		{
			Stop();
		}

		// Advances playing states by dt * speed, sending the events passed on the way.
		internal void Tick(float dt)
		{
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.playing || s.clip == null) continue;
				Advance(s, dt * s.speed);
				if (destroyed) return;
			}
		}

		void Advance(AnimationState s, float delta)
		{
			float length = s.length;
			float t0 = s.RawTime;
			// Events at the start time go out when a forward play begins, not when a reverse one does.
			bool inclusive = s.fromStart && delta >= 0f;
			s.fromStart = false;
			int gen = s.generation;
			WrapMode wrap = s.EffectiveWrap;
			// PingPong is handled like Loop in this stub: time wraps back to 0 and keeps running
			// forward. In Unity, PingPong plays the clip back and forth.
			bool looping = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
			if (delta >= 0f)
			{
				float t1 = t0 + delta;
				if (looping && length > 0f)
				{
					while (t1 >= length)
					{
						if (!Fire(s, gen, t0, length, inclusive, true)) return;
						t0 = 0f;
						t1 -= length;
						inclusive = true;
					}
					if (!Fire(s, gen, t0, t1, inclusive, true)) return;
					s.RawTime = t1;
				}
				else
				{
					float end = Math.Min(t1, length);
					if (!Fire(s, gen, t0, end, inclusive, true)) return;
					s.RawTime = end;
					if (t1 >= length) { End(s, wrap); return; }
				}
			}
			else
			{
				float t1 = t0 + delta;
				if (t0 > length) t0 = length;
				if (looping && length > 0f)
				{
					while (t1 <= 0f)
					{
						if (!Fire(s, gen, t0, 0f, inclusive, false)) return;
						t0 = length;
						t1 += length;
						inclusive = true;
					}
					if (!Fire(s, gen, t0, t1, inclusive, false)) return;
					s.RawTime = t1;
				}
				else
				{
					float end = Math.Max(t1, 0f);
					if (!Fire(s, gen, t0, end, inclusive, false)) return;
					s.RawTime = end;
					if (t1 <= 0f) { End(s, wrap); return; }
				}
			}
		}

		void End(AnimationState s, WrapMode wrap)
		{
			if (wrap == WrapMode.ClampForever) return;
			s.playing = false;
			s.RawTime = 0f;
		}

		// Sends the events between a and b (a excluded unless inclusive); false when a handler stopped or restarted the state.
		bool Fire(AnimationState s, int gen, float a, float b, bool inclusive, bool forward)
		{
			List<AnimationEvent> evs = new List<AnimationEvent>(s.clip.EventList);
			if (!forward) evs.Reverse();
			foreach (AnimationEvent e in evs)
			{
				bool inside = forward
					? (inclusive ? e.time >= a : e.time > a) && e.time <= b
					: (inclusive ? e.time <= a : e.time < a) && e.time >= b;
				if (!inside) continue;
				s.RawTime = e.time;
				SendEvent(e);
				if (destroyed || !s.playing || s.generation != gen) return false;
			}
			return true;
		}

		void SendEvent(AnimationEvent e)
		{
			if (string.IsNullOrEmpty(e.functionName) || !gameObject.activeInHierarchy) return;
			foreach (Component c in gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = Runtime.FindMessage(mb.GetType(), e.functionName, false);
				// When no script on the object has the method, nothing happens in this stub; Unity
				// logs an error that the AnimationEvent has no receiver.
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					if (pt == typeof(float)) arg = e.floatParameter;
					else if (pt == typeof(int)) arg = e.intParameter;
					else if (pt == typeof(string)) arg = e.stringParameter;
					else if (pt == typeof(AnimationEvent)) arg = e;
					else arg = e.objectReferenceParameter;
				}
				Runtime.Invoke(mb, m, true, arg);
			}
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		// Straight lines between the keys; the end values hold outside them.
		public float Evaluate(float time)
		{
			// Keys are joined by straight lines in this stub. Unity interpolates with each key's
			// tangents, which Keyframe(time, value) sets to zero, so values between keys differ
			// from Unity's.
			if (m_Keys.Length == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			for (int i = 1; i < m_Keys.Length; i++)
			{
				Keyframe a = m_Keys[i - 1], b = m_Keys[i];
				if (time <= b.time)
				{
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}
}
