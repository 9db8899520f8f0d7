/*
 * Fills one ladder row with a bot's rank, names and score, and when its challenge button is used
 * sets up a ladder match against that bot and loads the battle scene.
 */
using UnityEngine;

public class LadderBotUI : MonoBehaviour
{
    public UILabel labelNamePlayer;
	public UILabel labelNameBot;
    public UILabel labelPosition;
    public UILabel labelScore;
    public GameObject buttonChallenge;
	public UISprite background;

    private int challengerPosition;
    private BotInformationPrefab botInformation;

    public void Setup(int position, string playerName, string botName, int score, BotInformationPrefab botInformation)
    {
        challengerPosition = position;
        labelPosition.text = "#" + (position + 1);
        labelNamePlayer.text = playerName;
		labelNameBot.text = botName;
        labelScore.text = score.ToString();
        this.botInformation = botInformation;

        // Positions are 0-based and shown plus one; rows too far above the player lose the button,
        // e.g. player position 10 and a limit of 3 disable positions 0 to 6. Setup never
        // re-enables it.
        if(position < LadderManager.PlayerLadderPosition - GameConstants.ladderMaxChallengePositionAbove)
        {
            EnableChallenge(false);
        }
    }

    public void EnableChallenge(bool enable)
    {
        buttonChallenge.SetActive(enable);
    }

    public void Challenge()
    {
        if (!buttonChallenge.activeSelf) return;
        
        // Selecting the ladder tournament must come first, since the following lines write into
        // currentTournment.
        TournmentManager.instance.SelectTournment(TournmentManager.instance.ladderMatch);
        TournmentManager.instance.currentTournment.currentMatch = 0;
        TournmentManager.instance.currentTournment.challengerBattlebots = new BotInformationPrefab[]{ botInformation };
        TournmentManager.instance.currentTournment.ladderScoreReward = LadderManager.CalculateScoreReward(challengerPosition);

        GameSettings.instance.selectedArena = TournmentManager.instance.currentTournment.GetArenaName();
        
		UITransitionManager.instance.BringLevel(GameConstants.battleSceneName);
    }
}
