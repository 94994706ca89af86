// Stand-in for the rest of the engine that the scripts call: time, PlayerPrefs, Application,
// Debug, input, screen, resources, audio, animation, rendering state, GUI elements, physics fields
// and attributes. State only: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad { get { return time - Engine.levelStart; } }
	}

	// Kept in memory; Save writes them to the host's file, which the next start reads.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void Save()
		{
			if (Engine.prefsFile == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add((kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value);
			File.WriteAllLines(Engine.prefsFile, lines);
		}

		internal static void Load()
		{
			values.Clear();
			if (Engine.prefsFile == null || !File.Exists(Engine.prefsFile))
				return;
			foreach (string line in File.ReadAllLines(Engine.prefsFile))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// This always reports Android, whatever the host runs on. Unity reports the platform the
		/// player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// As in Unity, the scene changes at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			Engine.OpenedUrls.Add(url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Write(string kind, object message)
		{
			Engine.Logs.Add(kind + ": " + message);
			Console.WriteLine(kind + ": " + message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// The game ships no asset files here.
	public static class Resources
	{
		public static Object Load(string path) { return null; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from here on. Unity turns it false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		public string playingClip { get; private set; }
		public bool isPlaying { get; private set; }

		public void CrossFade(string animation)
		{
			playingClip = animation;
			isPlaying = true;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = string.Empty; }
	}

	public class Cubemap : Texture { }

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { name = "Material"; }
		public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }
		public void SetColor(string property, Color color) { properties[property] = color; }
		public void SetTexture(string property, Texture texture) { properties[property] = texture; }
		public Color GetColor(string property) { object v; return properties.TryGetValue(property, out v) ? (Color)v : default(Color); }
	}

	// Reading material gives the renderer its own copy of the shared one, as in Unity.
	public class Renderer : Component
	{
		Material shared;
		bool own;
		public bool enabled = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }

		public Material material
		{
			get
			{
				if (!own && shared)
				{
					// The copy keeps the shared material's name, whereas Unity renames the
					// instance by adding " (Instance)".
					shared = new Material(shared);
					own = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUIElement : Behaviour
	{
		// The element's viewport position (0 to 1) is its centre on the screen, and its localScale
		// is its size as a part of the screen.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect((p.x - s.x / 2) * Screen.width, (p.y - s.y / 2) * Screen.height, s.x * Screen.width, s.y * Screen.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float drag;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		// Every enabled collider of the scene counts as a sphere at its transform: the capsule's
		// radius, or 0.5, times the largest scale axis.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled)
					continue;
				Vector3 s = c.transform.lossyScale, m = origin - c.transform.position;
				float r = (c is CapsuleCollider ? ((CapsuleCollider)c).radius : 0.5f) * Math.Max(s.x, Math.Max(s.y, s.z));
				float b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - r * r);
				if (disc < 0)
					continue;
				// For a ray that starts inside a sphere, t clamps to 0 and the hit is reported at
				// the origin. Unity's raycasts do not report a collider the ray starts inside.
				float t = Math.Max(0, -b - (float)Math.Sqrt(disc));
				if (-b + Math.Sqrt(disc) >= 0 && t <= maxDistance)
					hits.Add(new RaycastHit { point = origin + d * t, distance = t, collider = c });
			}
			return hits.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = string.Empty;
	}
}
