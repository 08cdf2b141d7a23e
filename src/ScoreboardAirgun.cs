using UnityEngine;

public class ScoreboardAirgun : MonoBehaviour {

	// One mission mark a shot.
	public GameObject[] missionMarks;

	public void SetMarkMissionSpec(int shotIndex)
	{
		missionMarks[shotIndex].SetActive(true);
	}
}
