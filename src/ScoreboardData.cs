using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One player's board. A shotCount of -1 marks a player out of a final.
/// </summary>
public class ScoreboardData
{
	public int shotCount;
	public float lastShotTime;
	public List<float> scoreList = new List<float>();
	float stackedScore;

	public void SetScore(float score)
	{
		scoreList.Add(score);
		shotCount++;
		lastShotTime = Time.time;
	}

	public float GetTotalScore()
	{
		float total = stackedScore;
		for(int i=0;i<scoreList.Count;i++)
		{
			total += scoreList[i];
		}
		return total;
	}

	public void StackCurrentScore()
	{
		stackedScore = GetTotalScore();
		scoreList.Clear();
	}
}
