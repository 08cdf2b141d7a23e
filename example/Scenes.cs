/*
 * Builds the boot and game scenes in code and drives them. Each root object is made inactive,
 * given components whose fields are set by hand, and then activated so the components wake
 * together. Boot comes first and needs frames run before SelectStage, which reads
 * SeasonStatic.list and the user data set up while the boot scene starts. Game reads the mode that
 * SelectStage picks, so it comes after SelectStage. RunFrames steps EngineStandIn one sixtieth of
 * a second at a time, and Touch moves the pointer across those frames so TouchHandler sees a
 * press, a drag and a release.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes in code as the engine would load them (objects inactive,
/// fields set as the inspector would, then activated), drives frames and the pointer, and plays
/// the stage-select screen. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
	public static GameObject Boot(string timeUrl)
	{
		// A run starts with an empty scene and no registries.
		EngineStandIn.Clear();
		// isStart stays false until StartFlag wakes, so holders that wake before it do not
		// register.
		StartFlag.isStart = false;
		// Registration skips names already present, so a dictionary left from an earlier boot
		// would keep that boot's objects instead of the new ones.
		BgStatic.dict = null;
		BoostStatic.dict = null;
		ItemStatic.dict = null;
		SeasonStatic.dict = null;

		GameObject root = Make("Boot", null);
		// StartFlag is added first so it wakes before the item and season holders below, which
		// register only once isStart is set.
		Make("StartFlag", root).AddComponent<StartFlag>();
		Make("DataClass", root).AddComponent<DataClass>();

		AppData app = Make("AppData", root).AddComponent<AppData>();
		// The camera rig has no parent, so it stays inactive and serves as a prefab to copy rather
		// than a live object; dlg and each item model are made the same way.
		app.camControlPrefab = Make("camControl", null);
		Make("fpsCam", app.camControlPrefab).AddComponent<Camera>();
		app.randomBattleMatchReward = new DCCost(DCCostType.coin, 150);
		app.matchRewardCost = new[] { new DCCost(DCCostType.coin, 100), new DCCost(DCCostType.bucks, 5) };
		// These are indexed by medal - 1: bronze 10, silver 20, gold 30.
		app.medalScore = new[] { 10, 20, 30 };
		// Through GetRewardForBonusStage, try 1 pays rate 1 and try 2 pays 0.5; try 5 clamps index
		// 4 to 2 and pays 0.2.
		app.bonusStageRewardRate = new[] { 1f, 0.5f, 0.2f };

		// A null address makes GetWWWTime answer (false, now) without sending a request.
		Make("NTPTime", root).AddComponent<NTPTime>().timeUrl = timeUrl;
		Make("FirebaseDBManager", root).AddComponent<FirebaseDBManager>();
		Make("GameServiceManager", root).AddComponent<GameServiceManager>();

		// This is the dialogue prefab, which PrefabProvider finds by its name, dlg.
		GameObject dlg = Make("dlg", null);
		Dialogue dialogue = dlg.AddComponent<Dialogue>();
		dialogue.titleText = Make("title", dlg).AddComponent<Text>();
		dialogue.iconImage = Make("icon", dlg).AddComponent<Image>();
		dialogue.messageText = Make("message", dlg).AddComponent<Text>();
		dialogue.yesText = Make("yes", dlg).AddComponent<Text>();
		dialogue.noText = Make("no", dlg).AddComponent<Text>();
		Make("PrefabProvider", root).AddComponent<PrefabProvider>().prefabs = new[] { dlg };
		Make("UIAnchorOver", root);
		// Sprites are looked up by name, so this array answers only for star-big; any other name
		// gives null.
		Make("SpriteProvider", root).AddComponent<SpriteProvider>().sprites = new[] { new Sprite { name = "star-big" } };
		ToasterMessage toaster = Make("ToasterMessage", root).AddComponent<ToasterMessage>();
		toaster.image = toaster.gameObject.AddComponent<Image>();
		toaster.message = toaster.gameObject.AddComponent<Text>();
		Make("TouchHandler", root).AddComponent<TouchHandler>();

		Item(root, "aGun01", DCItemType.Airgun);
		Item(root, "sGun01", DCItemType.Shotgun);
		// The scope's model carries its own camera and a ScopeAimTime, and its option is a zoom of
		// 1.5.
		ItemStatic scope = Item(root, "scope01", DCItemType.Scope);
		Make("scopeCam", scope.playablePrefab).AddComponent<Camera>();
		Make("aimTime", scope.playablePrefab).AddComponent<ScopeAimTime>();
		scope.itemOption.optionType = ItemOption.OptionType.zoom;
		scope.itemOption.optionValue = 1.5f;
		Item(root, "glove01", DCItemType.Glove).playableMat = new Material { name = "glove01" };
		Item(root, "bullet01", DCItemType.Bullet);
		Item(root, "license01", DCItemType.License);

		// Two seasons are made, season00 and season01, which sort in season order. Each has a star
		// limit of 20 for each of ten blocks and a target score of 55 for each of 100 stages.
		for (int i = 0; i < 2; i++)
		{
			SeasonStatic season = Make("season0" + i, root).AddComponent<SeasonStatic>();
			season.clearReward = new DCCost(DCCostType.coin, 50);
			season.firstGoldReward = new DCCost(DCCostType.bucks, 10);
			season.finalRankReward = new[] { new DCCost(DCCostType.coin, 30), new DCCost(DCCostType.coin, 60), new DCCost(DCCostType.coin, 100) };
			season.finalStarLimit = Enumerable.Repeat(20, 10).ToArray();
			season.targetScore = Enumerable.Repeat(55, 100).ToArray();
		}
		// Each boost has two levels, with values 10 and 20 at costs of 10 and 20 coins.
		foreach (string id in new[] { "zoom", "slow" })
		{
			BoostStatic boost = Make(id, root).AddComponent<BoostStatic>();
			boost.boostValue = new[] { 10, 20 };
			boost.boostCost = new[] { new DCCost(DCCostType.coin, 10), new DCCost(DCCostType.coin, 20) };
		}
		Make("bg01", root).AddComponent<BgStatic>();
		Make("GUITestButton", root).AddComponent<GUITestButton>().sound = new AudioClip { name = "bgm" };

		// Activating the root wakes every component under it, while the parentless prefabs made
		// above stay inactive.
		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// The game scene of the selected mode; build it after the boot scene has started.
	/// </summary>
	public static GameObject Game()
	{
		GameObject root = Make("Game", null);
		FieldSpec field = Make("FieldSpec", root).AddComponent<FieldSpec>();
		field.camAnimTab = Make("camAnimTab", field.gameObject).AddComponent<DCTab>();
		field.camAnimTab.tabs = new[] { Make("fieldCam0", field.camAnimTab.gameObject), Make("fieldCam1", field.camAnimTab.gameObject) };

		SubGameControl control = Make("SubGameControl", root).AddComponent<SubGameControl>();
		control.fsm = control.gameObject.AddComponent<PlayMakerFSM>();
		// The machine starts at shotInfo and loops: AIMSTART goes to aim, FIRE goes to shot, and
		// NEXT returns to shotInfo.
		control.fsm.ActiveStateName = "shotInfo";
		control.fsm.AddTransition("shotInfo", "AIMSTART", "aim");
		control.fsm.AddTransition("aim", "FIRE", "shot");
		control.fsm.AddTransition("shot", "NEXT", "shotInfo");

		GameObject character = Make("character", root);
		CharOutfit outfit;
		// The mode comes from SelectStage. Air gun adds a scope point, and shotgun adds a relay
		// that passes animation events to its outfit.
		if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.AirGun)
		{
			AirgunCharOutfit airgun = character.AddComponent<AirgunCharOutfit>();
			airgun.gunBodyPoint = Make("gunBodyPoint", character).transform;
			airgun.scopePoint = Make("scopePoint", character).transform;
			outfit = airgun;
		}
		else
		{
			ShotgunCharOutfit shotgun = character.AddComponent<ShotgunCharOutfit>();
			shotgun.gunBodyPoint = Make("gunBodyPoint", character).transform;
			character.AddComponent<AnimationGunFireEvent>().outfit = shotgun;
			outfit = shotgun;
		}
		outfit.gloveTab = Make("gloveTab", character).AddComponent<DCTab>();
		// Tab 0 is the bare hand and tab 1 the glove, whose renderer the outfit keeps.
		outfit.gloveTab.tabs = new[] { Make("bareHand", outfit.gloveTab.gameObject), Make("glove", outfit.gloveTab.gameObject) };
		outfit.gloveRenderer = outfit.gloveTab.tabs[1].AddComponent<Renderer>();
		outfit.fpsCamPoint = Make("fpsCamPoint", character).transform;

		AimControl aim = Make("AimControl", root).AddComponent<AimControl>();
		aim.anchor = Make("anchor", aim.gameObject).transform;
		aim.target = Make("target", aim.anchor.gameObject).transform;
		// The target sits 10 units ahead of the anchor along its forward axis.
		aim.target.localPosition = new Vector3(0f, 0f, 10f);
		aim.mainCam = Make("aimCam", root).AddComponent<Camera>();
		aim.uiCam = Make("canvas", root).AddComponent<Canvas>();
		aim.uiCam.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(1920f, 1080f);
		aim.hairs = Make("crosshair", aim.uiCam.gameObject).AddComponent<RectTransform>();
		aim.speed = 1f;
		aim.sensitive = 1f;
		aim.maxAngle = new Vector2(30f, 20f);

		ScoreboardAirgun board = Make("ScoreboardAirgun", root).AddComponent<ScoreboardAirgun>();
		// There are six marks, one for each shot, and they stay hidden until SetMarkMissionSpec
		// shows the mark at a shot index.
		board.missionMarks = Enumerable.Range(0, 6).Select(i => Make("mark" + i, board.gameObject)).ToArray();
		foreach (GameObject mark in board.missionMarks)
		{
			mark.SetActive(false);
		}

		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// The stage-select screen's part: the mode, the recent season and stage, and the current data.
	/// </summary>
	public static void SelectStage(DCGameMode mode, int seasonNum, int stageNum)
	{
		DataClass data = DataClass.Instance;
		data.SelectGameMode((int)mode);
		data.userData.SetRecentSeasonNum(seasonNum);
		data.userData.SetRecentStageNum(stageNum);
		// seasonNum indexes both the sorted SeasonStatic list and the user's season list, so both
		// must already be filled.
		data.gameData.currentSeasonStatic = SeasonStatic.list[seasonNum];
		data.gameData.currentSeasonData = data.userData.GetSeasonData()[seasonNum];
		// stageList holds only stages opened so far, so stageNum must be one of them; a season
		// just made by SeasonData's constructor has only stage 0.
		data.gameData.currentStageData = data.gameData.currentSeasonData.stageList[stageNum];
	}

	public static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			// RunFrames(60) steps 60 frames of 1/60 each.
			EngineStandIn.RunFrame(1f / 60f);
		}
	}

	/// <summary>
	/// A touch: press at the screen's middle, drag by the given amount for some frames, release.
	/// </summary>
	public static void Touch(Vector2 drag, int frames)
	{
		// On the press frame the pointer is still at the screen centre, so Begin reports the
		// centre.
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.held = true;
		RunFrames(1);
		// The drag is applied only after the press frame, so Move reports the shifted point on
		// each of the frames. For drag (-60, -40), that point is 60 left of and 40 below the
		// centre.
		Input.mousePosition = Input.mousePosition + (Vector3)drag;
		RunFrames(frames);
		// One last frame with the button up lets TouchHandler report End at the dragged point.
		Input.held = false;
		RunFrames(1);
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// A parentless object is made inactive, so its components wait for SetActive(true); this
		// suits scene roots and prefabs that are never activated. A child keeps its own active
		// flag and wakes with its root, and SetParent with false keeps its local position.
		if (parent == null)
		{
			go.SetActive(false);
		}
		else
		{
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	static ItemStatic Item(GameObject root, string id, DCItemType type)
	{
		// The item registers under id, the name that UserData keeps.
		ItemStatic item = Make(id, root).AddComponent<ItemStatic>();
		item.itemType = type;
		// The model has no parent, so it stays inactive and outside the boot root, as a prefab
		// that FillObject copies.
		item.playablePrefab = Make(id + "Model", null);
		return item;
	}
}
