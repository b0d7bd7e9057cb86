// Stand-in for the Unity engine: objects, components, behaviours and the scene's object list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

		/// <summary>Clones the whole object that original belongs to, with its children, placed and turned.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(map);
			foreach (var pair in map) if (pair.Value is Component c) c.RemapFields(map);
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.prefab = false;
			copy.Awaken();
			return map[original];
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		/// <summary>Host handle: a prefab stays out of the scene (no messages, physics or look-ups) and is only cloned.</summary>
		public bool prefab;
		bool selfActive = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			selfActive = value;
			if (value) Awaken();
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !prefab) c.Awaken();
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			return GetComponent(type) ?? transform.children.Select(t => t.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag no object carries, including one never defined, gives an empty array here,
			// whereas Unity throws for a tag that is not defined in the tag manager.
			return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}

		internal void Awaken()
		{
			if (prefab || !activeInHierarchy) return;
			foreach (var c in components.ToArray()) c.Awaken();
			foreach (var t in transform.children.ToArray()) t.gameObject.Awaken();
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			// The root clone keeps the source's name unchanged, whereas Unity appends "(Clone)" to
			// the name of the object Instantiate returns.
			var copy = new GameObject(name) { tag = tag, prefab = prefab, selfActive = selfActive };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (var c in components.Skip(1))
			{
				var cc = c.CloneInto(copy);
				map[c] = cc;
			}
			foreach (var t in transform.children)
				t.gameObject.CloneTree(map).transform.SetParentLocal(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)gameObject.GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		internal bool Alive { get { return this && gameObject && !gameObject.prefab && gameObject.activeInHierarchy && (!(this is Behaviour b) || b.enabled); } }

		internal void Awaken()
		{
			if (awoken) return;
			awoken = true;
			Engine.Send(this, "Awake", null);
		}

		internal Component CloneInto(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			owner.components.Add(copy);
			return copy;
		}

		internal void RemapFields(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(this) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(this, mapped);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so switching it sends no OnEnable or OnDisable, unlike Unity's
		/// enabled property, which does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Writes to standard error, whereas Unity's print logs to the Unity console the way
		/// Debug.Log does.
		/// </summary>
		public static void print(object message) { Console.Error.WriteLine(message); }
	}
}
