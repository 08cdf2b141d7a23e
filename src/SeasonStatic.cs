using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One instance per season, registered by GameObject name; names sort in season order. Rewards a
/// medal are indexed by medal - 1 (bronze, silver, gold).
/// </summary>
public class SeasonStatic : MonoBehaviour {

	public static Dictionary<string, SeasonStatic> dict;

	public static List<SeasonStatic> list;

	public DCCost clearReward;

	public DCCost firstGoldReward;

	public DCCost[] finalRankReward;

	// Stars needed to open the final of each block of ten stages.
	public int[] finalStarLimit;

	public int[] targetScore;

	public void Awake() {
		if (!StartFlag.isStart)
			return;

		if (dict == null) {
			dict = new Dictionary<string, SeasonStatic>();
		}

		if (!dict.ContainsKey(gameObject.name)) {
			dict.Add(gameObject.name, this);
		}
	}

	void OnEnable() {
		gameObject.SetActive(false);
	}

	public static void MakeList(){
		if (dict != null) {
			list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
		}
	}

	public int GetTargetScore(int stageNum)
	{
		return targetScore[stageNum];
	}
}
