using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds objects as a Unity scene file would hold them: children, components and the values of
/// their serialized fields.
/// </summary>
public static class SceneTools
{
	public const int UI_LAYER = 8;

	public static GameObject Child(GameObject parent, string name)
	{
		return Child(parent, name, Vector3.zero);
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name)
	{
		return Add<UILabel>(parent, name);
	}

	public static UISlider Bar(GameObject parent, string name)
	{
		UISlider bar = Add<UISlider>(parent, name);
		bar.foregroundWidget = Add<UISprite>(bar.gameObject, "Foreground");
		return bar;
	}

	/// <summary>
	/// A clickable sprite with a box collider on the UI layer.
	/// </summary>
	public static UIButton Button(GameObject parent, string name, Vector3 localPosition, Vector3 size)
	{
		GameObject go = Child(parent, name, localPosition);
		go.layer = UI_LAYER;
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>().size = size;
		return go.AddComponent<UIButton>();
	}

	/// <summary>
	/// Sets a serialized field, private ones too, as the scene loader does.
	/// </summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static UILabel[] Labels(GameObject parent, string prefix, int count)
	{
		UILabel[] labels = new UILabel[count];
		for (int i = 0; i < count; i++)
		{
			labels[i] = Label(parent, prefix + i);
		}
		return labels;
	}

	public static UISlider[] Bars(GameObject parent, string prefix, int count)
	{
		UISlider[] bars = new UISlider[count];
		for (int i = 0; i < count; i++)
		{
			bars[i] = Bar(parent, prefix + i);
		}
		return bars;
	}
}
