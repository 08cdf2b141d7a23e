using UnityEngine;

/// <summary>
/// Game-wide settings: rewards, match costs and the camera rig prefab.
/// </summary>
public class AppData : MonoBehaviour {

	public static AppData Instance;

	public GameObject camControlPrefab;

	public DCCost randomBattleMatchReward;

	public DCCost[] matchRewardCost;

	// Medal score by medal - 1 (bronze, silver, gold).
	public int[] medalScore;

	// Coin rate of a bonus stage by try, first try first.
	public float[] bonusStageRewardRate;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Tries past the end of the table take its last rate.
	/// </summary>
	public float GetRewardForBonusStage(int tryNum)
	{
		return bonusStageRewardRate[Mathf.Clamp(tryNum - 1, 0, bonusStageRewardRate.Length - 1)];
	}
}
