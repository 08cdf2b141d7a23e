/*
 * Checks UserData on a freshly booted user. The tests cover the wallet floors and change events,
 * costs by kind, medal scores, flags, progress kept per mode, the focus stage and equipment.
 * Callbacks are checked by collecting the strings they add, in the order they fire.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UserDataTests : SceneTest
{
	[Fact]
	public void WalletFloorsRaiseTheirCallbacks()
	{
		List<string> seen = new List<string>();
		user.OnBucksChange.OnAction += v => seen.Add("bucks " + v);
		user.OnCoinChange.OnAction += v => seen.Add("coin " + v);
		user.OnLicenseChange.OnAction += v => seen.Add("license " + v);
		user.OnMaxVsReward.OnAction += v => seen.Add("max " + v);
		// Each setter floors its value before raising the event: bucks -5 becomes 0, coin -1
		// becomes 0, license 0 becomes 1, and the VS reward -3 becomes 0. Adding -50 coins to 30
		// also stops at 0.
		user.Bucks = -5;
		user.Coin = -1;
		user.License = 0;
		user.MaxVsReward = -3;
		user.Coin = 30;
		user.AddCost(new DCCost(DCCostType.coin, -50));
		Assert.Equal(new[] { "bucks 0", "coin 0", "license 1", "max 0", "coin 30", "coin 0" }, seen);
	}

	[Fact]
	public void CostsAreAddedCheckedAndSpentByKind()
	{
		user.AddCost(new DCCost(DCCostType.bucks, 8));
		user.AddCost(DCCostType.coin, 100);
		// Free, notAvailable and null costs add nothing.
		user.AddCost(new DCCost(DCCostType.free, 50));
		user.AddCost(DCCostType.notAvailable, 50);
		user.AddCost(null);
		Assert.Equal(8, user.Bucks);
		Assert.Equal(100, user.Coin);

		Assert.True(user.IsExistCost(new DCCost(DCCostType.coin, 100)));
		Assert.False(user.IsExistCost(new DCCost(DCCostType.coin, 101)));
		// A free cost is always affordable, while a notAvailable cost never is, even at 0.
		Assert.True(user.IsExistCost(new DCCost(DCCostType.free, 999)));
		Assert.False(user.IsExistCost(new DCCost(DCCostType.notAvailable, 0)));
		Assert.False(user.IsExistCost(null));

		// A cost above the balance fails and leaves it unchanged. The exact balance can be spent
		// down to 0.
		Assert.False(user.ConsumeCost(new DCCost(DCCostType.bucks, 9)));
		Assert.Equal(8, user.Bucks);
		Assert.True(user.ConsumeCost(new DCCost(DCCostType.bucks, 8)));
		Assert.Equal(0, user.Bucks);
		Assert.True(user.ConsumeCost(new DCCost(DCCostType.coin, 60)));
		Assert.Equal(40, user.Coin);
		Assert.True(user.ConsumeCost(new DCCost(DCCostType.free, 5)));
		Assert.False(user.ConsumeCost(new DCCost(DCCostType.notAvailable, 0)));
		Assert.Equal(40, user.Coin);
	}

	[Fact]
	public void MedalScoreRaisesTheModeCallbackBeforeTheGenericOne()
	{
		List<string> seen = new List<string>();
		user.OnMedalScoreShotgunChange.OnAction += v => seen.Add("shotgun " + v);
		// The generic listener reads the shotgun score, so both generic calls print 25.
		user.OnMedalScoreChange.OnAction += () => seen.Add("any " + user.GetMedalScore(DCGameMode.ShotGun));
		user.SetMedalScore(DCGameMode.ShotGun, 25);
		// The air gun score -4 is floored to 0 and raises only the generic event here, since no
		// air gun listener is attached.
		user.SetMedalScore(DCGameMode.AirGun, -4);
		Assert.Equal(new[] { "shotgun 25", "any 25", "any 25" }, seen);
		Assert.Equal(0, user.GetMedalScore(DCGameMode.AirGun));
	}

	[Fact]
	public void FlagsAreKeptUnderTheirTransformedIdAcrossASave()
	{
		// An unset flag reads -1, SetFlag without a value stores 1, and an explicit 0 stays apart
		// from unset.
		Assert.Equal(-1, user.GetFlag("intro"));
		user.SetFlag("intro");
		user.SetFlag("level", 0);
		// The flag is not stored under its plain name.
		Assert.DoesNotContain("intro", user.flag.Keys);
		data.SaveUserData();
		Restart(null);
		Assert.Equal(1, user.GetFlag("intro"));
		Assert.Equal(0, user.GetFlag("level"));
	}

	[Fact]
	public void ProgressIsKeptAModeAndFollowsTheRecentMode()
	{
		user.recentGameMode = DCGameMode.ShotGun;
		// Calls without a mode act on recentGameMode, which is ShotGun here.
		user.SetRecentSeasonNum(1);
		user.SetRecentStageNum(4);
		user.SetRecentStageNum(DCGameMode.AirGun, 2);
		user.shotgunVSTotalReward = 70;
		Assert.Equal(1, user.GetRecentSeasonNum(DCGameMode.ShotGun));
		Assert.Equal(0, user.GetRecentSeasonNum(DCGameMode.AirGun));
		Assert.Equal(4, user.GetRecentStageNum());
		Assert.Equal(2, user.GetRecentStageNum(DCGameMode.AirGun));
		Assert.Same(user.shotgunSeason, user.GetSeasonData());
		Assert.Equal(70, user.GetVSTotalReward());
		Assert.Equal(0, user.GetVSTotalReward(DCGameMode.AirGun));
	}

	[Fact]
	public void FocusStageIsTheOneAfterTheRecentOrLastPlayableUnlessItIsTheLast()
	{
		OpenStages(DCGameMode.AirGun, 0, 4);
		user.airgunSeason.Add(new SeasonData(DCGameMode.AirGun, 1, true));
		OpenStages(DCGameMode.AirGun, 1, 4);
		// Season 1 has stages 0 to 2 playable. Stages 3 and 4 stay closed.
		user.airgunSeason[1].stageList[3].isPlayable = false;
		user.airgunSeason[1].stageList[4].isPlayable = false;
		user.SetRecentStageNum(DCGameMode.AirGun, 1);
		// Season 0 is the recent one, so its focus is the stage after recent stage 1, which is 2.
		// Season 1 uses the stage after its last playable stage 2, which is 3.
		Assert.Equal(2, user.GetFocusStage(DCGameMode.AirGun, 0));
		Assert.Equal(3, user.GetFocusStage(DCGameMode.AirGun, 1));
		user.SetRecentStageNum(DCGameMode.AirGun, 4);
		// The stage after 4 does not exist, so the focus stays on 4.
		Assert.Equal(4, user.GetFocusStage(DCGameMode.AirGun, 0));
	}

	[Fact]
	public void EquippingKeepsOneItemAType()
	{
		Assert.Equal("sGun01", user.GetEquippedItemOf(DCItemType.Shotgun));
		// The default equipment gives zoom 1.5 and no slow.
		Assert.Equal(1.5f, user.GetEquippedItemOptionOf(ItemOption.OptionType.zoom));
		Assert.Equal(0f, user.GetEquippedItemOptionOf(ItemOption.OptionType.slow));
		ItemStatic gun = new GameObject("aGun02").AddComponent<ItemStatic>();
		user.EquipItem(gun);
		Assert.Equal("aGun02", user.GetEquippedItemOf(DCItemType.Airgun));
		// Equipping replaces the air gun entry, so the list keeps six items.
		Assert.Equal(6, user.equippedItemList.Count);
	}
}
