// Stand-in for the Unity engine: the base of every engine object. A destroyed object compares
// equal to null and tests false, as in Unity.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = string.Empty;
		internal bool m_destroyed;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public static implicit operator bool(Object obj)
		{
			return !IsNull(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals compares references only, so a destroyed object's Equals(null) is false here,
		/// unlike Unity, whose Equals agrees with ==.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.m_destroyed;
		}

		/// <summary>
		/// Deferred to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!IsNull(obj))
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			m_destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is Component ? ((Component)clone).transform : ((GameObject)clone).transform;
			t.position = position;
			t.eulerAngles = rotation.eulerAngles;
			return clone;
		}

		/// <summary>
		/// Clones the whole GameObject of original with every child and component. References
		/// inside the clone that pointed at parts of the original point at the cloned parts, and
		/// arrays and lists are copied. Returns the clone of original itself.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			CollectClones(source, map);
			foreach (Object clone in map.Values)
			{
				Repoint(clone, map);
			}
			GameObject root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			root.transform.DetachFromParent();
			foreach (Object clone in map.Values)
			{
				Engine.Register(clone);
			}
			if (root.activeInHierarchy)
			{
				Engine.AwakeAll(root);
			}
			return map[original];
		}

		static void CollectClones(GameObject go, Dictionary<Object, Object> map)
		{
			// MemberwiseClone copies every field, non-serialized ones too, unlike Unity, which
			// copies only serialized fields.
			map[go] = (Object)go.MemberwiseClone();
			foreach (Component c in go.m_components)
			{
				map[c] = (Object)c.MemberwiseClone();
			}
			foreach (Transform child in go.transform.m_children)
			{
				CollectClones(child.gameObject, map);
			}
		}

		static void Repoint(Object clone, Dictionary<Object, Object> map)
		{
			for (System.Type t = clone.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(clone);
					if (value is System.Array)
					{
						System.Array copy = (System.Array)((System.Array)value).Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							copy.SetValue(Mapped(copy.GetValue(i), map), i);
						}
						f.SetValue(clone, copy);
					}
					else if (value is IList && value.GetType().IsGenericType)
					{
						IList copy = (IList)System.Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value)
						{
							copy.Add(Mapped(item, map));
						}
						f.SetValue(clone, copy);
					}
					else if (value is Object)
					{
						f.SetValue(clone, Mapped(value, map));
					}
				}
			}
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			Object clone;
			if (value is Object && map.TryGetValue((Object)value, out clone))
			{
				return clone;
			}
			return value;
		}
	}
}
