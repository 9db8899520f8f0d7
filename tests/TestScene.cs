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

	public static void StartBare()
	{
		Engine.Reset();
		PlayerPrefs.path = NewPrefsFile();
	}

	public static Garage Garage
	{
		get { return GameObject.Find("Garage").GetComponent<Garage>(); }
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
