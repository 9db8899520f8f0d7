using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene, or a bare engine, on a PlayerPrefs file of the test's own.
/// </summary>
public static class TestScene
{
	public static string NewPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "garage-test-" + Guid.NewGuid() + ".json");
	}

	public static Session Start()
	{
		return new Session(NewPrefsFile());
	}

	/// <summary>
	/// A player who owns the parts of inventory (in its saved form) and has credits.
	/// </summary>
	public static Session Start(string inventory, int credits)
	{
		PlayerPrefs.path = NewPrefsFile();
		GameKeys.SetPlayerBotInventory(inventory);
		GameKeys.SetPlayerCredits(credits, true);
		return new Session(PlayerPrefs.path);
	}

	public static void StartBare()
	{
		Engine.Reset();
		PlayerPrefs.path = NewPrefsFile();
	}

	public static Garage Garage
	{
		get { return GameObject.Find("Garage").GetComponent<Garage>(); }
	}

	public static AudioClip LastSound()
	{
		return GameObject.Find("Managers/Sound").GetComponent<AudioSource>().clip;
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
