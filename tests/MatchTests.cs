/*
 * Checks the versus flow through the unshown data and game objects: random-battle draws, per-shot
 * scoring, shoot-offs, rewards, the timeout score and refunds for unconfirmed games. Scores and
 * coins are read back from user, GameServiceManager and FirebaseDBManager.
 */
using System.Collections.Generic;
using Xunit;

public class MatchTests : SceneTest
{
	[Fact]
	public void RandomBattleDrawsAmongThePlayableSeasonsAgainstABot()
	{
		foreach (DCGameMode mode in new[] { DCGameMode.AirGun, DCGameMode.ShotGun })
		{
			user.GetSeasonData(mode).Add(new SeasonData(mode, 1, true));
			user.GetSeasonData(mode).Add(new SeasonData(mode, 2, false));
		}
		// The set builds up across both calls to Draw. With four allowed pairs, the chance that
		// 200 even draws miss one is about 4 × 0.75^200, so every allowed pair is expected to show
		// up.
		HashSet<(DCGameMode, int)> drawn = new HashSet<(DCGameMode, int)>();
		void Draw()
		{
			for (int i = 0; i < 200; i++)
			{
				data.MakeRandomBattleData();
				drawn.Add((game.selectedGameMode, game.selectedSeason));
				Assert.Equal(GameData.GameType.vsGame, game.gameType);
				Assert.Equal(game.selectedGameMode, user.recentGameMode);
				Assert.True(game.vsPlayerData.isBot);
			}
		}
		Draw();
		// Four pairs means two seasons in each mode; air gun's season 2, which is locked, is not
		// among them.
		Assert.Equal(4, drawn.Count);
		Assert.DoesNotContain((DCGameMode.AirGun, 2), drawn);

		// With no season locked, the last one can be drawn too.
		user.airgunSeason[2].isPlayable = true;
		user.shotgunSeason[2].isPlayable = true;
		Draw();
		Assert.Equal(6, drawn.Count);

		game.isRandomBattleMode = true;
		Assert.True(data.IsRandomBattle());
		data.RandomBattleEnd();
		Assert.False(data.IsRandomBattle());
	}

	// The lobby's part: a friend match or a random battle in air gun, season 0.
	void Lobby(bool random)
	{
		Scenes.SelectStage(DCGameMode.AirGun, 0, 0);
		game.gameType = GameData.GameType.vsGame;
		game.isRandomBattleMode = random;
		game.MatchRewardIndex = 0;
		game.vsPlayerData = new CharacterData(random, random);
		data.GameVSStart();
	}

	/// <summary>
	/// Each shot sets both scoreboards' last score and then records it; a normal round takes six
	/// shots.
	/// </summary>
	void Round(int shots, float player, float opponent)
	{
		for (int i = 0; i < shots; i++)
		{
			game.scoreboardList[0].SetScore(player);
			game.scoreboardList[1].SetScore(opponent);
			data.VSShotResult();
		}
	}

	[Fact]
	public void FriendMatchWinPaysTwiceTheEntry()
	{
		Lobby(false);
		Assert.Equal(2, game.scoreboardList.Count);
		// After five of six shots the round is still open (0); the sixth closes it (1). A total of
		// 60 to 54 gives rank 1, a player win.
		Round(5, 10, 9);
		Assert.Equal(0, data.VSShotCondition());
		Assert.False(data.IsAllPlayerShotEnd());
		Round(1, 10, 9);
		Assert.Equal(1, data.VSShotCondition());
		Assert.True(data.IsAllPlayerShotEnd());
		Assert.Equal(1, data.VSRankCondition());
		data.GameVSEnd();
		Assert.Equal(200, user.Coin);
		Assert.Equal(200, user.GetVSTotalReward(DCGameMode.AirGun));
		Assert.Equal(200, GameServiceManager.Instance.scores["YOUR_LEADERBOARD_ID_AIR_GUN_VS_REWARD"]);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_ADVENTURE_TO_THE_WORLD", GameServiceManager.Instance.achievements);
		// The coin total is expected to survive Restart.
		Restart(null);
		Assert.Equal(200, user.Coin);
	}

	[Fact]
	public void TieGoesToAShootOffThenTheWinnerIsNamed()
	{
		Lobby(true);
		// Six shots of 9 each give 54 apiece. The tie gives rank 0 and starts a shoot-off; the
		// intermission resets the opponent's shot count.
		Round(6, 9, 9);
		Assert.Equal(0, data.VSRankCondition());
		Assert.True(game.IsShootOffMode);
		Assert.Equal(0, data.VSRankCondition());
		Assert.Equal(54, game.scoreboardList[0].GetTotalScore());
		data.GameVSIntermission();
		Assert.Equal(0, game.scoreboardList[1].shotCount);
		// In the shoot-off one shot each decides it. Nine against 10 gives rank 2, the opponent
		// wins, and no coins are paid.
		Round(1, 9, 10);
		Assert.Equal(0, data.VSShotCondition());
		Round(1, 9, 10);
		Assert.Equal(1, data.VSShotCondition());
		Assert.True(data.IsAllPlayerShotEnd());
		Assert.Equal(2, data.VSRankCondition());
		data.GameVSEnd();
		Assert.Equal(0, user.Coin);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_CONNOISSEUR", GameServiceManager.Instance.achievements);
	}

	[Fact]
	public void MatchRewardByKind()
	{
		Lobby(true);
		Assert.Equal(150, data.GetCurrentMatchReward().amount);
		Round(6, 10, 9);
		data.GameVSEnd();
		Assert.Equal(150, user.Coin);
		Assert.Equal(0, user.GetVSTotalReward(DCGameMode.AirGun));
		Lobby(false);
		game.MatchRewardIndex = 1;
		Assert.Equal(DCCostType.bucks, data.GetCurrentMatchReward().type);
		Assert.Equal(10, data.GetCurrentMatchReward().amount);
		data.SelectGameMode(0);
		Assert.Equal(DCCostType.free, data.GetCurrentMatchReward().type);
	}

	[Fact]
	public void TimeoutScoreGoesToTheBattleServerOnlyAgainstAPlayer()
	{
		user.roomName = "room3";
		Lobby(true);
		// Only the friend match writes the 0 score of the timed-out shot to the room; both matches
		// count it as a shot.
		data.ClayIsTimeOut();
		Assert.False(FirebaseDBManager.rooms.ContainsKey("room3"));
		Lobby(false);
		data.ClayIsTimeOut();
		Assert.Equal(new List<float> { 0 }, FirebaseDBManager.rooms["room3"]);
		Assert.Equal(1, game.scoreboardList[0].shotCount);
	}

	[Theory]
	[InlineData(false, false, 140)]
	[InlineData(false, true, 40)]
	[InlineData(true, false, 0)]
	public void UnconfirmedGameRefundsBoostTiersAndTheEntry(bool confirmed, bool random, int refund)
	{
		Lobby(random);
		game.boostLevel["zoom"] = 2;
		game.boostLevel["slow"] = 1;
		game.gamePlayIsConfirmed = confirmed;
		data.CheckGameConfirmAndRestoreCost();
		Assert.Equal(refund, user.Coin);
		Restart(null);
		Assert.Equal(refund, user.Coin);
	}
}
