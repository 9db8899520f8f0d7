using System;
using System.IO;

/// <summary>
/// Starts the garage and reads commands from standard input until it ends. PlayerPrefs live in
/// the file named by the first argument, or by GARAGE_PREFS, or beside the program.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GARAGE_PREFS");
		if (string.IsNullOrEmpty(prefs))
		{
			prefs = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
		}
		Session session = new Session(prefs);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(session.Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		session.Quit();
	}
}
