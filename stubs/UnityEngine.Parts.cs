// Stand-in for the Unity engine's components and services (namespaces UnityEngine and
// UnityEngine.SceneManagement): renderers, text, particles, audio, animator, camera, input, time,
// resources and the application folder. They hold their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material _material;

		public Material material {
			get { return _material ?? (_material = new Material()); }
		}

		/// <summary>Centred on the object: the sprite's size (1x1 when blank) times the scale.</summary>
		public Bounds bounds {
			get {
				SpriteRenderer sr = this as SpriteRenderer;
				Vector2 size = sr != null && sr.sprite != null ? sr.sprite.size : new Vector2(1, 1);
				// Rotation is ignored, so a turned sprite keeps its unturned width and height,
				// where Unity widens the box to enclose it.
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
			}
		}

		internal override void OnCloned()
		{
			if (_material != null)
				_material = new Material { color = _material.color };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Sprite : Object
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public bool isPlaying;

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				p.isPlaying = true;
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				p.isPlaying = false;
		}

		private IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			yield return this;
			if (withChildren) {
				foreach (Transform child in transform.children) {
					ParticleSystem p = child.gameObject.GetComponent<ParticleSystem>();
					if (p != null) {
						foreach (ParticleSystem q in p.Systems(true))
							yield return q;
					}
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Plays nothing; it prints one line when it starts a clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float spatialBlend;
		public bool playOnAwake = true;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("audio: play " + (clip != null ? clip.name : "nothing"));
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	/// <summary>A trigger fires, on the next frame, the animation events registered for it.</summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, List<string>> _events = new Dictionary<string, List<string>>();
		private string _state = "";

		public void AddEvent(string trigger, string method)
		{
			if (!_events.ContainsKey(trigger))
				_events[trigger] = new List<string>();
			_events[trigger].Add(method);
		}

		public void SetTrigger(string name)
		{
			_state = name;
			if (_events.TryGetValue(name, out List<string> methods)) {
				foreach (string method in methods)
					Engine.NextFrame(() => { if (!destroyed) Engine.SendMessage(gameObject, method); });
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			// The layer is ignored and the state is just the last trigger set, so IsName matches a
			// trigger name, whereas Unity reports the controller's current state.
			return new AnimatorStateInfo { state = _state };
		}
	}

	/// <summary>Orthographic, size 4, on a 480x800 screen: the world spans x -2.4..2.4, y -4..4.</summary>
	public class Camera : Behaviour
	{
		public const float SCREEN_WIDTH = 480f;
		public const float SCREEN_HEIGHT = 800f;
		public float orthographicSize = 4f;

		public static Camera main {
			// The first enabled camera among the engine's objects is taken, with no check of the
			// MainCamera tag that Unity uses.
			get { return Engine.Objects().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		private float PixelsPerUnit { get { return SCREEN_HEIGHT / (2 * orthographicSize); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - SCREEN_WIDTH / 2) / PixelsPerUnit, c.y + (p.y - SCREEN_HEIGHT / 2) / PixelsPerUnit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + SCREEN_WIDTH / 2, (p.y - c.y) * PixelsPerUnit + SCREEN_HEIGHT / 2, p.z - c.z);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		private static Touch[] _touches = new Touch[0];
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition;

		internal static void SetFrame(Touch[] touches)
		{
			_touches = touches;
			if (touches.Length > 0)
				mousePosition = touches[0].position;
		}

		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }

		public static bool GetMouseButtonDown(int button)
		{
			// The button number is ignored and the first touch's Began phase counts as a press,
			// where Unity reads the given mouse button.
			return _touches.Length > 0 && _touches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return _touches.Length > 0 && _touches[0].phase == TouchPhase.Ended;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			// Always false here, unlike Unity, which reports real key presses.
			return false;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 regardless of timeScale, whereas Unity measures each frame and scales it
		/// by timeScale.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float timeScale = 1f;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Engine.Resource(path).OfType<T>().FirstOrDefault();
		}

		public static Object Load(string path)
		{
			return Engine.Resource(path).FirstOrDefault();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Engine.Resource(path).OfType<T>().ToArray();
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Application
	{
		/// <summary>PERSISTENT_DATA_PATH when set, else a folder under the home; made when missing.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public bool stretchWidth;
		public bool stretchHeight;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public class GUIContent
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the start of the next frame; names match without regard to case.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}
	}
}
