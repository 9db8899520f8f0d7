/// <summary>
/// The player's place on the ladder and what a challenge pays.
/// </summary>
public class LadderManager
{
	const int BASE_SCORE_REWARD = 10;
	const int SCORE_REWARD_PER_POSITION = 5;

	/// <summary>
	/// Zero-based, like the ladder rows; set by the ladder screen.
	/// </summary>
	public static int PlayerLadderPosition;

	/// <summary>
	/// Each place the challenged row stands above the player adds to the reward, each place below
	/// takes from it, and it never goes below 0.
	/// </summary>
	public static int CalculateScoreReward(int position)
	{
		return System.Math.Max(0, BASE_SCORE_REWARD + (PlayerLadderPosition - position) * SCORE_REWARD_PER_POSITION);
	}
}
