// Stand-in for the Unity engine: a bit mask of layers, and the layer names the host declares.
namespace UnityEngine
{
	public struct LayerMask
	{
		static string[] s_names = new string[32];
		int m_mask;

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_mask;
		}

		public static implicit operator LayerMask(int mask)
		{
			LayerMask m = new LayerMask();
			m.m_mask = mask;
			return m;
		}

		/// <summary>
		/// -1 for a name no layer has.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(s_names, layerName);
		}

		/// <summary>
		/// Not a Unity call: the host names a layer, as Unity's project settings do.
		/// </summary>
		public static void SetLayerName(int layer, string layerName)
		{
			s_names[layer] = layerName;
		}
	}
}
