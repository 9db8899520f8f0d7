/*
 * Tests of the colour picker, the list widget and the hover strip. The two nested MonoBehaviours
 * are added to scene objects so that the messages those objects receive are written to lists the
 * tests then compare.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The colour picker and its random scheme, the list widget and the hover strip.
/// </summary>
public class PickerWidgetHoverTests
{
	/// <summary>
	/// Records the OnPress messages its object gets.
	/// </summary>
	class PressLog : MonoBehaviour
	{
		public List<bool> presses = new List<bool>();

		/// <summary>
		/// Receives true on press and false on release, so the list keeps the order of presses and
		/// releases this object got.
		/// </summary>
		void OnPress(bool pressed)
		{
			presses.Add(pressed);
		}
	}

	/// <summary>
	/// Records the list events that reach the garage's object.
	/// </summary>
	class ListEvents : MonoBehaviour
	{
		public List<string> events = new List<string>();

		/// <summary>
		/// Only SetPressed and SetDragging are recorded, each with the widget index it carries.
		/// </summary>
		void SetPressed(int index)
		{
			events.Add("SetPressed " + index);
		}

		void SetDragging(int index)
		{
			events.Add("SetDragging " + index);
		}
	}

	[Fact]
	public void ASwatchClickAfterASlotClickSavesAndPaintsThatSlotOnly()
	{
		string prefs = TestScene.NewPrefsFile();
		Session session = new Session(prefs);
		session.Run("click ColorPicker/Display1");
		// Clicking a display moves the pointer onto it and makes it the slot the next swatch
		// paints.
		Assert.Equal(GameObject.Find("ColorPicker/Display1").transform.position, GameObject.Find("ColorPicker/Pointer").transform.position);
		// The first swatch is red with alpha 0 in the table; it shows and paints opaque.
		session.Run("click ColorPicker/Table/0");
		string screen = session.Run("show ColorPicker");
		Assert.Contains("ColorPicker/Display0: button RGBA(0.00, 0.00, 0.00, 1.00)", screen);
		Assert.Contains("ColorPicker/Display1: button RGBA(1.00, 0.00, 0.00, 1.00)", screen);
		Assert.Contains("ColorPicker/Display2: button RGBA(0.00, 0.00, 0.00, 1.00)", screen);
		string core = "World/Display/Mouz_0: core, skin 0, colours RGBA(0.00, 0.00, 0.00, 1.00) RGBA(1.00, 0.00, 0.00, 1.00) RGBA(0.00, 0.00, 0.00, 1.00)";
		// Only slot 1 changes: slots 0 and 2 stay opaque black on screen and on the display core,
		// and a restart restores both exactly.
		Assert.Contains(core, session.Run("show World"));
		session.Quit();

		session = new Session(prefs);
		Assert.Equal(screen, session.Run("show ColorPicker"));
		Assert.Contains(core, session.Run("show World"));
	}

	[Fact]
	public void ARandomSchemeFillsSlotsZeroToTwoFromOneScheme()
	{
		Session session = TestScene.Start();
		// The core's colour array is read once before the loop, so each pass checks what the
		// scheme wrote into that same array.
		Color[] painted = GameObject.Find("World/Display").GetComponentInChildren<BotCore>().colors;
		HashSet<Color> firsts = new HashSet<Color>();
		// Repeated, as the scheme is chosen at random.
		for (int n = 0; n < 20; n++)
		{
			session.Run("send ColorPicker RandomScheme");
			firsts.Add(painted[0]);
			Assert.Contains(TestScene.Garage.botColors.ColorSchemes, scheme => scheme.Color1.Equals(painted[0]) && scheme.Color2.Equals(painted[1]) && scheme.Color3.Equals(painted[2]));
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(painted[i], GameKeys.GetCoreColor(i));
				Assert.Equal(painted[i], GameObject.Find("ColorPicker/Display" + i).GetComponent<UISprite>().color);
			}
		}
		// The set reaches the number of schemes only if the twenty picks produced every scheme's
		// first colour and those colours are all distinct.
		Assert.Equal(TestScene.Garage.botColors.ColorSchemes.Length, firsts.Count);
	}

	[Fact]
	public void AWidgetClickAndADragPast25ReachTheGarageWithTheWidgetsIndex()
	{
		Session session = TestScene.Start();
		session.Run("send Garage OnActivated");
		session.Run("send Garage SetSelectionType 2");
		ListEvents log = TestScene.Garage.gameObject.AddComponent<ListEvents>();
		// The weapon list's entry 1, the flamer, is the only one that fits slot 0.
		const string flamer = "Garage/Panel1/WeaponList/Grid/1";
		session.Run("press " + flamer + " 300 300");
		session.Run("drag " + flamer + " 25 0");
		session.Run("release " + flamer);
		session.Run("press " + flamer + " 300 300");
		session.Run("drag " + flamer + " 1 0");
		// A drag of exactly 25 followed by a release sends nothing. A new press with a 1-unit drag
		// sends nothing either.
		Assert.Empty(log.events);
		session.Run("drag " + flamer + " 30 0");
		session.Run("drag " + flamer + " 30 0");
		// At 31 units the drag passes the threshold and SetDragging 1 is sent once. The further 30
		// units do not send it again, and the release after the drag sends no SetPressed.
		Assert.Equal(new string[] { "SetDragging 1" }, log.events);
		Assert.Equal("Garage/DraggingIcon: sprite icon_flamer\n", session.Run("show Garage/DraggingIcon"));
		session.Run("release " + flamer);

		session.Run("click " + flamer);
		Assert.Equal(new string[] { "SetDragging 1", "SetPressed 1" }, log.events);
		// A plain click sends SetPressed 1 and leaves the flamer fitted in slot 0.
		Assert.Contains("World/Display/Mouz_0/Slot0/Flamer_0: part", session.Run("show World"));
	}

	[Fact]
	public void APressSlidingOverTwoButtonsPressesBothAndReleasesBothOnce()
	{
		Session session = TestScene.Start();
		PressLog[] logs = new PressLog[3];
		for (int i = 0; i < 3; i++)
		{
			logs[i] = GameObject.Find("Hover/Button" + i).AddComponent<PressLog>();
		}
		// Button0, the strip alone, Button2 twice, back into Button0.
		session.Run("press Hover -200 -1000");
		session.Run("drag Hover 88 0");
		session.Run("drag Hover 312 0");
		session.Run("drag Hover 10 0");
		session.Run("drag Hover -410 0");
		session.Run("release Hover");
		// The x positions run -200, -112, 200, 210 and -200. Button0 is pressed at the start and
		// again on returning, and Button1 gets nothing. Button2 is pressed once on entry, and the
		// 10-unit move inside it adds nothing. Button0 and Button2 each get a single release.
		Assert.Equal(new bool[] { true, true, false }, logs[0].presses);
		Assert.Empty(logs[1].presses);
		Assert.Equal(new bool[] { true, false }, logs[2].presses);
	}
}
