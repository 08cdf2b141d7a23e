/*
 * Rebuilds the airgun character's gear. The equipped airgun model goes under gunBodyPoint and the
 * scope goes under scopePoint, and the base outfit update runs last.
 */
using UnityEngine;

public class AirgunCharOutfit : CharOutfit
{

	public Transform gunBodyPoint;
	public Transform scopePoint;


	// 애니메이션 이벤트 호출함수.
	public void SoundPop(string soundName)
	{
		DCUtility.soundPopAtOrigin(soundName, false);
	}

	public override void UpdateOutfit()
	{
		Debug.Log("UpdateOutfit");

		UserData userData = DataClass.Instance.userData;
		string equippedAG = userData.GetEquippedItemOf(DCItemType.Airgun);
		string equippedScope = userData.GetEquippedItemOf(DCItemType.Scope);
		if(!string.IsNullOrEmpty(equippedAG))
		{
			gunBodyPoint.FillObject( ItemStatic.dict[ equippedAG ].playablePrefab, false );
		}

		if(!string.IsNullOrEmpty(equippedScope))
		{
			// The scope is spawned only outside stage type 1 or in a vsGame; its camera and aim
			// timer are then published on gameData.
			if(DataClass.Instance.GetStageType() != 1 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame)
			{
				Transform scope = scopePoint.FillObject( ItemStatic.dict[ equippedScope ].playablePrefab, false );
				DataClass.Instance.gameData.scopeCam = scope.GetComponentInChildren<Camera>();
				DataClass.Instance.gameData.scopeTime = scope.GetComponentInChildren<ScopeAimTime>();
			}
		}

		base.UpdateOutfit();
	}
}
