// Stand-in for the Unity engine: a named object in the scene holding a Transform and components.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		bool m_active = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add(t);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return (Transform)m_components[0]; }
		}

		public bool activeSelf
		{
			get { return m_active; }
		}

		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating an object wakes the scripts under it that have not had Awake yet.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			m_active = value;
			if (!wasActive && activeInHierarchy)
			{
				Engine.AwakeAll(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.m_gameObject = this;
			m_components.Add(component);
			Engine.Register(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && activeInHierarchy)
			{
				Engine.Awake(script);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_destroyed)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Searches this object and then its children, depth first, skipping inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in transform.m_children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every script of this object. A
		/// method with one parameter gets the value; one without parameters is called as well.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(methodName, true, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Deliver(methodName, false, null, options);
		}

		void Deliver(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour && !c.m_destroyed)
				{
					received |= Engine.Call((MonoBehaviour)c, methodName, hasValue, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				throw new System.MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names ending in that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects())
			{
				if (go.activeInHierarchy)
				{
					string path = go.transform.GetPath();
					if (path == name || path.EndsWith("/" + name))
					{
						return go;
					}
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.m_children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component c in m_components)
			{
				c.m_destroyed = true;
			}
			transform.DetachFromParent();
			base.DestroyNow();
		}
	}
}
