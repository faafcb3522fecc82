// A stand-in for the Unity engine, not Unity itself: the player loop (frames, Start/Update/
// LateUpdate/OnMouseOver/OnGUI, coroutines, deferred destroys), scene loading, and the mouse.
// The example and the tests drive it through Engine's public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// What OnGUI drew in one frame: its kind (Button, Label, DrawTexture, Box), its rectangle,
		// and its texture's name or its text.
		public sealed class Drawn
		{
			public string Kind;
			public Rect Rect;
			public string Name;
			public override string ToString() { return Kind + " " + Name + " (" + Rect.x + ", " + Rect.y + ", " + Rect.width + ", " + Rect.height + ")"; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		internal static List<Drawn> drawing = new List<Drawn>();
		internal static bool clickPending;
		internal static float clickX, clickY;
		static GameObject hovered;

		static int frameCount;
		public static bool Quit;
		public static bool Echo = true;
		public static readonly List<string> Log = new List<string>();
		public static List<Drawn> LastFrame = new List<Drawn>();

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// Forgets every object, scene, coroutine and input state, and sets the clock back to 0.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			coroutines.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			pendingScene = null;
			drawing = new List<Drawn>();
			LastFrame = new List<Drawn>();
			Log.Clear();
			clickPending = false;
			hovered = null;
			Input.down = Input.held = false;
			Time.time = 0f;
			frameCount = 0;
			Quit = false;
		}

		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		internal static void RequestScene(string name) { pendingScene = name; }

		public static void LoadNow(string name)
		{
			RequestScene(name);
			ChangeScene();
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			for (bool more = true; more;)
			{
				more = false;
				foreach (Component c in SceneComponents())
				{
					if (c.started || !(c is MonoBehaviour)) continue;
					c.started = true;
					more = true;
					// A Start that returns IEnumerator is only invoked here, so its body never
					// runs; Unity runs such a Start as a coroutine.
					Send(c, "Start");
				}
			}
			foreach (Component c in SceneComponents()) if (c.started) Send(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.owner.Alive) { co.done = true; continue; }
				if (frameCount >= co.resumeFrame && Time.time >= co.resumeTime) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in SceneComponents()) if (c.started) Send(c, "LateUpdate");
			if (hovered != null)
				foreach (Component c in hovered.components.ToArray()) if (c is MonoBehaviour && c.started) Send(c, "OnMouseOver");
			drawing = new List<Drawn>();
			foreach (Component c in SceneComponents()) if (c.started) Send(c, "OnGUI");
			LastFrame = drawing;
			clickPending = false;
			hovered = null;
			Input.down = false;
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
			{
				if (pending.Value > Time.time) continue;
				pendingDestroys.Remove(pending);
				DestroyNow(pending.Key);
			}
			ChangeScene();
		}

		public static void Wait(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end - 0.0001f && !Quit;) Frame();
		}

		// A click at a GUI point (y down): the first GUI.Button drawn under it in the click's frame
		// returns true; one more frame then shows what the click changed.
		public static void Click(float x, float y)
		{
			clickPending = true;
			clickX = x;
			clickY = y;
			Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
			Input.down = Input.held = true;
			Frame();
			Input.held = false;
			Frame();
		}

		// A click on the button whose texture has this name in the last frame, else on the scene
		// object of this name. False when neither is there.
		public static bool Click(string name)
		{
			foreach (Drawn d in LastFrame)
			{
				if (d.Kind != "Button" || d.Name != name) continue;
				Click(d.Rect.x + d.Rect.width / 2f, d.Rect.y + d.Rect.height / 2f);
				return true;
			}
			GameObject target = GameObject.Find(name);
			if (target == null) return false;
			Vector3 screen = Camera.main != null ? Camera.main.WorldToScreenPoint(target.transform.position) : Vector3.zero;
			Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
			Input.down = Input.held = true;
			hovered = target;
			Frame();
			Input.held = false;
			Frame();
			return true;
		}

		// Presses at one point, moves to the other over ten frames with the button held, and releases.
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Input.held = true;
			Input.down = true;
			for (int i = 0; i <= 10; i++)
			{
				Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 10f, Screen.height - (y1 + (y2 - y1) * i / 10f), 0f);
				Frame();
			}
			Input.held = false;
			Frame();
		}

		static List<Component> SceneComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed) continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			}
			return list;
		}

		internal static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return;
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				method = null;
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.ToString());
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.Log(e.ToString());
				return;
			}
			// Coroutines resume in the order they started waiting.
			coroutines.Remove(co);
			coroutines.Add(co);
			co.resumeFrame = frameCount + 1;
			co.resumeTime = 0f;
			if (co.routine.Current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
		}

		internal static void Destroy(Object o, float t)
		{
			if (ReferenceEquals(o, null)) return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else
			{
				o.destroyed = true;
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the components destroyed here, unlike Unity, which
		/// calls both.
		/// </summary>
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		static void ChangeScene()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.keepOnLoad && go.transform.parent == null) MarkDestroyed(go);
			pendingDestroys.Clear();
			build();
		}

		// Null public strings become "", null public lists and arrays empty, as the serializer leaves them.
		internal static void SerializerDefaults(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			foreach (Component c in made)
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
						else if (value is Array array) f.SetValue(c, array.Clone());
						else if (value is IList list && value.GetType().IsGenericType) f.SetValue(c, Activator.CreateInstance(value.GetType(), list));
					}
				}
			}
			foreach (Component c in made) Send(c, "Awake");
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)c.CloneShallow();
				cc.gameObject = copy;
				cc.AfterClone();
				copy.components.Add(cc);
				map[c] = cc;
				made.Add(cc);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, made);
			return copy;
		}
	}
}
