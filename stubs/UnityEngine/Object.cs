// Stand-in for the engine's object model (UnityEngine): objects, components, messages by name,
// activation, Instantiate, coroutines and the frame loop that the host drives. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in the engine.
		static bool Alive(Object o) => !(o is null) && !o.destroyed;

		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

		public static bool operator !=(Object a, Object b) => !(a == b);

		internal Object CloneRaw() => (Object)MemberwiseClone();

		/// <summary>
		/// Destruction happens at once here, where the engine defers it to the end of the frame.
		/// OnDestroy is never sent, so OnDisable is the last message a component gets.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.DestroyTree();
			}
			else if (obj is Component c && !c.destroyed)
			{
				if (c.gameObject.activeInHierarchy)
				{
					Component.Send(c, "OnDisable");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		/// <summary>
		/// Unlike the engine, the copy keeps the original's name with no (Clone) suffix. Fields are
		/// copied shallowly: only Object and Object[] fields that point into the copied tree are
		/// remapped, so lists and serializable class instances stay shared with the original, where
		/// the engine gives the copy its own.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = original.CloneTree(map);
			copy.activeSelf = false;
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out Object mapped))
						{
							f.SetValue(c, mapped);
						}
						else if (v is Object[] arr)
						{
							Array a = (Array)arr.Clone();
							for (int i = 0; i < a.Length; i++)
							{
								if (arr[i] is Object e && map.TryGetValue(e, out Object m))
								{
									a.SetValue(m, i);
								}
							}
							f.SetValue(c, a);
						}
					}
				}
			}
			copy.transform.SetParent(parent, worldPositionStays);
			copy.SetActive(true);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.Active<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform?.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				Propagate(!was);
			}
		}

		// Awake (once) and OnEnable, or OnDisable, for each component, then for the active children.
		void Propagate(bool on)
		{
			foreach (Component c in components.ToArray())
			{
				if (activeInHierarchy != on)
				{
					return;
				}
				Wake(c, on);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf && activeInHierarchy == on)
				{
					child.gameObject.Propagate(on);
				}
			}
		}

		static void Wake(Component c, bool on)
		{
			if (on && !c.awoken)
			{
				c.awoken = true;
				Component.Send(c, "Awake");
			}
			if (!c.destroyed)
			{
				Component.Send(c, on ? "OnEnable" : "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type t = f.FieldType;
				// The serializer gives every serialized field of a [Serializable] class an instance.
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null && t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsArray && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t))
				{
					f.SetValue(c, t.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t));
				}
			}
			if (c is Transform tr && transform != null)
			{
				tr.CopyFrom(transform);
				components.Remove(transform);
				transform = tr;
			}
			components.Add(c);
			if (activeInHierarchy)
			{
				Wake(c, true);
			}
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive objects are searched too, unlike the engine, which by default returns only
		/// components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found == null)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		// The components of type T on the objects that are active in the scene.
		internal static IEnumerable<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

		/// <summary>
		/// Only whole names match; the engine also reads a name containing '/' as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)CloneRaw();
			copy.components = new List<Component>();
			all.Add(copy);
			map[this] = copy;
			foreach (Component c in components)
			{
				Component cc = (Component)c.CloneRaw();
				cc.gameObject = copy;
				cc.awoken = cc.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform = (Transform)map[transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentT = null;
			foreach (Transform child in transform.children)
			{
				child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal void DestroyTree()
		{
			if (destroyed)
			{
				return;
			}
			SetActive(false);
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			transform.SetParent(null, false);
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			destroyed = true;
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		// Messages are found by name, private ones and those of base classes included.
		internal static void Send(Component c, string message)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (m != null)
				{
					m.Invoke(c, null);
					return;
				}
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// The yielded value is never read, so a routine resumes every frame even after yielding a
		/// wait the engine would honour. Nothing is returned where the engine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				EngineStandIn.routines.Add((this, routine, EngineStandIn.frame));
			}
		}
	}

	/// <summary>
	/// The host's handle on the stand-in (not engine API): it runs frames and clears the scene.
	/// </summary>
	public static class EngineStandIn
	{
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static int frame;

		public static void RunFrame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.Step();
			MonoBehaviour[] live = GameObject.Active<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Component.Send(b, "Start");
			}
			Each(live, "Update");
			foreach (var r in routines.ToArray())
			{
				if (r.frame < frame && (!r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()))
				{
					routines.Remove(r);
				}
			}
			GUI.drawn.Clear();
			Each(live, "OnGUI");
		}

		static void Each(MonoBehaviour[] live, string message)
		{
			foreach (MonoBehaviour b in live)
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					Component.Send(b, message);
				}
			}
		}

		public static void Clear()
		{
			foreach (GameObject g in GameObject.all.ToArray())
			{
				Object.Destroy(g);
			}
			routines.Clear();
		}
	}
}
