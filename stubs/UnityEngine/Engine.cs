// Stand-in for the Unity engine: the player loop that Unity runs and a host steps here. Not a
// Unity class; the host calls Step for each frame, Reset before it builds a new scene and Quit
// when it ends.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float time;
			public int frame;
		}

		static List<GameObject> s_objects = new List<GameObject>();
		static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static List<Object> s_destroyed = new List<Object>();
		static List<Pending> s_invokes = new List<Pending>();
		static List<Pending> s_coroutines = new List<Pending>();

		/// <summary>
		/// One frame: Start for scripts not yet started, Update, due Invoke calls and
		/// coroutines, then the objects destroyed during the frame go.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			MonoBehaviour[] scripts = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in scripts)
			{
				if (Runs(mb) && !mb.m_started)
				{
					mb.m_started = true;
					Call(mb, "Start", false, null);
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (Runs(mb) && mb.m_started)
				{
					Call(mb, "Update", false, null);
				}
			}
			foreach (Pending p in s_invokes.ToArray())
			{
				if (Due(p))
				{
					s_invokes.Remove(p);
					if (p.owner)
					{
						Call(p.owner, p.method, false, null);
					}
				}
			}
			foreach (Pending p in s_coroutines.ToArray())
			{
				if (!p.owner || !p.owner.gameObject.activeInHierarchy)
				{
					s_coroutines.Remove(p);
				}
				else if (Due(p))
				{
					s_coroutines.Remove(p);
					Resume(p);
				}
			}
			foreach (Object obj in s_destroyed.ToArray())
			{
				Object.DestroyImmediate(obj);
			}
			s_destroyed.Clear();
			s_behaviours.RemoveAll(mb => mb.m_destroyed);
			s_objects.RemoveAll(go => go.m_destroyed);
		}

		/// <summary>
		/// Destroys every object and forgets all pending calls and registered resources.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				Object.DestroyImmediate(go);
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_destroyed.Clear();
			s_invokes.Clear();
			s_coroutines.Clear();
			Resources.Clear();
			Application.loadedLevelName = null;
			Time.time = 0;
		}

		/// <summary>
		/// Sends OnApplicationQuit to every script and saves PlayerPrefs, as Unity does on exit.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb)
				{
					Call(mb, "OnApplicationQuit", false, null);
				}
			}
			PlayerPrefs.Save();
		}

		internal static IEnumerable<GameObject> Objects()
		{
			return s_objects.ToArray();
		}

		internal static void Register(Object obj)
		{
			if (obj is GameObject)
			{
				s_objects.Add((GameObject)obj);
			}
			else if (obj is MonoBehaviour)
			{
				MonoBehaviour mb = (MonoBehaviour)obj;
				mb.m_awoken = false;
				mb.m_started = false;
				s_behaviours.Add(mb);
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake", false, null);
			}
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour && go.activeInHierarchy)
				{
					Awake((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					AwakeAll(child.gameObject);
				}
			}
		}

		internal static void DestroyLater(Object obj)
		{
			s_destroyed.Add(obj);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			s_invokes.Add(new Pending { owner = owner, method = method, time = Time.time + delay, frame = Time.frameCount });
		}

		internal static void AddCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Resume(new Pending { owner = owner, routine = routine });
		}

		static void Resume(Pending p)
		{
			if (!p.routine.MoveNext())
			{
				return;
			}
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.time = Time.time + (wait != null ? wait.m_seconds : 0f);
			p.frame = Time.frameCount;
			s_coroutines.Add(p);
		}

		static bool Due(Pending p)
		{
			return Time.frameCount > p.frame && Time.time >= p.time - 0.0001f;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a method by name, private ones and those of base scripts too, and returns
		/// whether the script has one.
		/// </summary>
		internal static bool Call(MonoBehaviour target, string name, bool hasValue, object value)
		{
			MethodInfo method = Find(target.GetType(), name, hasValue, value);
			if (method == null && hasValue)
			{
				method = Find(target.GetType(), name, false, null);
			}
			if (method == null)
			{
				return false;
			}
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new object[] { value } : null, null);
			return true;
		}

		internal static object Invoke(MonoBehaviour target, string name)
		{
			return Find(target.GetType(), name, false, null).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static MethodInfo Find(System.Type type, string name, bool hasValue, object value)
		{
			for (System.Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();
					if (m.Name != name || p.Length != (hasValue ? 1 : 0))
					{
						continue;
					}
					if (!hasValue || (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
					{
						return m;
					}
				}
			}
			return null;
		}
	}
}
