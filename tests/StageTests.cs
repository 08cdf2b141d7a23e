/*
 * Drives the stage flow of the game through DataClass and checks what each stage pays and unlocks.
 * A test selects a mode and stage, calls the matching start method, then feeds each shot by
 * setting a scoreboard score and calling the matching shot-result method. It then reads the
 * condition methods and calls the end method. Rewards land in the user's wallet and medal scores,
 * and unlocking appends stages to the season's stageList. Each test starts from a fresh boot in
 * its own save folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	[Fact]
	public void ModeAndStageTypeFollowTheSelection()
	{
		data.SelectGameMode(1);
		Assert.Equal(1, data.GetGameModeNum());
		Assert.Equal(DCGameMode.ShotGun, user.recentGameMode);
		Assert.Equal(GameData.GameType.singleGame, game.gameType);
		// After the mode is selected, each stage number is set as the recent stage and its type is
		// read. The expected array pins the types: stages 0 and 27 give 0, stages 3, 8 and 13 give
		// 1, and stages 9 and 19 give 2.
		int[] types = new[] { 0, 3, 8, 9, 13, 19, 27 }.Select(n => { user.SetRecentStageNum(n); return data.GetStageType(); }).ToArray();
		Assert.Equal(new[] { 0, 1, 1, 2, 1, 2, 0 }, types);
	}

	[Fact]
	public void ExampleQualifyStageClearsMissionsAndOpensTheNextStage()
	{
		Program.Main(new string[0]);
		// The example's run boots again, so data is fetched again to read what that run left
		// behind.
		data = DataClass.Instance;
		Assert.Equal(6, game.currentShotCount);
		Assert.Equal(50, user.Coin);
		Assert.True(user.airgunSeason[0].stageList[1].isPlayable);
		Assert.Equal(59.7f, user.airgunSeason[0].stageList[0].maxScore, 3);
		Assert.All(game.currentStageData.missionClearFlag, Assert.True);
		Assert.Equal("star-big", ToasterMessage.Instance.image.sprite.name);
		Assert.Equal("Mission clear! <color=red>(3)</color>", ToasterMessage.Instance.message.text);
		// The spec-score mission cleared on the third shot.
		Assert.Equal(new[] { 2 }, Object.FindObjectOfType<ScoreboardAirgun>().missionMarks.Select((m, i) => m.activeSelf ? i : -1).Where(i => i >= 0));
		Assert.Contains("YOUR_ACHIEVEMENT_ID_MASTER_OF_AIR_GUN", GameServiceManager.Instance.achievements);
		// The leaderboard holds the best score times ten: 59.7 becomes 597.
		Assert.Equal(597, GameServiceManager.Instance.scores["YOUR_LEADERBOARD_ID_AIR_GUN_SCORE"]);
		// Reloading from the save still shows two stages, so the unlock from the run was saved.
		Restart(null);
		Assert.Equal(2, user.airgunSeason[0].stageList.Count);
	}

	[Fact]
	public void QualifyTimeoutsAndFailedTarget()
	{
		Scenes.SelectStage(DCGameMode.ShotGun, 0, 0);
		data.GameQualifyStart();
		// Three timeouts in a row add only 2 to shotCount. After ResetNoHitCount, one more timeout
		// counts again, which brings the count to 3.
		for (int i = 0; i < 3; i++)
		{
			data.ClayIsTimeOut();
		}
		Assert.Equal(2, game.scoreboardList[0].shotCount);
		data.ResetNoHitCount();
		data.ClayIsTimeOut();
		Assert.Equal(3, game.scoreboardList[0].shotCount);
		game.currentShotCount = 11;
		// The qualify runs for twelve shots: 11 shots still return 0 and 12 return 1.
		Assert.Equal(0, data.QualifyShotCondition());
		game.currentShotCount = 12;
		Assert.Equal(1, data.QualifyShotCondition());
		// A WinLoseCondition of 0 here ends as a loss: no coins, no new shotgun stage, and tryNum
		// is 1.
		Assert.Equal(0, data.WinLoseCondition());
		data.GameQualifyEnd();
		Assert.Equal(0, user.Coin);
		Assert.Single(user.shotgunSeason[0].stageList);
		Assert.Equal(1, game.currentStageData.tryNum);
	}

	/// <summary>
	/// Each row gives the mission kind, its two values, the shot scores in order, and whether the
	/// mission clears. For TargetScore, the rows differ only in the last shot: a total of 50 clears
	/// and 51 does not. For ContinueShot 3, the clearing row has three hits in a row, while the
	/// other has runs of only two. For PerfectDouble, a 10 pair on shots three and four clears,
	/// while one on shots two and three does not.
	/// </summary>
	[Theory]
	[InlineData(MissionData.MissionType.Bullseye, 1, 0, "9.9 10", true)]
	[InlineData(MissionData.MissionType.Bullseye, 1, 0, "9.9 9.5", false)]
	[InlineData(MissionData.MissionType.SpecScore, 9, 2, "9.1 8.9 9.9", true)]
	[InlineData(MissionData.MissionType.SpecScore, 9, 2, "9.1 10", false)]
	[InlineData(MissionData.MissionType.TargetScore, 50, 0, "8.5 8.5 8.5 8.5 8 8", true)]
	[InlineData(MissionData.MissionType.TargetScore, 50, 0, "8.5 8.5 8.5 8.5 8 9", false)]
	[InlineData(MissionData.MissionType.ContinueShot, 3, 0, "1 1 0 1 1", false)]
	[InlineData(MissionData.MissionType.ContinueShot, 3, 0, "0 1 1 1 0", true)]
	[InlineData(MissionData.MissionType.PerfectDouble, 1, 0, "9 10 10 9", false)]
	[InlineData(MissionData.MissionType.PerfectDouble, 1, 0, "9 9 10 10", true)]
	public void EachMissionKindClearsOnItsRule(MissionData.MissionType type, int value, int value2, string shots, bool cleared)
	{
		Scenes.SelectStage(DCGameMode.AirGun, 0, 0);
		data.GameQualifyStart();
		// The stage's missions are replaced by the one under test, with one flag so the two lists
		// stay the same length.
		game.currentStageData.missionList = new() { new MissionData(type, value, value2) };
		game.currentStageData.missionClearFlag = new() { false };
		int changes = 0;
		// Counting the event shows it fires once when the mission clears and not at all otherwise.
		data.OnMissionDataChange.OnAction += () => changes++;
		foreach (string shot in shots.Split(' '))
		{
			// InvariantCulture makes "9.9" parse the same under any locale.
			game.scoreboardList[0].SetScore(float.Parse(shot, System.Globalization.CultureInfo.InvariantCulture));
			data.ShotResult();
		}
		Assert.Equal(cleared, game.currentStageData.missionClearFlag[0]);
		Assert.Equal(cleared ? 1 : 0, changes);
	}

	[Fact]
	public void BonusStagePaysTheTryRateTimesTheScore()
	{
		OpenStages(DCGameMode.AirGun, 0, 3);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 3);
		game.currentStageData.tryNum = 1;
		data.GameBonusStart();
		Assert.Equal(3, game.bonusGameHeart);
		Assert.Single(game.scoreboardList);
		game.scoreboardList[0].SetScore(40);
		data.BonusShotResult();
		// While hearts remain, the bonus goes on. Setting the hearts to 0 ends it.
		Assert.Equal(0, data.BonusShotCondition());
		game.bonusGameHeart = 0;
		Assert.Equal(1, data.BonusShotCondition());
		Assert.Equal(1, data.WinLoseCondition());
		data.GameBonusEnd();
		// With tryNum set to 1, a score of 40 pays 20 coins.
		Assert.Equal(20, user.Coin);
		Assert.True(user.airgunSeason[0].stageList[4].isPlayable);
	}

	// Plays rounds of a final: each board shoots the mode's shots a round, then the lowest goes out.
	int PlayFinal(params float[] perShot)
	{
		data.GameFinalStart();
		int result = 0;
		while (result == 0)
		{
			// Each round is two passes. Boards marked out with shotCount -1 are skipped.
			for (int s = 0; s < 2; s++)
			{
				for (int b = 0; b < 6; b++)
				{
					if (game.scoreboardList[b].shotCount >= 0)
					{
						game.scoreboardList[b].SetScore(perShot[b]);
					}
				}
				data.FinalShotResult();
			}
			Assert.Equal(1, data.FinalShotCondition());
			Assert.True(data.IsAllPlayerShotEnd());
			// A result of 0 means the final goes on, and GameIntermission opens the next round. A
			// result other than 0 ends the loop.
			result = data.FinalRankCondition();
			if (result == 0)
			{
				data.GameIntermission();
				Assert.False(data.IsAllPlayerShotEnd());
			}
		}
		data.GameFinalEnd();
		return result;
	}

	[Fact]
	public void FinalStageWonGivesGoldTheFirstGoldRewardAndTheNextStage()
	{
		OpenStages(DCGameMode.AirGun, 0, 9);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 9);
		// The player's board scores highest every shot and wins, which gives finalRank 3, 10 bucks
		// and a medal score of 30.
		Assert.Equal(1, PlayFinal(10.5f, 10f, 9.5f, 9f, 8.5f, 8f));
		Assert.Equal(3, game.currentStageData.finalRank);
		Assert.True(game.newGoldAcquire);
		Assert.Equal(10, user.Bucks);
		Assert.Equal(30, user.MedalScoreAirGun);
		Assert.Equal(30, GameServiceManager.Instance.scores["YOUR_LEADERBOARD_ID_AIR_GUN_MEDAL"]);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_REALLY_GOOD_AIR_GUN", GameServiceManager.Instance.achievements);
		Assert.True(user.airgunSeason[0].stageList[10].isPlayable);
	}

	[Theory]
	[InlineData(2, 2, 60, 20)]
	[InlineData(3, 1, 30, 10)]
	[InlineData(4, 0, 0, 0)]
	[InlineData(6, 0, 0, 0)]
	public void FinalPlaceGivesItsMedalAndReward(int place, int medal, int coin, int medalScore)
	{
		OpenStages(DCGameMode.AirGun, 0, 9);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 9);
		// The rank starts at 0, so the asserted medal comes only from this run.
		game.currentStageData.finalRank = 0;
		data.GameFinalStart();
		// Boards from the given place onward are put out, so the player finishes at that place.
		// Second place gives rank 2, 60 coins and a medal score of 20. Third place gives rank 1,
		// 30 coins and 10. Fourth place and below give nothing and no stage 10.
		for (int b = place; b < 6; b++)
		{
			game.scoreboardList[b].shotCount = -1;
		}
		data.GameFinalEnd();
		Assert.Equal(medal, game.currentStageData.finalRank);
		Assert.Equal(coin, user.Coin);
		Assert.Equal(medalScore, user.MedalScoreAirGun);
		Assert.Equal(medal > 0 ? 11 : 10, user.airgunSeason[0].stageList.Count);
	}

	[Fact]
	public void EliminationTakesTheLowestAndTheLaterShooterOnATie()
	{
		OpenStages(DCGameMode.AirGun, 0, 9);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 9);
		data.GameFinalStart();
		float[] totals = { 45, 40, 40, 60, 55, 50 };
		for (int b = 0; b < 6; b++)
		{
			game.scoreboardList[b].SetScore(totals[b]);
			game.scoreboardList[b].lastShotTime = b;
		}
		// Boards 1 and 2 tie at 40 and board 2 shot later, so board 2 goes first, then board 1.
		Assert.Equal(0, data.FinalRankCondition());
		Assert.Equal(-1, game.scoreboardList[2].shotCount);
		Assert.Equal(0, data.FinalRankCondition());
		Assert.Equal(-1, game.scoreboardList[1].shotCount);
		// The player goes out with three others left, then with two.
		Assert.Equal(2, data.FinalRankCondition());
		Assert.Equal(4, game.GetPlayerFinalRank());
		game.scoreboardList[0].shotCount = 1;
		game.scoreboardList[5].shotCount = -1;
		// With the player back in and board 5 out, going out with two others left is third place,
		// and the call reports 1 instead of 2.
		Assert.Equal(1, data.FinalRankCondition());
	}

	[Fact]
	public void FinalOpensOnceTheBlockHasItsStarsAndStageEightItsTarget()
	{
		OpenStages(DCGameMode.AirGun, 0, 8);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 8);
		var stages = user.airgunSeason[0].stageList;
		for (int i = 0; i < 6; i++)
		{
			stages[i].missionClearFlag = new() { true, true, true };
		}
		stages[8].maxScore = 55;
		// This call has stars only from stages 0 to 5 and stays shut even with a score of 55.
		data.TryUnlockFinalStageInPhase();
		Assert.Equal(9, stages.Count);
		stages[6].missionClearFlag = new() { true, false, true };
		stages[8].maxScore = 54;
		// Two of stage 6's flags are added, but a best score of 54 on stage 8 still keeps the
		// final shut. Raising it to 55 opens stage 9.
		data.TryUnlockFinalStageInPhase();
		Assert.Equal(9, stages.Count);
		stages[8].maxScore = 55;
		data.TryUnlockFinalStageInPhase();
		Assert.True(stages[9].isPlayable);
	}

	[Fact]
	public void WinningStageNinetyNineOpensTheNextSeasonWhileOneIsDefined()
	{
		OpenStages(DCGameMode.AirGun, 0, 99);
		Scenes.SelectStage(DCGameMode.AirGun, 0, 99);
		data.GameFinalStart();
		// Leaving only the player's board makes the final end as a win.
		game.scoreboardList.RemoveRange(1, 5);
		data.GameFinalEnd();
		Assert.Equal(100, user.airgunSeason[0].stageList.Count);
		Assert.True(user.airgunSeason[1].isPlayable);

		OpenStages(DCGameMode.AirGun, 1, 99);
		Scenes.SelectStage(DCGameMode.AirGun, 1, 99);
		data.GameFinalStart();
		game.scoreboardList.RemoveRange(1, 5);
		data.GameFinalEnd();
		// Winning season 1's stage 99 adds no season, which matches the two entries in the season
		// registry.
		Assert.Equal(2, user.airgunSeason.Count);
	}
}
