// Stand-in for the achievements and leaderboards service: unlocked ids and each board's best score
// are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameServiceManager : MonoBehaviour
{
	public static GameServiceManager Instance;
	public HashSet<string> achievements = new HashSet<string>();
	public Dictionary<string, long> scores = new Dictionary<string, long>();

	void Awake()
	{
		Instance = this;
	}

	public void UnlockAchievement(string id, Action<bool> done)
	{
		achievements.Add(id);
		done?.Invoke(true);
	}

	public void ReportScore(long score, string boardId, Action<bool> done)
	{
		if (!scores.TryGetValue(boardId, out long best) || score > best)
		{
			scores[boardId] = score;
		}
		done?.Invoke(true);
	}
}
