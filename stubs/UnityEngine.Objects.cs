// Stand-in for the Unity engine (namespace UnityEngine): objects, components, transforms and
// behaviours, only the members that the game calls. It draws nothing; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		/// <summary>A component's name is its object's.</summary>
		public string name {
			get { return this is Component c && c.go != null ? c.go.name : _name; }
			set {
				if (this is Component c && c.go != null)
					c.go.name = value;
				else
					_name = value;
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// The original is cast to GameObject, so passing a component throws
			// InvalidCastException, where Unity clones the component's object and returns the
			// copy's matching component.
			return (T)(Object)Engine.Instantiate((GameObject)(Object)original);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool kept;
		private readonly Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			Engine.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy {
			get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelfFlag = value;
			if (value)
				Engine.RunPendingAwakes();
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t && !c.destroyed)
					return t;
			}
			return default(T);
		}

		/// <summary>
		/// No active check is made, so components on inactive objects are found, which Unity skips
		/// unless told to include inactive ones.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in _transform.children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Engine.Attach(this, component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		// Called on a copy made by Instantiate, before references are pointed at the copy's parts.
		internal virtual void OnCloned()
		{
		}
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private Vector3 _eulerAngles;

		public Vector3 eulerAngles {
			get { return _eulerAngles; }
			set { _eulerAngles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}

		public Vector3 position {
			// Only the parents' positions are added, so their scale and rotation, which Unity
			// applies, have no effect on the world position.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				SetParentKeepLocal(value);
				position = world;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for (Transform p = _parent; p != null; p = p._parent)
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public void Rotate(Vector3 angles)
		{
			eulerAngles += angles;
		}

		public Transform Find(string name)
		{
			// Only a direct child whose name equals the whole string matches; a path such as
			// "a/b", which Unity walks down, finds nothing here.
			foreach (Transform child in children) {
				if (child.gameObject.name == name && !child.destroyed)
					return child;
			}
			return null;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal double resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
