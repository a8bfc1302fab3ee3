// Stand-in for Unity's engine core (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): a plain object tree with Unity's life cycle, run by Engine. No renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = source.CopyTree(null, copies);
			foreach (var pair in copies)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, copies);
			copy.name = source.name + "(Clone)";
			copy.SetActive(source.activeSelf);
			return (T)copies[original];
		}

		/// <summary>
		/// A GameObject is torn down at once, and anything else, such as a component, is left
		/// untouched; Unity would remove a component too, and destroys only after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.Kill();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}

		// Copies what Unity would serialize; references into the copied tree point at the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), copies));
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o) return copies.TryGetValue(o, out Object copy) ? copy : o;
			if (!(value is Array array)) return value;
			var result = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), copies), i);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform.owner = this;
			all.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		// Brings activeInHierarchy up to date here and below, with Awake/OnEnable/OnDisable as in Unity.
		internal void Refresh()
		{
			Transform up = transform.parent;
			bool now = activeSelf && !destroyed && (up == null || up.gameObject.activeInHierarchy);
			if (now == activeInHierarchy) return;
			activeInHierarchy = now;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (now) b.Activate(); else b.Deactivate();
			foreach (Transform child in transform.children.ToList()) child.gameObject.Refresh();
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		internal void Kill()
		{
			if (destroyed) return;
			SetActive(false);
			foreach (GameObject g in Tree().ToList())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
					if (b.awoken) b.Call("OnDestroy");
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				all.Remove(g);
			}
			transform.parent = null;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(name);
			copy.activeSelf = parent != null && activeSelf;
			copy.transform.parent = parent;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component c in components)
				copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform, copies);
			return copy;
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (activeInHierarchy) (c as MonoBehaviour)?.Activate();
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Reaches disabled scripts too, as in Unity; a method may take the value or no parameter.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			// A message that no script handles is dropped silently here, whereas Unity's default
			// RequireReceiver option logs an error for it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Receive(methodName, value);
		}

		/// <summary>
		/// The name is matched exactly, whereas Unity also accepts a path with slashes here.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform up;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				owner.Refresh();
			}
		}

		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only a direct child's exact name matches here, whereas Unity's Transform.Find also
		/// follows a path such as a/b.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Message methods are found by name whatever their access, as Unity does.
		MethodInfo Method(string name)
		{
			Type type = GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = found;
			}
			return found;
		}

		internal void Call(string name) => Receive(name, null);

		internal void Receive(string name, object value)
		{
			MethodInfo m = Method(name);
			try
			{
				m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled) Call("OnEnable");
		}

		internal void Deactivate()
		{
			if (awoken && enabled) Call("OnDisable");
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}
	}
}
