using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// Holds the state machine that runs a stage.
/// </summary>
public class SubGameControl : MonoBehaviour {

	public static SubGameControl Instance;

	public PlayMakerFSM fsm;

	void Awake()
	{
		Instance = this;
	}
}
