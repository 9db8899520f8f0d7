using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The ladder row and its challenge, the reward counter and the music player, called as
/// the game's missing screens would call them.
/// </summary>
public class LadderRewardMusicTests
{
	[Fact]
	public void AFarRowCannotChallengeAndANearRowStartsTheLadderBattle()
	{
		Session session = TestScene.Start();
		LadderBotUI row = GameObject.Find("LadderRow").GetComponent<LadderBotUI>();
		// Four places above the player at #6.
		row.Setup(1, "Bo", "Crusher", 1500, GarageScene.ladderBot);
		Assert.Equal("#2", TestScene.Label("LadderRow/Position"));
		Assert.DoesNotContain("Challenge", session.Run("show LadderRow"));
		row.Challenge();
		Assert.Null(TournmentManager.instance.currentTournment);

		// The scene's row: #4, two places above the player.
		session = TestScene.Start();
		Tournment ladder = TournmentManager.instance.ladderMatch;
		ladder.currentMatch = 1;
		session.Run("click LadderRow/Challenge");
		Assert.Same(ladder, TournmentManager.instance.currentTournment);
		Assert.Equal(0, ladder.currentMatch);
		Assert.Equal(new BotInformationPrefab[] { GarageScene.ladderBot }, ladder.challengerBattlebots);
		Assert.Equal(LadderManager.CalculateScoreReward(3), ladder.ladderScoreReward);
		Assert.Equal("Junkyard", GameSettings.instance.selectedArena);
		Assert.Equal(GameConstants.battleSceneName, Application.loadedLevelName);
	}

	[Fact]
	public void ACountShowsEachStepWithItsSoundThenEndsOnTheFinalValue()
	{
		Session session = TestScene.Start();
		// The scene's own count ends first.
		session.Run("wait 2");
		List<AudioClip> sounds = GameObject.Find("Managers/Sound").GetComponent<AudioSource>().history;
		sounds.Clear();
		int finished = 0;
		GameObject.Find("Reward").GetComponent<LabelRewardCounter>().Count(0, 100, 30, 0.5f, delegate
		{
			finished++;
		});
		List<string> shown = new List<string> { TestScene.Label("Reward") };
		for (int i = 0; i < 4; i++)
		{
			session.Run("wait 0.5");
			shown.Add(TestScene.Label("Reward"));
		}
		Assert.Equal(new string[] { "30", "60", "90", "120", "100" }, shown);
		Assert.Equal(4, sounds.Count);
		Assert.All(sounds, clip => Assert.Equal("step", clip.name));
		Assert.Equal(1, finished);
	}

	[Fact]
	public void MusicPlaysOneOfThePlayersClips()
	{
		TestScene.Start();
		MusicPlayer music = GameObject.Find("Managers").GetComponent<MusicPlayer>();
		List<AudioClip> played = GameObject.Find("Managers/Music").GetComponent<AudioSource>().history;
		Assert.Single(played);
		Assert.Contains(played[0], music.clips);
		// The choice ranges over every clip.
		for (int i = 0; i < 60; i++)
		{
			music.PlayMusic();
		}
		Assert.All(music.clips, clip => Assert.Contains(clip, played));
	}
}
