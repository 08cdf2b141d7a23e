/// <summary>
/// One stage mission: its type and up to two values, whose meaning depends on the type.
/// </summary>
[System.Serializable]
public class MissionData
{
	public enum MissionType
	{
		Bullseye,
		PerfectHit,
		SpecScore,
		TargetScore,
		ContinueShot,
		PerfectDouble
	}

	public MissionType missionType;
	public int missionValue;
	public int missionValue2;

	public MissionData(MissionType missionType, int missionValue, int missionValue2)
	{
		this.missionType = missionType;
		this.missionValue = missionValue;
		this.missionValue2 = missionValue2;
	}
}
