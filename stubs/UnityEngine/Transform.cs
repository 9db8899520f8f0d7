// Stand-in for the Unity engine: position and place in the hierarchy. Plain: a child's position
// is its parent's position plus its local position; rotations and scales do not compose.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
		}

		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				DetachFromParent();
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
				}
				position = world;
			}
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		internal void DetachFromParent()
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
				m_parent = null;
			}
		}

		internal string GetPath()
		{
			return m_parent == null ? name : m_parent.GetPath() + "/" + name;
		}
	}
}
