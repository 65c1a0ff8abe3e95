// Stand-in for the Unity engine (UnityEngine): Camera (screen/world mapping), colliders and Physics.Raycast, renderers, materials, textures, GUI.DrawTexture, ParticleSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		// The first enabled camera of an active object tagged "MainCamera" (or named "Main Camera").
		public static Camera main
		{
			get
			{
				Camera named = null;
				foreach (Behaviour b in Runtime.behaviours)
				{
					Camera c = b as Camera;
					if (c == null || !c.enabledState || c.destroyed) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (named == null && c.gameObject.name == "Main Camera") named = c;
				}
				return named;
			}
		}

		[Obsolete("use Camera.main instead.")]
		public static Camera mainCamera { get { return main; } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half extents of the view at distance z in front of the camera.
		void HalfSize(float z, out float halfW, out float halfH)
		{
			halfH = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			halfW = halfH * aspect;
		}

		// Screen pixels (origin bottom left) plus z = distance in front of the camera, to world space.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hw, hh;
			HalfSize(p.z, out hw, out hh);
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * hw, (p.y / Screen.height * 2f - 1f) * hh, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hw, hh;
			HalfSize(local.z, out hw, out hh);
			if (hw == 0f || hh == 0f) return new Vector3(0f, 0f, local.z);
			return new Vector3((local.x / hw + 1f) / 2f * Screen.width, (local.y / hh + 1f) / 2f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic)
			{
				return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
			}
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, far - transform.position);
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
		public float distance { get { return m_Distance; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		// The nearest enabled collider of an active object whose world box the ray enters within distance.
		// Equal distances (flat 2D boxes at one depth) go to the smaller box, the one drawn over the other.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}

		// All hits, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			List<float> areas = new List<float>();
			foreach (Collider c in Runtime.colliders.ToArray())
			{
				if (c.destroyed || !c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				GameObject go = c.gameObject;
				if (go.isPrefab || !go.activeInHierarchy) continue;
				Bounds b = c.bounds;
				float d;
				if (!b.IntersectRay(ray, out d) || d > distance) continue;
				RaycastHit h = new RaycastHit { m_Collider = c, m_Distance = d };
				float area = b.size.x * b.size.y;
				int i = 0;
				while (i < hits.Count && (hits[i].distance < d - 1e-5f || (Math.Abs(hits[i].distance - d) <= 1e-5f && areas[i] <= area))) i++;
				hits.Insert(i, h);
				areas.Insert(i, area);
			}
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// The collider's box in its object's local space.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		// World-space axis-aligned box around the local box.
		public Bounds bounds { get { return Runtime.WorldBox(transform, LocalBox); } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override Bounds LocalBox { get { return new Bounds(m_Center, m_Size); } }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Bounds m_LocalBounds = new Bounds(Vector3.zero, Vector3.zero);
		[SerializeField] Material m_SharedMaterial;
		Material m_Instance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

		// Set by whatever draws into this renderer (sprites, text): its box in local space.
		public Bounds localBounds { get { return m_LocalBounds; } set { m_LocalBounds = value; } }

		public Bounds bounds { get { return Runtime.WorldBox(transform, m_LocalBounds); } }

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
		}

		// The renderer's own copy of its material, made on first use, as the engine does.
		public Material material
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = m_SharedMaterial == null ? new Material() : new Material(m_SharedMaterial);
					m_SharedMaterial = m_Instance;
				}
				return m_Instance;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Texture : Object
	{
		[SerializeField] protected int m_Width, m_Height;
	}

	// A blank texture: only its size is kept.
	public class Texture2D : Texture
	{
		static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		// A PNG header holding the size (no pixels are kept).
		public byte[] EncodeToPNG()
		{
			byte[] b = new byte[24];
			Array.Copy(PngSignature, b, 8);
			b[11] = 13;
			b[12] = (byte)'I'; b[13] = (byte)'H'; b[14] = (byte)'D'; b[15] = (byte)'R';
			WriteInt(b, 16, m_Width);
			WriteInt(b, 20, m_Height);
			return b;
		}

		// Reads the size from a PNG header; false when the data is no PNG.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			for (int i = 0; i < 8; i++) if (data[i] != PngSignature[i]) return false;
			m_Width = ReadInt(data, 16);
			m_Height = ReadInt(data, 20);
			return true;
		}

		static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	public enum ScaleMode { ScaleToFit = 2 }

	// Nothing is drawn.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	// Legacy (Shuriken, Unity 4) particle system: settings only; no particles are simulated.
	public sealed class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public bool enableEmission = true;

		public void Play() { }
	}
}
