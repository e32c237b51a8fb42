// Stand-in for the Unity engine (4.x API), which can't be had here: only the members that the game calls, plus
// the host's own part in one class (Host) that registers and loads levels, runs frames and records what is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static HashSet<GameObject> destroying = new HashSet<GameObject>();
		internal static string pendingLoad;
		static bool loading;
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		internal static Vector2? click;
		public static string Level { get; private set; }
		public static List<string> Lines = new List<string>();
		public static List<(string text, Rect rect, float angle)> Drawn = new List<(string, Rect, float)>();

		public static void Register(string name, Action build) => levels.Add((name, build));
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void Click(float x, float y) => click = new Vector2(x, y);

		// A prefab: an object kept out of the scene, only for Instantiate.
		public static GameObject Prefab(GameObject g) { objects.Remove(g); return g; }

		// A new game: nothing left from a former one, not even the stored preferences.
		public static void Boot(string level)
		{
			objects.Clear();
			touching.Clear();
			Lines.Clear();
			PlayerPrefs.values.Clear();
			Input.axes.Clear();
			ChartboostSDK.Chartboost.cached.Clear();
			pendingLoad = null;
			Load(level);
		}

		static void Load(string name)
		{
			destroying.UnionWith(objects.Where(g => !g.root.kept));
			Flush();
			int first = objects.Count;
			loading = true;
			levels.First(l => l.name == name).build();
			loading = false;
			Level = name;
			foreach (GameObject g in objects.Skip(first).ToList())
				Wake(g);
			Flush();
		}

		internal static void Wake(GameObject g)
		{
			if (loading)
				return;
			foreach (MonoBehaviour m in g.GetComponentsInChildren<MonoBehaviour>())
				if (!m.awoken && m.gameObject.activeInHierarchy)
				{
					m.awoken = true;
					Call(m, "Awake");
				}
		}

		static void Call(MonoBehaviour m, string method, params object[] args)
		{
			MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null || !m.gameObject.activeInHierarchy)
				return;
			try { info.Invoke(m, args); }
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + m.GetType().Name + "." + method + ")");
			}
		}

		static List<MonoBehaviour> Live() => Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(m => m.awoken).ToList();

		/// <summary>
		/// OnGUI runs once per behaviour each frame here, while the engine calls it several times a
		/// frame, once per GUI event; trigger enters here also need no Rigidbody on either
		/// collider, which the engine requires.
		/// </summary>
		public static void Frame()
		{
			foreach (MonoBehaviour m in Live().Where(m => !m.started))
			{
				m.started = true;
				Call(m, "Start");
			}
			SphereCollider[] colliders = Object.FindObjectsOfType(typeof(SphereCollider)).Cast<SphereCollider>().ToArray();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
						Call(m, "OnTriggerEnter", b);
					foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
						Call(m, "OnTriggerEnter", a);
				}
			touching = now;
			foreach (MonoBehaviour m in Live().Where(m => m.started))
				Call(m, "Update");
			GUI.matrix = Matrix4x4.identity;
			Drawn.Clear();
			foreach (MonoBehaviour m in Live().Where(m => m.started))
				Call(m, "OnGUI");
			click = null;
			Flush();
			if (pendingLoad != null)
			{
				string level = pendingLoad;
				pendingLoad = null;
				Load(level);
			}
		}

		static void Flush()
		{
			foreach (GameObject d in destroying)
				objects.RemoveAll(g => g.Under(d));
			destroying.Clear();
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference counts as false here; the engine also treats a destroyed object as
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Takes only a GameObject and copies its components but not its children, unlike the
			// engine, which accepts any object and clones the whole hierarchy.
			GameObject g = (GameObject)original, copy = new GameObject(g.name + "(Clone)") { tag = g.tag, layer = g.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.components.Add(clone);
			}
			Host.Wake(copy);
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Only GameObjects are removed; a component passed here stays, while the engine would
			// destroy it.
			if (o is GameObject g)
				Host.destroying.Add(g);
		}

		/// <summary>
		/// Takes only a GameObject, unlike the engine, which also accepts a component and keeps
		/// that component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

		public static Object[] FindObjectsOfType(Type type) =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
		internal bool Under(GameObject g) => this == g || (transform.parent != null && transform.parent.gameObject.Under(g));
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Includes components on inactive objects, which the engine's GetComponentsInChildren
		/// leaves out by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => Host.objects.Where(g => g.Under(this)).SelectMany(g => g.components.OfType<T>()).ToArray();
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => ((N.Vector3)this).Length();
		public Vector3 normalized => N.Vector3.Normalize(this);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
		public static Vector3 operator *(Vector3 a, float f) => (N.Vector3)a * f;
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		const float Rad = MathF.PI / 180;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		// Z, then X, then Y, as the engine turns.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		internal static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		public static Quaternion LookRotation(Vector3 forward) =>
			Euler(-MathF.Asin(forward.normalized.y) / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		static float Degrees(float radians) => (radians / Rad % 360 + 360) % 360;
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 m;
		internal static Matrix4x4 identity => new Matrix4x4 { m = N.Matrix4x4.Identity };
		public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) =>
			new Matrix4x4 { m = N.Matrix4x4.CreateScale(s) * N.Matrix4x4.CreateFromQuaternion(r.q) * N.Matrix4x4.CreateTranslation(t) };
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

		// A critically damped spring that takes the shorter way round.
		public static float SmoothDampAngle(float current, float target, ref float velocity, float smoothTime)
		{
			float omega = 2f / smoothTime, change = current - (current + ((target - current) % 360 + 540) % 360 - 180);
			float temp = (velocity + omega * change) * Time.deltaTime, decay = MathF.Exp(-omega * Time.deltaTime);
			velocity = (velocity - omega * temp) * decay;
			return current - change + (change + temp) * decay;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int seed { set => random = new System.Random(value); }
		public static int Range(int min, int max) => random.Next(min, max);
		public static Quaternion rotation => Quaternion.Euler(random.Next(360), random.Next(360), random.Next(360));
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/60 s, where the engine gives the real duration of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 320 by 480 until the host sets it, instead of the device's screen size.
		/// </summary>
		public static int width { get; internal set; } = 320;
		public static int height { get; internal set; } = 480;
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always false, as loading happens inside Host.Frame.
		/// </summary>
		public static bool isLoadingLevel => false;
		public static int loadedLevel => Host.levels.FindIndex(l => l.name == Host.Level);
		public static void LoadLevel(string name) => Host.pendingLoad = name;
		public static void LoadLevel(int index) => Host.pendingLoad = Host.levels[index].name;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and cleared by Host.Boot, where the engine stores preferences on
		/// disk across runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// Gives the set value at once and 0 for an unknown axis, where the engine smooths keyboard
		/// axes and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Lines.Add(message.ToString());
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		/// <summary>
		/// Logs the clip's name; nothing is played.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("sound " + clip.name);
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		// The nearest sphere of the mask's layers that the ray enters within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = maxDistance };
			bool found = false;
			// Only sphere colliders can be hit.
			foreach (SphereCollider s in Object.FindObjectsOfType(typeof(SphereCollider)).Cast<SphereCollider>().Where(s => (layerMask >> s.gameObject.layer & 1) == 1))
			{
				N.Vector3 o = origin - s.transform.position, d = direction.normalized;
				float b = N.Vector3.Dot(o, d), t = -b - MathF.Sqrt(b * b - o.LengthSquared() + s.radius * s.radius);
				if (t >= 0 && t <= hit.distance)
				{
					hit.distance = t;
					found = true;
				}
			}
			return found;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x:0}, {y:0}, {width:0}, {height:0})";
	}

	public struct Color
	{
		public float r, g, b;
		public static readonly Color green = new Color { g = 1 }, red = new Color { r = 1 }, yellow = new Color { r = 1, g = 1 };
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUISkin { }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// Draws are recorded for the host in screen space, through the matrix and the open group.
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		internal static Vector2 group;

		static Rect Draw(Rect r, string text)
		{
			N.Vector2 a = N.Vector2.Transform(new N.Vector2(group.x + r.x, group.y + r.y), matrix.m);
			N.Vector2 b = N.Vector2.Transform(new N.Vector2(group.x + r.x + r.width, group.y + r.y + r.height), matrix.m);
			Rect screen = new Rect(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
			Host.Drawn.Add((text, screen, MathF.Atan2(matrix.m.M12, matrix.m.M11) * 180 / MathF.PI));
			return screen;
		}

		// True once, for the first button under the pending click.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// An empty caption is recorded as the style's name so text-less buttons can be found;
			// the engine would show no text.
			Rect s = Draw(position, text == "" ? style.name : text);
			if (!(Host.click is Vector2 c) || c.x < s.x || c.y < s.y || c.x > s.x + s.width || c.y > s.y + s.height)
				return false;
			Host.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) => Draw(position, text);
		public static void Label(Rect position, Texture image) => Draw(position, image.name);
		public static void DrawTexture(Rect position, Texture image) => Draw(position, image.name);
		public static void BeginGroup(Rect position) => group = new Vector2(position.x, position.y);
		public static void EndGroup() => group = new Vector2(0, 0);
	}

	public static class GUIUtility
	{
		// The pivot is taken in the group's space and the turn is made after the current matrix.
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			N.Vector3 p = new N.Vector3(GUI.group.x + pivot.x, GUI.group.y + pivot.y, 0);
			GUI.matrix.m = GUI.matrix.m * N.Matrix4x4.CreateTranslation(-p) * N.Matrix4x4.CreateRotationZ(angle * MathF.PI / 180) * N.Matrix4x4.CreateTranslation(p);
		}
	}
}
