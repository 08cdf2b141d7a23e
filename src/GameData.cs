using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State of the game being played. Whoever selects a stage sets the current season static, season
/// data and stage data.
/// </summary>
[System.Serializable]
public class GameData
{
	public enum GameType
	{
		singleGame,
		vsGame
	}

	public enum GameState
	{
		Ready,
		Result
	}

	public DCGameMode selectedGameMode;
	public int selectedSeason;
	public GameType gameType;
	public GameState gameState;

	public SeasonStatic currentSeasonStatic;
	public SeasonData currentSeasonData;
	public StageData currentStageData;

	public GameObject[] currentTargetObj;
	public Camera mainCam;
	public Camera scopeCam;
	public ScopeAimTime scopeTime;

	public float lastPlayerScore;
	public int currentShotCount;
	public int noHitCount;
	public int bonusGameHeart;
	public bool lastGameBreakRecord;
	public bool newGoldAcquire;
	public bool isVSPlay;
	public bool isVSReady;
	public bool IsShootOffMode;

	public bool isRandomBattleMode;
	public bool gamePlayIsConfirmed;
	public int MatchRewardIndex;
	public CharacterData vsPlayerData;

	public List<ScoreboardData> scoreboardList;
	public DCAction OnScoreDataChange;
	public DCAction<int> OnScoreDataFinalChange;

	// Boost levels bought for this game, by boost id.
	public Dictionary<string, int> boostLevel = new Dictionary<string, int>();

	public int GetBoostLevel(string id)
	{
		int level;
		boostLevel.TryGetValue(id, out level);
		return level;
	}

	public void ResetBoostLevel()
	{
		boostLevel.Clear();
	}

	/// <summary>
	/// Two boards in a vs game, six on a final stage, otherwise one. Board 0 is the player.
	/// </summary>
	public void SetupScoreList()
	{
		int count = 1;
		if(gameType == GameType.vsGame)
		{
			count = 2;
		}
		else if(DataClass.Instance.GetStageType() == 2)
		{
			count = 6;
		}
		scoreboardList = new List<ScoreboardData>();
		for(int i=0;i<count;i++)
		{
			scoreboardList.Add(new ScoreboardData());
		}
	}

	public void ResetShotCount()
	{
		for(int i=0;i<scoreboardList.Count;i++)
		{
			if(scoreboardList[i].shotCount >= 0)
			{
				scoreboardList[i].shotCount = 0;
			}
		}
	}

	public float GetTotalScore()
	{
		return scoreboardList[0].GetTotalScore();
	}

	public int GetPerfectShotCount()
	{
		return scoreboardList[0].scoreList.FindAll(score => score >= 10).Count;
	}

	public int GetSpecScoreCount(int scoreNum)
	{
		return scoreboardList[0].scoreList.FindAll(score => (int)score == scoreNum).Count;
	}

	/// <summary>
	/// The longest run of consecutive shots scoring at least scoreNum.
	/// </summary>
	public int GetContinuedSpecScoreCount(int scoreNum)
	{
		int best = 0;
		int run = 0;
		List<float> scores = scoreboardList[0].scoreList;
		for(int i=0;i<scores.Count;i++)
		{
			run = scores[i] >= scoreNum ? run + 1 : 0;
			best = Mathf.Max(best, run);
		}
		return best;
	}

	/// <summary>
	/// Shot pairs 1-2, 3-4, ... with both shots perfect.
	/// </summary>
	public int GetPerfectDoubleCount()
	{
		int count = 0;
		List<float> scores = scoreboardList[0].scoreList;
		for(int i=1;i<scores.Count;i+=2)
		{
			if(scores[i - 1] >= 10 && scores[i] >= 10)
			{
				count++;
			}
		}
		return count;
	}

	public int GetPlayerFinalRank()
	{
		int rank = 1;
		for(int i=1;i<scoreboardList.Count;i++)
		{
			if(scoreboardList[i].shotCount >= 0)
			{
				rank++;
			}
		}
		return rank;
	}
}
