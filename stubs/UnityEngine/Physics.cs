// Stand-in for the Unity engine: rays along +z against the box colliders of active objects whose
// layer is in the mask, nearest first.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.Objects())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				Vector3 c = go.transform.position;
				Vector3 h = new Vector3(box.size.x / 2, box.size.y / 2, box.size.z / 2);
				// The ray's direction is ignored and taken as +z; Unity casts along it.
				float distance = c.z - h.z - ray.origin.z;
				if (System.Math.Abs(ray.origin.x - c.x) <= h.x && System.Math.Abs(ray.origin.y - c.y) <= h.y && distance >= 0 && distance <= maxDistance)
				{
					hits.Add(new RaycastHit { collider = box, distance = distance });
				}
			}
			// Nearest first here; Unity's RaycastAll gives hits in no set order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
