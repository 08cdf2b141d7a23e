using System.Collections.Generic;

[System.Serializable]
public class StageData
{
	public int stageNum;
	public bool isPlayable;
	public float maxScore;
	public int tryNum;
	// Best medal of a final stage: 3 gold, 2 silver, 1 bronze, 0 none.
	public int finalRank;
	public List<MissionData> missionList;
	public List<bool> missionClearFlag;

	/// <summary>
	/// Every stage of a mode has the same three missions.
	/// </summary>
	public StageData(DCGameMode mode, int stageNum, bool isPlayable)
	{
		this.stageNum = stageNum;
		this.isPlayable = isPlayable;
		missionList = new List<MissionData>();
		if(mode == DCGameMode.AirGun)
		{
			missionList.Add(new MissionData(MissionData.MissionType.Bullseye, 1, 0));
			missionList.Add(new MissionData(MissionData.MissionType.SpecScore, 9, 2));
			missionList.Add(new MissionData(MissionData.MissionType.ContinueShot, 3, 0));
		}
		else
		{
			missionList.Add(new MissionData(MissionData.MissionType.PerfectHit, 2, 0));
			missionList.Add(new MissionData(MissionData.MissionType.PerfectDouble, 1, 0));
			missionList.Add(new MissionData(MissionData.MissionType.ContinueShot, 6, 0));
		}
		missionClearFlag = new List<bool>(new bool[missionList.Count]);
	}

	public static StageData GetLastPlayableData(List<StageData> stageDataList)
	{
		return stageDataList.FindLast(stage => stage.isPlayable);
	}

	/// <summary>
	/// Cleared missions of the stages in one block of ten.
	/// </summary>
	public static int GetTotalStarInMatch(List<StageData> stageDataList, int block)
	{
		int total = 0;
		for(int i=0;i<stageDataList.Count;i++)
		{
			if(stageDataList[i].stageNum / 10 == block)
			{
				total += stageDataList[i].missionClearFlag.FindAll(clear => clear).Count;
			}
		}
		return total;
	}
}
