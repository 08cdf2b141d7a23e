/*
 * A player's saved progress in one season: whether it is open, and the stages opened so far.
 */
using System.Collections.Generic;

[System.Serializable]
public class SeasonData
{
	public int seasonNum;
	public bool isPlayable;
	public List<StageData> stageList;

	public SeasonData(DCGameMode mode, int seasonNum, bool isPlayable)
	{
		this.seasonNum = seasonNum;
		this.isPlayable = isPlayable;
		// A season opens with its first stage playable; later stages are added as they open.
		stageList = new List<StageData>();
		stageList.Add(new StageData(mode, 0, true));
	}

	/// <summary>
	/// Adds the best score of every opened stage across all seasons; an empty list gives 0.
	/// </summary>
	public static float GetTotalScore(List<SeasonData> seasonDataList)
	{
		float total = 0;
		for(int i=0;i<seasonDataList.Count;i++)
		{
			for(int j=0;j<seasonDataList[i].stageList.Count;j++)
			{
				total += seasonDataList[i].stageList[j].maxScore;
			}
		}
		return total;
	}

	/// <summary>
	/// Counts the stages whose best final medal equals medal, from 3 gold to 1 bronze; passing 0
	/// counts stages with no medal.
	/// </summary>
	public int GetMedalCount(int medal)
	{
		int count = 0;
		for(int i=0;i<stageList.Count;i++)
		{
			if(stageList[i].finalRank == medal)
			{
				count++;
			}
		}
		return count;
	}
}
