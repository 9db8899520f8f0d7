/*
 * Drives the garage scene by hand. The constructor resets the engine, points PlayerPrefs at the
 * file, clears touches, builds the scene and steps one frame. Run reads one command per line, and
 * each command sets input state or sends a message to the object found at a path; then exactly one
 * frame is stepped. Frame clears the typed text and ages the single touch, so whatever a command
 * sets is seen by the next step. Object commands require the found object to be active in the
 * hierarchy and set UICamera.current from the UI root first.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Unity's part: builds the scene, runs its frames and delivers the player's input, one typed
/// command at a time, each followed by a frame. Paths name objects from any object's name down
/// its children; a number picks the child at that index, for entries that share a name.
/// </summary>
public class Session
{
	/// <summary>
	/// Seconds per frame. Every Frame steps by this, and wait divides its seconds by it.
	/// </summary>
	public const float FRAME_TIME = 0.05f;

	/// <summary>
	/// The roots returned by GarageScene.Build: UI Root at index 0, then World.
	/// </summary>
	GameObject[] m_roots;

	/// <summary>
	/// PlayerPrefs are read from and saved to prefsPath.
	/// </summary>
	public Session(string prefsPath)
	{
		Engine.Reset();
		// The prefs path is set before the scene is built and before the first frame.
		PlayerPrefs.path = prefsPath;
		Input.touches = new Touch[0];
		m_roots = GarageScene.Build();
		Frame();
	}

	/// <summary>
	/// Runs one command and returns what it prints.
	/// </summary>
	public string Run(string line)
	{
		// Splits on spaces and drops empty entries; a blank line returns nothing and steps no
		// frame.
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return string.Empty;
		}
		// The trimmed whole line is passed along so that type keeps the spacing inside its text.
		string output = Command(words[0], words, line.Trim());
		Frame();
		return output;
	}

	/// <summary>
	/// What Unity does when the player leaves: OnApplicationQuit, then PlayerPrefs are saved.
	/// </summary>
	public void Quit()
	{
		Engine.Quit();
	}

	string Command(string command, string[] words, string line)
	{
		switch (command)
		{
			case "type":
				// The command word is "type", so the trimmed line starts with those four
				// characters and Substring(4) leaves only the text. A newline is appended, and
				// Frame clears the text after one step.
				Input.inputString = line.Substring(4).Trim() + "\n";
				return string.Empty;
			case "wait":
				// The loop steps one frame fewer than requested, because Run steps one more. For
				// example, wait 1 gives round(1 / 0.05) = 20, the loop steps 19, and Run's frame
				// makes 20; wait 0.05 steps only Run's frame.
				for (int frames = (int)Math.Round(Number(words, 1) / FRAME_TIME); frames > 1; frames--)
				{
					Frame();
				}
				return string.Empty;
			case "touch":
				// Missing coordinates read as 0 through Number.
				SetTouch(new Vector2(Number(words, 1), Number(words, 2)));
				return string.Empty;
			case "untouch":
				EndTouch();
				return string.Empty;
			case "show":
				return Show(words.Length > 1 ? words[1] : null);
		}
		if (command != "click" && command != "press" && command != "release" && command != "drag" && command != "send")
		{
			return "unknown command: " + command + "\n";
		}
		GameObject go = words.Length > 1 ? Find(words[1]) : null;
		if (go == null || !go.activeInHierarchy)
		{
			return "no active object at " + (words.Length > 1 ? words[1] : "(no path)") + "\n";
		}
		// Set before each message, so UI code reading UICamera.current sees the camera under UI
		// Root.
		UICamera.current = m_roots[0].GetComponentInChildren<UICamera>();
		switch (command)
		{
			case "click":
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "press":
				UICamera.currentTouch.pos = new Vector2(Number(words, 2), Number(words, 3));
				SetTouch(UICamera.currentTouch.pos);
				go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				break;
			case "release":
				EndTouch();
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				break;
			case "drag":
				Vector2 delta = new Vector2(Number(words, 2), Number(words, 3));
				// With x and y after the delta, the touch moves to that absolute point; otherwise
				// it moves by the delta. From (100, 100), "drag path 10 0" gives (110, 100).
				UICamera.currentTouch.pos = words.Length > 5 ? new Vector2(Number(words, 4), Number(words, 5)) : UICamera.currentTouch.pos + delta;
				SetTouch(UICamera.currentTouch.pos);
				go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
				break;
			case "send":
				return Send(go, words);
		}
		return string.Empty;
	}

	/// <summary>
	/// As a button wired to the method would call it; the argument is read as the method's
	/// parameter type.
	/// </summary>
	string Send(GameObject go, string[] words)
	{
		if (words.Length < 3)
		{
			return "send needs a method\n";
		}
		if (words.Length < 4)
		{
			try
			{
				// With no argument, the message must find a receiver; the catch turns
				// MissingMethodException into a printed line.
				go.SendMessage(words[2], SendMessageOptions.RequireReceiver);
			}
			catch (MissingMethodException)
			{
				return "no method " + words[2] + " on " + words[1] + "\n";
			}
			return string.Empty;
		}
		// The parameter type comes from the first matching method found across all of the object's
		// scripts. For example, "0.5" becomes a float for a float parameter, and the message then
		// goes to every receiver.
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.Name == words[2] && method.GetParameters().Length == 1)
				{
					go.SendMessage(words[2], Convert.ChangeType(words[3], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture), SendMessageOptions.DontRequireReceiver);
					return string.Empty;
				}
			}
		}
		return "no method " + words[2] + " with one parameter on " + words[1] + "\n";
	}

	static float Number(string[] words, int index)
	{
		// A missing word reads as 0, but a word that is not a number throws FormatException.
		return index < words.Length ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
	}

	/// <summary>
	/// One finger: it begins, moves, and after untouch is reported as ended for one frame.
	/// </summary>
	static void SetTouch(Vector2 position)
	{
		// With no current touch the phase is Began; otherwise it is Moved, with the delta taken
		// from the old position. From (100, 100) to (110, 120), the delta is (10, 20).
		Touch touch = new Touch();
		touch.position = position;
		touch.phase = TouchPhase.Began;
		if (Input.touchCount > 0)
		{
			touch.deltaPosition = new Vector2(position.x - Input.GetTouch(0).position.x, position.y - Input.GetTouch(0).position.y);
			touch.phase = TouchPhase.Moved;
		}
		Input.touches = new Touch[] { touch };
	}

	static void EndTouch()
	{
		if (Input.touchCount > 0)
		{
			// The touch is only marked Ended here; Frame removes it after the next step.
			Input.touches[0].phase = TouchPhase.Ended;
			Input.touches[0].deltaPosition = Vector2.zero;
		}
	}

	void Frame()
	{
		// The step sees the input first; then typed text is cleared and the touch turns Stationary
		// with no delta, or is removed once it has ended.
		Engine.Step(FRAME_TIME);
		Input.inputString = string.Empty;
		if (Input.touchCount > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Ended)
			{
				Input.touches = new Touch[0];
			}
			else
			{
				Input.touches[0].phase = TouchPhase.Stationary;
				Input.touches[0].deltaPosition = Vector2.zero;
			}
		}
	}

	GameObject Find(string path)
	{
		// The first segment is found by name with GameObject.Find. A segment that parses as an
		// integer picks the child at that index, and null if it is out of range. Any other segment
		// picks the first child with that name. For example, "UI Root/Garage/Slots/2" reaches
		// Slot2.
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]);
		for (int i = 1; go != null && i < names.Length; i++)
		{
			Transform t = go.transform;
			go = null;
			int index;
			if (int.TryParse(names[i], out index))
			{
				go = index < t.childCount ? t.GetChild(index).gameObject : null;
				continue;
			}
			for (int c = 0; c < t.childCount && go == null; c++)
			{
				if (t.GetChild(c).name == names[i])
				{
					go = t.GetChild(c).gameObject;
				}
			}
		}
		return go;
	}

	/// <summary>
	/// The screen as text: under path (or everywhere), one line for each active object that shows
	/// something.
	/// </summary>
	string Show(string path)
	{
		StringBuilder output = new StringBuilder();
		if (path == null)
		{
			foreach (GameObject root in m_roots)
			{
				Show(output, root.transform, root.name);
			}
		}
		else if (Find(path) == null)
		{
			return "no object at " + path + "\n";
		}
		else
		{
			Show(output, Find(path).transform, path);
		}
		return output.ToString();
	}

	/// <summary>
	/// Skips any object that is not activeSelf, together with its whole subtree. A child whose name
	/// is shared with a sibling is written by its index, which Find reads back as an index; two
	/// children named "Grid" would print as ".../0" and ".../1".
	/// </summary>
	static void Show(StringBuilder output, Transform t, string path)
	{
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		string description = Describe(t.gameObject);
		if (description.Length > 0)
		{
			output.Append(path).Append(':').Append(description).Append('\n');
		}
		for (int i = 0; i < t.childCount; i++)
		{
			string name = t.GetChild(i).name;
			bool shared = false;
			for (int c = 0; c < t.childCount; c++)
			{
				shared |= c != i && t.GetChild(c).name == name;
			}
			Show(output, t.GetChild(i), path + "/" + (shared ? i.ToString() : name));
		}
	}

	/// <summary>
	/// Builds the text from each widget the object carries. A label prints only when enabled,
	/// visible and non-empty, and a sprite only when enabled, visible and named. A texture prints
	/// its name, and a slider prints its value with two decimals. A core prints its skin and
	/// colours, and any other BotComponent prints "part". For example, a white slider at 0.5 prints
	/// " bar 0.50".
	/// </summary>
	static string Describe(GameObject go)
	{
		StringBuilder text = new StringBuilder();
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && label.alpha > 0 && label.text.Length > 0)
		{
			text.Append(" \"").Append(label.text).Append('"').Append(Tint(label.color));
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && sprite.alpha > 0 && sprite.spriteName.Length > 0)
		{
			text.Append(" sprite ").Append(sprite.spriteName).Append(Tint(sprite.color));
		}
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null)
		{
			text.Append(" texture ").Append(texture.mainTexture.name);
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null)
		{
			text.Append(" bar ").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture)).Append(Tint(slider.foregroundWidget.color));
		}
		if (go.GetComponent<UIButton>() != null)
		{
			text.Append(" button").Append(sprite != null ? Tint(sprite.color) : string.Empty);
		}
		BotCore core = go.GetComponent<BotCore>();
		if (core != null)
		{
			text.Append(" core, skin ").Append(core.skin).Append(", colours");
			foreach (Color color in core.colors)
			{
				text.Append(' ').Append(color);
			}
		}
		else if (go.GetComponent<BotComponent>() != null)
		{
			text.Append(" part");
		}
		return text.ToString();
	}

	static string Tint(Color color)
	{
		// Opaque white prints nothing, so only tinted or transparent colours appear in the output.
		return color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? string.Empty : " " + color;
	}
}
