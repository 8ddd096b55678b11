// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, components,
// Transform): not the engine, only what the project's scripts call, so that they run in a plain
// .NET host. Messages (Awake, Start, Update, OnDestroy, ...) are delivered by reflection, as the
// engine does; a host program sends Start and Update itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Immediate here (Unity waits for the end of the frame); sends OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				obj.destroyed = true;
				obj.OnDestroyed();
			}
		}

		internal virtual void OnDestroyed()
		{
		}

		/// <summary>
		/// There are no scene loads here, so nothing is to be kept.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Does not clone: returns the registered prefab object itself, set active (which sends Awake).
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
			{
				go.SetActive(true);
			}
			return original;
		}
	}

	public sealed class GameObject : Object
	{
		static readonly List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				foreach (Component c in components.ToArray())
				{
					c.Wake();
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (active)
			{
				c.Wake();
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		/// <summary>
		/// Calls the named method, public or not, on every component that has it, with the value when
		/// the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				c.Receive(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return all.Find(go => go.name == name && go.active && !go.destroyed);
		}

		internal override void OnDestroyed()
		{
			foreach (Component c in components.ToArray())
			{
				Destroy(c);
			}
			all.Remove(this);
		}

		internal void Remove(Component c)
		{
			components.Remove(c);
		}
	}

	public class Component : Object
	{
		bool awoken;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Receive("Awake", null);
			}
		}

		internal void Receive(string methodName, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, flags | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		internal override void OnDestroyed()
		{
			Receive("OnDestroy", null);
			gameObject.Remove(this);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Transform parent { get; private set; }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (this.parent != null)
			{
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		/// <summary>
		/// A direct child by name, or null.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		public Transform[] bones = new Transform[0];
	}
}
