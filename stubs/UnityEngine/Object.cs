// Stand-in for the Unity engine: a plain tree of objects and components that sends the engine's
// messages, so that the game's scripts run without Unity. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static T[] FindObjectsOfType<T>() where T : Object =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		/// <summary>
		/// Copies the original's object with its components and children; fields that point inside
		/// the copied tree point at the copy's counterparts.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = Copy(source, map);
			foreach (var o in map.Values)
				Remap(o, map);
			copy.name = source.name + "(Clone)";
			copy.Change(() => copy.transform.parent = parent, true);
			return (T)map[original];
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
		{
			var c = (GameObject)g.MemberwiseClone();
			map[g] = c;
			c.components = g.components.Select(k => (Component)(map[k] = (Object)k.MemberwiseClone())).ToList();
			foreach (var b in c.components.OfType<MonoBehaviour>())
				b.awoken = false;
			((Transform)map[g.transform]).children = g.transform.children.Select(t => (Transform)map[Copy(t.gameObject, map).transform]).ToList();
			GameObject.all.Add(c);
			return c;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			Object Map(Object x) => x is not null && map.TryGetValue(x, out var y) ? y : x;
			for (var t = o.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(o) is Object[] array)
					{
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++)
							array[i] = Map(array[i]);
						f.SetValue(o, array);
					}
					else if (f.GetValue(o) is Object value)
						f.SetValue(o, Map(value));
				}
		}

		/// <summary>
		/// Destruction happens at once here, without OnDisable or OnDestroy, and only a GameObject
		/// is accepted. Unity delays destruction to the end of the frame, sends those messages, and
		/// accepts components too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var g = (GameObject)obj;
			g.transform.parent = null;
			foreach (var t in g.transform.GetComponentsInChildren<Transform>(true))
			{
				GameObject.all.Remove(t.gameObject);
				t.gameObject.destroyed = true;
				t.gameObject.components.ForEach(c => c.destroyed = true);
			}
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, whereas Unity gives a plain GameObject a
			// Transform.
			transform = AddComponent<RectTransform>();
			all.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value != activeSelf)
				Change(() => activeSelf = value, false);
		}

		/// <summary>
		/// Makes a change and sends OnDisable, Awake and OnEnable to the behaviours below this object
		/// whose activity it changed; a fresh copy had none active before.
		/// </summary>
		internal void Change(Action change, bool fresh)
		{
			var before = fresh ? new MonoBehaviour[0] : transform.GetComponentsInChildren<MonoBehaviour>(false);
			change();
			var after = transform.GetComponentsInChildren<MonoBehaviour>(false);
			foreach (var b in before.Except(after))
				Send(b, "OnDisable");
			foreach (var b in after.Except(before))
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				Send(b, "OnEnable");
			}
		}

		static void Send(MonoBehaviour b, string message) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

		/// <summary>
		/// No message is sent here, unlike Unity, which calls Awake and OnEnable on a new behaviour
		/// when its object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are searched here, unlike Unity's parameterless
		/// GetComponentInChildren, which only returns components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() => transform.GetComponentsInChildren<T>(true).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive) => Walk(transform, includeInactive).OfType<T>().ToArray();

		static IEnumerable<Component> Walk(Transform t, bool includeInactive) =>
			includeInactive || t.gameObject.activeInHierarchy
				? t.gameObject.components.Concat(t.children.SelectMany(c => Walk(c, includeInactive)))
				: Enumerable.Empty<Component>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
