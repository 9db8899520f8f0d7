/// <summary>
/// A run of matches, each against a challenger in an arena.
/// </summary>
[System.Serializable]
public class Tournment
{
	/// <summary>
	/// The arena of each match.
	/// </summary>
	public string[] arenas;
	public int currentMatch;
	public BotInformationPrefab[] challengerBattlebots;
	public int ladderScoreReward;

	public string GetArenaName()
	{
		return arenas[currentMatch];
	}
}
