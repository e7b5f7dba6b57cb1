// Stand-in for the Unity engine's player loop: scenes built by the host (example/), the frame loop
// at 60 frames a second, the life cycle (Awake, Start, Update), Invoke, coroutines, Destroy,
// Instantiate and the touches handed in per frame. It draws nothing and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		private class Timed
		{
			public double due;
			public Action action;
			public Object owner;
		}

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<MonoBehaviour> _pendingAwake = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _routines = new List<Coroutine>();
		private static readonly List<Timed> _timed = new List<Timed>();
		private static readonly List<Action> _nextFrame = new List<Action>();
		private static readonly Queue<Touch[]> _input = new Queue<Touch[]>();
		private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<string, List<Object>> _resources = new Dictionary<string, List<Object>>();
		private static bool _building;
		private static bool _makingAssets;
		private static string _pendingScene;

		public static double Now { get; private set; }
		public static string CurrentScene { get; private set; }
		public static event Action<string> SceneLoaded;

		/// <summary>Clears every object, asset, scene, timer and tween.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToList())
				Kill(go);
			_objects.Clear();
			_behaviours.Clear();
			_pendingAwake.Clear();
			_routines.Clear();
			_timed.Clear();
			_nextFrame.Clear();
			_input.Clear();
			_scenes.Clear();
			_resources.Clear();
			_pendingScene = null;
			CurrentScene = null;
			SceneLoaded = null;
			Now = 0;
			Input.SetFrame(new Touch[0]);
			LeanTween.Clear();
		}

		public static void RegisterScene(string name, Action builder)
		{
			_scenes[name] = builder;
		}

		/// <summary>Objects made inside build are assets (prefabs): out of the scene, never awake.</summary>
		public static void MakeAssets(Action build)
		{
			_makingAssets = true;
			try {
				build();
			} finally {
				_makingAssets = false;
			}
		}

		public static void AddResource(string path, params Object[] assets)
		{
			if (!_resources.TryGetValue(path, out List<Object> list))
				_resources[path] = list = new List<Object>();
			list.AddRange(assets);
		}

		internal static IEnumerable<Object> Resource(string path)
		{
			return path != null && _resources.TryGetValue(path, out List<Object> list) ? list : Enumerable.Empty<Object>();
		}

		public static void LoadScene(string name)
		{
			_pendingScene = name;
		}

		/// <summary>The active scene objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects()
		{
			return _objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();
		}

		/// <summary>Hands in the touches of the next frames, one array a frame.</summary>
		public static void QueueTouches(params Touch[] touches)
		{
			_input.Enqueue(touches);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Runs the frames that the queued touches need.</summary>
		public static void RunInput()
		{
			while (_input.Count > 0)
				Step();
		}

		public static void Step()
		{
			if (_pendingScene != null)
				DoLoadScene();
			Input.SetFrame(_input.Count > 0 ? _input.Dequeue() : new Touch[0]);

			List<Action> events = _nextFrame.ToList();
			_nextFrame.Clear();
			foreach (Action a in events)
				a();

			// Only Start and Update are called here; Unity also calls OnEnable, FixedUpdate and
			// LateUpdate, which no behaviour gets in this stub.
			foreach (MonoBehaviour b in _behaviours.ToList()) {
				if (Alive(b) && b.awoken && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in _behaviours.ToList()) {
				if (Alive(b) && b.started)
					Call(b, "Update");
			}

			foreach (Timed t in _timed.Where(t => t.due <= Now + 1e-6).ToList()) {
				_timed.Remove(t);
				if (t.owner == null || !t.owner.destroyed)
					t.action();
			}
			foreach (Coroutine c in _routines.ToList()) {
				if (c.resumeAt <= Now + 1e-6)
					Advance(c);
			}
			LeanTween.Update();

			Now += Time.deltaTime;
		}

		internal static void NextFrame(Action action)
		{
			_nextFrame.Add(action);
		}

		private static bool Alive(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.go.activeInHierarchy;
		}

		private static void DoLoadScene()
		{
			string name = _pendingScene;
			_pendingScene = null;
			// A scene never registered throws here, while Unity logs an error and loads nothing.
			if (!_scenes.ContainsKey(name))
				throw new ArgumentException("no scene named " + name);
			foreach (GameObject go in _objects.ToList()) {
				if (!Kept(go))
					Kill(go);
			}
			CurrentScene = _scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			SceneLoaded?.Invoke(CurrentScene);
			_building = true;
			try {
				_scenes[name]();
			} finally {
				_building = false;
			}
			RunPendingAwakes();
		}

		private static bool Kept(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t._parent) {
				if (t.gameObject.kept)
					return true;
			}
			return false;
		}

		internal static void Register(GameObject go)
		{
			if (_makingAssets)
				go.isAsset = true;
			else
				_objects.Add(go);
		}

		internal static void Attach(GameObject go, Component component)
		{
			component.go = go;
			go.components.Add(component);
			if (component is MonoBehaviour b && !go.isAsset) {
				_behaviours.Add(b);
				_pendingAwake.Add(b);
				if (!_building)
					RunPendingAwakes();
			}
		}

		internal static void RunPendingAwakes()
		{
			if (_building)
				return;
			foreach (MonoBehaviour b in _pendingAwake.ToList()) {
				if (b.destroyed) {
					_pendingAwake.Remove(b);
				} else if (b.go.activeInHierarchy) {
					_pendingAwake.Remove(b);
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		internal static GameObject Find(string name)
		{
			return _objects.FirstOrDefault(go => go.name == name && !go.destroyed && go.activeInHierarchy);
		}

		// Runs a method by name, private ones and those of base classes too; null when absent.
		internal static object Call(object target, string method)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					try {
						return m.Invoke(target, null);
					} catch (TargetInvocationException e) {
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A behaviour without the method is passed over silently, unlike Unity's SendMessage,
		/// which by default logs an error when no component receives it.
		/// </summary>
		internal static void SendMessage(GameObject go, string method)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (!b.destroyed)
					Call(b, method);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			_timed.Add(new Timed { due = Now + time, owner = owner, action = () => Call(owner, method) });
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			_routines.Add(c);
			Advance(c);
			return c;
		}

		private static void Advance(Coroutine c)
		{
			if (c.owner.destroyed || !c.routine.MoveNext()) {
				_routines.Remove(c);
				return;
			}
			// Anything yielded other than WaitForSeconds, a nested coroutine included, resumes
			// after one frame here; Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = Now + (wait != null ? wait.seconds : Time.deltaTime);
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null)
				return;
			_timed.Add(new Timed { due = Now + t, action = () => Kill(obj) });
		}

		/// <summary>
		/// No OnDestroy or OnDisable is called, unlike Unity, which calls OnDestroy on each
		/// destroyed behaviour that was awoken.
		/// </summary>
		private static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList())
					Kill(child.gameObject);
				foreach (Component c in go.components.ToList())
					Kill(c);
				go.destroyed = true;
				go.transform.SetParentKeepLocal(null);
				_objects.Remove(go);
			} else if (obj is Component c) {
				c.destroyed = true;
				if (!(c is Transform))
					c.go.components.Remove(c);
				if (c is MonoBehaviour b) {
					_behaviours.Remove(b);
					_routines.RemoveAll(r => r.owner == b);
				}
			} else {
				obj.destroyed = true;
			}
		}

		/// <summary>Clones the whole hierarchy, then points references into the original at the copy.</summary>
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			bool building = _building;
			_building = true;
			GameObject root = Clone(original, null, map, copies);
			root.name = original.name + "(Clone)";
			foreach (Component copy in copies) {
				copy.OnCloned();
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(copy);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) {
							f.SetValue(copy, mapped);
						} else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
							Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
							for (int i = 0; i < array.Length; i++) {
								object item = array.GetValue(i);
								fresh.SetValue(item is Object io && map.TryGetValue(io, out Object m) ? m : item, i);
							}
							f.SetValue(copy, fresh);
						}
					}
				}
			}
			_building = building;
			RunPendingAwakes();
			return root;
		}

		private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			copy.transform.SetParentKeepLocal(parent);
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component cc = (Component)c.ShallowCopy();
				if (cc is MonoBehaviour mb) {
					mb.awoken = false;
					mb.started = false;
				}
				map[c] = cc;
				copies.Add(cc);
				Attach(copy, cc);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map, copies);
			return copy;
		}
	}
}
