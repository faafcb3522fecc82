// A stand-in for the Unity engine, not Unity itself: the built-in components and services the
// game calls. Nothing is rendered and no sound plays: art and audio are blank placeholders with a
// name, and the GUI records what it was asked to draw.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }

		public Texture() { }

		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		int Index(int x, int y) { return Math.Max(0, Math.Min(height - 1, y)) * width + Math.Max(0, Math.Min(width - 1, x)); }

		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height) pixels[Index(x, y)] = color;
		}

		public void Apply() { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }

		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public class MeshRenderer : Component
	{
		public Material material { get; set; } = new Material();

		internal override void AfterClone()
		{
			base.AfterClone();
			material = new Material { color = material.color };
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
	}

	public class Light : Behaviour { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// Nothing simulates collisions here, so there is nothing to switch off.
		public static void IgnoreCollision(Collider a, Collider b) { }

		// Every enabled box collider of the scene that the segment crosses (slab test on the box
		// scaled by its transform).
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled) continue;
				Vector3 scale = box.transform.localScale;
				Vector3 c = box.transform.position + box.center;
				Vector3 half = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), Math.Abs(box.size.z * scale.z)) / 2f;
				float near = 0f, far = maxDistance;
				bool miss = false;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { c.x - half.x, c.y - half.y, c.z - half.z }, hi = { c.x + half.x, c.y + half.y, c.z + half.z };
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss) hits.Add(new RaycastHit { collider = box });
			}
			return hits.ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		static Camera current;

		// The scene's first camera, kept until it is destroyed.
		public static Camera main
		{
			get
			{
				if (current == null || !current.enabled)
				{
					Camera[] all = Object.FindObjectsOfType<Camera>();
					current = all.Length > 0 ? all[0] : null;
				}
				return current;
			}
		}

		float Scale { get { return Screen.height / 2f / orthographicSize; } }

		// One plain orthographic mapping: the point's offset along the camera's right and up axes,
		// scaled by orthographicSize, from the screen centre (y up); z is the depth along forward.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) * Scale, Screen.height / 2f + Vector3.Dot(d, transform.up) * Scale, Vector3.Dot(d, transform.forward));
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return transform.position + transform.right * ((s.x - Screen.width / 2f) / Scale) + transform.up * ((s.y - Screen.height / 2f) / Scale) + transform.forward * s.z;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HexBattle");

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		// No browser here: the address is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.Quit = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static bool down, held;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public FontStyle fontStyle;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		static void Record(string kind, Rect rect, string name)
		{
			Engine.drawing.Add(new Engine.Drawn { Kind = kind, Rect = rect, Name = name });
		}

		static string NameOf(Texture t) { return t == null ? "" : t.name; }

		// True for the first button drawn under this frame's click.
		public static bool Button(Rect rect, Texture image)
		{
			Record("Button", rect, NameOf(image));
			if (!Engine.clickPending || !rect.Contains(Engine.clickX, Engine.clickY)) return false;
			Engine.clickPending = false;
			return true;
		}

		public static void Label(Rect rect, Texture image) { Record("Label", rect, NameOf(image)); }

		public static void DrawTexture(Rect rect, Texture image) { Record("DrawTexture", rect, NameOf(image)); }

		public static void Box(Rect rect, Texture image) { Record("Box", rect, NameOf(image)); }

		public static void Box(Rect rect, string text) { Record("Box", rect, text); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}

namespace UnityEngine.UI
{
	// Nothing in the game uses a UI component; the namespace is all it names.
	public abstract class Graphic : Behaviour { }
}

namespace UnityEngine.PlayerLoop
{
	// Nothing in the game uses a player-loop type; the namespace is all it names.
	public struct Update { }
}
