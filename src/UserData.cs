/*
 * Holds a player's saved progress: currencies, medal scores, equipment, per-mode season data,
 * timestamps and flags. Currency and score properties clamp the new value, then notify their
 * listener with the stored result. Mode-keyed getters and setters pick the airgun or shotgun
 * field, and the parameterless overloads use recentGameMode. DataInit fills empty lists with
 * starter items and one season per mode. The cost helpers check, spend or add bucks and coin
 * through the clamping properties.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using System;

[System.Serializable]
public class UserData
{
	public int version;
	public double totalPlayTime;
	public string roomName;

	/// <summary>
	/// Private values stay serialized through SerializeField, while the change callbacks are
	/// NonSerialized so listeners are never written into saved data.
	/// </summary>
	[SerializeField]
	ObscuredInt bucks;
	[System.NonSerialized]
	public DCAction<int> OnBucksChange;
	[SerializeField]
	ObscuredInt coin;
	[System.NonSerialized]
	public DCAction<int> OnCoinChange;
	[SerializeField]
	ObscuredInt license;
	[System.NonSerialized]
	public DCAction<int> OnLicenseChange;
	[SerializeField]
	ObscuredInt maxVsReward;
	[System.NonSerialized]
	public DCAction<int> OnMaxVsReward;

	[System.NonSerialized]
	public DCAction OnMedalScoreChange;
	[SerializeField]
	ObscuredInt medalScoreAirGun;
	[System.NonSerialized]
	public DCAction<int> OnMedalScoreAirGunChange;
	[SerializeField]
	ObscuredInt medalScoreShotgun;
	[System.NonSerialized]
	public DCAction<int> OnMedalScoreShotgunChange;

	public List<string> equippedItemList;
	public List<string> purchasedItemList;

	public DCGameMode recentGameMode;
	double lastRandomBattleTime;
	[System.NonSerialized]
	public DCAction<double> OnLastRandomBattleTimeChange;
	double lastFreeBucksTime;
	[System.NonSerialized]
	public DCAction<double> OnLastFreeBucksTimeChange;

	public int recentAirgunSeasonNum;
	public int recentShotgungunSeasonNum;
	public int recentAirgunStageNum;
	public int recentShotgunStageNum;

	public List<SeasonData> airgunSeason;
	public List<SeasonData> shotgunSeason;

	public ObscuredInt airgunVSTotalReward;
	public ObscuredInt shotgunVSTotalReward;

	[HideInNormalInspector]
	public double firstPlayTime;
	[HideInNormalInspector]
	public double lastAttendanceDate;
	[HideInNormalInspector]
	public double lastAttendanceDatePDT;
	public Dictionary<string, ObscuredInt> flag;

	public UserData()
	{

	}

	public int Bucks
	{
		get
		{
			return bucks;
		}
		set
		{
			// Clamps at zero before notifying: with 30 bucks, subtracting 50 stores 0 and the
			// listener receives 0.
			bucks = Mathf.Max( value, 0 );
			OnBucksChange.doAction( bucks );
		}
	}

	public int Coin
	{
		get
		{
			return coin;
		}
		set
		{
			coin = Mathf.Max( value, 0 );
			OnCoinChange.doAction( coin );
		}
	}

	public int License
	{
		get
		{
			return license;
		}
		set
		{
			// License has a floor of 1, so assigning 0 stores 1.
			license = Mathf.Max( value, 1 );
			OnLicenseChange.doAction( license );
		}
	}

	public int MaxVsReward
	{
		get
		{
			return maxVsReward;
		}
		set
		{
			maxVsReward = Mathf.Max( value, 0 );
			OnMaxVsReward.doAction( maxVsReward );
		}
	}

	public int MedalScoreAirGun
	{
		get
		{
			return medalScoreAirGun;
		}
		set
		{
			medalScoreAirGun = Mathf.Max( value, 0 );
			// Fires the mode-specific event first, then the combined medal score event.
			OnMedalScoreAirGunChange.doAction( medalScoreAirGun );
			OnMedalScoreChange.doAction();
		}
	}

	public int MedalScoreShotgun
	{
		get
		{
			return medalScoreShotgun;
		}
		set
		{
			medalScoreShotgun = Mathf.Max( value, 0 );
			OnMedalScoreShotgunChange.doAction( medalScoreShotgun );
			OnMedalScoreChange.doAction();
		}
	}

	public int GetMedalScore(DCGameMode gameMode)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				return MedalScoreAirGun;
			case DCGameMode.ShotGun:
				return MedalScoreShotgun;
		}
		// Modes other than AirGun and ShotGun read as 0, and SetMedalScore ignores them.
		return 0;
	}

	public void SetMedalScore(DCGameMode gameMode, int score)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				MedalScoreAirGun = score;
				break;
			case DCGameMode.ShotGun:
				MedalScoreShotgun = score;
				break;
		}
	}

	public double LastRandomBattleTime
	{
		get
		{
			return lastRandomBattleTime;
		}
		set
		{
			lastRandomBattleTime = value;
			// Notifies on every assignment, even when the value is unchanged.
			OnLastRandomBattleTimeChange.doAction( lastRandomBattleTime );
		}
	}
	public double LastFreeBucksTime
	{
		get
		{
			return lastFreeBucksTime;
		}
		set
		{
			lastFreeBucksTime = value;
			OnLastFreeBucksTimeChange.doAction( lastFreeBucksTime );
		}
	}

	public int GetRecentSeasonNum(DCGameMode gameMode)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				return recentAirgunSeasonNum;
			case DCGameMode.ShotGun:
				return recentShotgungunSeasonNum;
		}
		return 0;
	}
	public void SetRecentSeasonNum(DCGameMode gameMode, int num)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				recentAirgunSeasonNum = num;
				break;
			case DCGameMode.ShotGun:
				recentShotgungunSeasonNum = num;
				break;
		}
	}

	/// <summary>
	/// The parameterless overloads here and below act on recentGameMode.
	/// </summary>
	public int GetRecentSeasonNum()
	{
		return GetRecentSeasonNum(recentGameMode);
	}
	public void SetRecentSeasonNum(int num)
	{
		SetRecentSeasonNum(recentGameMode, num);
	}

	public int GetRecentStageNum(DCGameMode gameMode)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				return recentAirgunStageNum;
			case DCGameMode.ShotGun:
				return recentShotgunStageNum;
		}
		return 0;
	}
	public void SetRecentStageNum(DCGameMode gameMode, int num)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				recentAirgunStageNum = num;
				break;
			case DCGameMode.ShotGun:
				recentShotgunStageNum = num;
				break;
		}
	}

	public int GetRecentStageNum()
	{
		return GetRecentStageNum(recentGameMode);
	}
	public void SetRecentStageNum(int num)
	{
		SetRecentStageNum(recentGameMode, num);
	}

	public List<SeasonData> GetSeasonData(DCGameMode gameMode)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				return airgunSeason;
			case DCGameMode.ShotGun:
				return shotgunSeason;
		}
		// Any other mode yields null.
		return null;
	}

	public List<SeasonData> GetSeasonData()
	{
		return GetSeasonData(recentGameMode);
	}

	public int GetVSTotalReward(DCGameMode gameMode)
	{
		switch(gameMode)
		{
			case DCGameMode.AirGun:
				return airgunVSTotalReward;
			case DCGameMode.ShotGun:
				return shotgunVSTotalReward;
		}
		return 0;
	}
	public int GetVSTotalReward()
	{
		return GetVSTotalReward(recentGameMode);
	}
	public int GetFocusStage(DCGameMode gameMode, int seasonNum)
	{
		List<SeasonData> seasonDataList = GetSeasonData(gameMode);
		List<StageData> stageDataList = seasonDataList[seasonNum].stageList;
		// In the recent season the focus is the recent stage; in other seasons it is whatever
		// StageData.GetLastPlayableData picks. Out-of-range indexes throw from the list indexer.
		StageData playableData = GetRecentSeasonNum(gameMode) == seasonNum ? stageDataList[GetRecentStageNum(gameMode)] : StageData.GetLastPlayableData(stageDataList);
		// Advances one stage unless already at the last: with 10 stages, stageNum 4 gives 5 and
		// stageNum 9 stays 9.
		if(playableData.stageNum < stageDataList.Count - 1)
		{
			return playableData.stageNum + 1;
		}
		else
		{
			return playableData.stageNum;
		}
	}

	/// <summary>
	/// Fills only lists that are null or empty, so a list holding any entries is left as is.
	/// Equipped defaults mirror the purchased ones, and each mode starts with one season.
	/// </summary>
	public void DataInit()
	{
		if(purchasedItemList == null)
		{
			purchasedItemList = new List<string>();
		}
		if(purchasedItemList.Count == 0)
		{
			purchasedItemList.Add("aGun01");
			purchasedItemList.Add("sGun01");
			purchasedItemList.Add("scope01");
			purchasedItemList.Add("glove01");
			purchasedItemList.Add("bullet01");
			purchasedItemList.Add("license01");
		}
		if(equippedItemList == null)
		{
			equippedItemList = new List<string>();
		}
		if(equippedItemList.Count == 0)
		{
			equippedItemList.Add("aGun01");
			equippedItemList.Add("sGun01");
			equippedItemList.Add("scope01");
			equippedItemList.Add("glove01");
			equippedItemList.Add("bullet01");
			equippedItemList.Add("license01");
		}
		if(airgunSeason == null)
		{
			airgunSeason = new List<SeasonData>();
		}
		if(airgunSeason.Count == 0)
		{
			airgunSeason.Add(new SeasonData(DCGameMode.AirGun, 0, true));
		}
		if( shotgunSeason == null )
		{
			shotgunSeason = new List<SeasonData>();
		}
		if( shotgunSeason.Count == 0 )
		{
			shotgunSeason.Add(new SeasonData(DCGameMode.ShotGun, 0, true));
		}
	}

	public int GetFlag(string id)
	{
		if(flag == null)
		{
			flag = new Dictionary<string, ObscuredInt>();
		}

		// Ids pass through ObscuredString.EncryptDecrypt on both get and set, so keys never hold
		// the plain id, yet the same id still finds its entry; missing ids read as -1.
		if( flag.ContainsKey( ObscuredString.EncryptDecrypt(id) ) )
		{
			return flag[ ObscuredString.EncryptDecrypt(id) ];
		}

		return -1;
	}

	public void SetFlag(string id, int num = 1)
	{
		if(flag == null)
		{
			flag = new Dictionary<string, ObscuredInt>();
		}

		// Overwrites any existing value; the default marks the flag with 1.
		flag[ ObscuredString.EncryptDecrypt(id) ] = num;
	}

	public bool IsExistCost(DCCost cost)
	{
		// Free is always held; notAvailable and a null cost never are.
		if(cost == null)
			return false;

		switch (cost.type) {
			case DCCostType.bucks:
				// An exact balance suffices: 100 bucks covers a cost of 100.
				return this.Bucks >= cost.amount;
			case DCCostType.coin:
				return this.Coin >= cost.amount;
			case DCCostType.free:
				return true;
		}
		return false;
	}

	public bool ConsumeCost(DCCost cost)
	{
		// Spends only what is held, and says whether it did.
		if(!IsExistCost(cost))
			return false;

		// Spends through AddCost with a negated amount, and the check above means the balance
		// stays at or above zero without clamping. A free cost changes nothing and still returns
		// true.
		AddCost(cost.type, -cost.amount);
		return true;
	}

	public void AddCost(DCCost cost)
	{
		if(cost == null)
			return;

		// Negative amounts spend, and free or notAvailable leave balances alone. The overload
		// below applies the same switch to a bare type and amount.
		switch (cost.type) {
			case DCCostType.bucks:
				this.Bucks += cost.amount;
				break;
			case DCCostType.coin:
				this.Coin += cost.amount;
				break;
			case DCCostType.free:
				break;
			case DCCostType.notAvailable:
				break;
		}
	}
	public void AddCost(DCCostType type, int amount)
	{
		switch (type) {
			case DCCostType.bucks:
				this.Bucks += amount;
				break;
			case DCCostType.coin:
				this.Coin += amount;
				break;
			case DCCostType.free:
				break;
			case DCCostType.notAvailable:
				break;
		}
	}

	//불렀을때 어제 받은게 아닐경우 true
	public bool CheckLastAttendanceDate()
	{
			// The stored value is an OLE Automation date, and an unset 0 lies far in the past.
			// Since UpdateLastAttendanceDate stores midnight, this turns true once the local date
			// has moved on.
			System.DateTime preDate = System.DateTime.FromOADate(lastAttendanceDate);

			if ((System.DateTime.Today - preDate).TotalDays >= 1)
			{
				return true;
			}
			else
			{
				return false;
			}
	}

	//등록 시 현재 시간 등록
	public void UpdateLastAttendanceDate()
	{
		// Stores local midnight of today, so calls on the same day store the same value.
		lastAttendanceDate = System.DateTime.Today.ToOADate();
	}

	#region inventory
	public string GetEquippedItemOf(DCItemType itemType)
	{
		if(equippedItemList == null)
		{
			return null;
		}
		// Returns the first equipped id whose item type matches; an id absent from ItemStatic.dict
		// throws KeyNotFoundException from the indexer.
		for(int i=0;i<equippedItemList.Count;i++)
		{
			if(ItemStatic.dict[ equippedItemList[i] ].itemType == itemType)
			{
				return equippedItemList[i];
			}
		}
		return null;
	}

	public float GetEquippedItemOptionOf(ItemOption.OptionType itemOptionType)
	{
		if(equippedItemList == null)
		{
			return 0f;
		}
		// The first matching item's value wins; values from several items are not summed.
		for(int i=0;i<equippedItemList.Count;i++)
		{
			if(ItemStatic.dict[ equippedItemList[i] ].itemOption.optionType == itemOptionType)
			{
				return ItemStatic.dict[ equippedItemList[i] ].itemOption.optionValue;
			}
		}
		return 0f;
	}

	public void EquipItem(ItemStatic itemData)
	{
		// Replaces the equipped item of the same type, keeping one per type, and appends the new
		// one by its object name. The list must already exist, as DataInit ensures.
		string equippedItem = GetEquippedItemOf(itemData.itemType);
		if(!string.IsNullOrEmpty(equippedItem))
		{
			equippedItemList.Remove(equippedItem);
		}
		equippedItemList.Add(itemData.gameObject.name);
	}
	#endregion
}
