/*
 * Loads the game scene for a mode and stage, then checks the outfit's placement, touch aiming, the
 * aim clamp, the FSM state changes and the field camera tabs. Each test runs through the unshown
 * SceneTest helpers: Scenes, game and user.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : SceneTest
{
	/// <summary>
	/// The lookup runs again on each use, and FindObjectOfType only returns objects that are
	/// active.
	/// </summary>
	AimControl aim => Object.FindObjectOfType<AimControl>();

	GameObject Start(DCGameMode mode, int stageNum)
	{
		OpenStages(mode, 0, stageNum);
		Scenes.SelectStage(mode, 0, stageNum);
		return Scenes.Game();
	}

	/// <summary>
	/// Walks a slash-separated path of child names. "character/gunBodyPoint" finds the child
	/// "character" and then its child "gunBodyPoint"; First throws on a missing name, so a missing
	/// part fails the test.
	/// </summary>
	static Transform Child(GameObject root, string path) => path.Split('/').Aggregate(root.transform, (t, n) => Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == n));

	[Fact]
	public void AirgunOutfitPlacesGunScopeGloveAndCameraRig()
	{
		GameObject root = Start(DCGameMode.AirGun, 0);
		// The name matches the model exactly because the stub's Instantiate adds no (Clone)
		// suffix.
		Assert.Equal("aGun01Model", Child(root, "character/gunBodyPoint").GetChild(0).name);
		Transform scope = Child(root, "character/scopePoint").GetChild(0);
		Assert.Same(scope.GetComponentInChildren<Camera>(), game.scopeCam);
		Assert.Same(scope.GetComponentInChildren<ScopeAimTime>(), game.scopeTime);
		Assert.True(Child(root, "character/gloveTab/glove").gameObject.activeSelf);
		Assert.False(Child(root, "character/gloveTab/bareHand").gameObject.activeSelf);
		Assert.Equal("glove01", Child(root, "character/gloveTab/glove").GetComponent<Renderer>().sharedMaterial.name);
		Assert.Same(Child(root, "character/fpsCamPoint").GetComponentInChildren<Camera>(), game.mainCam);

		((AirgunCharOutfit)CharOutfit.Instance).SoundPop("reload");
		Assert.Equal("reload", Object.FindObjectOfType<AudioSource>().clip.name);
		// Turning the outfit off and on again runs OnDisable and OnEnable; exactly one child under
		// fpsCamPoint shows that re-enabling adds no second camera rig.
		CharOutfit.Instance.gameObject.SetActive(false);
		CharOutfit.Instance.gameObject.SetActive(true);
		Assert.Equal(1, Child(root, "character/fpsCamPoint").childCount);
	}

	[Fact]
	public void BonusStageHasNoScopeUnlessInAVsGameAndNoGloveShowsTheBareHand()
	{
		user.equippedItemList.Remove("glove01");
		GameObject root = Start(DCGameMode.AirGun, 3);
		// Stage 3 with no equipped glove is expected to give an empty scope point and the bare
		// hand.
		Assert.Equal(0, Child(root, "character/scopePoint").childCount);
		Assert.True(Child(root, "character/gloveTab/bareHand").gameObject.activeSelf);
		// Switching to a versus game and re-enabling the outfit is expected to add the scope.
		game.gameType = GameData.GameType.vsGame;
		CharOutfit.Instance.gameObject.SetActive(false);
		CharOutfit.Instance.gameObject.SetActive(true);
		Assert.Equal(1, Child(root, "character/scopePoint").childCount);
	}

	[Fact]
	public void ShotgunOutfitPlacesTheShotgunAndFiresItsSound()
	{
		GameObject root = Start(DCGameMode.ShotGun, 0);
		Assert.Equal("sGun01Model", Child(root, "character/gunBodyPoint").GetChild(0).name);
		Object.FindObjectOfType<AnimationGunFireEvent>().GunFire();
		Assert.Equal("shotgunFire", Object.FindObjectOfType<AudioSource>().clip.name);
	}

	[Fact]
	public void TouchAimsTheAnchorMovesTheCrosshairAndFires()
	{
		// A device that reports no screen density.
		Screen.dpi = 0f;
		Start(DCGameMode.AirGun, 0);
		// Set back to the stub's default before the drag.
		Screen.dpi = 160f;
		// A drag right and down over 30 frames is expected to turn the anchor right (y) and down
		// (positive x), move the crosshair right and down, and move the FSM to "shot".
		Scenes.Touch(new Vector2(200f, -100f), 30);
		Vector3 angles = aim.anchor.localEulerAngles;
		Assert.InRange(angles.y, 1f, 30f);
		Assert.InRange(angles.x, 1f, 20f);
		Assert.True(aim.hairs.anchoredPosition.x > 0f);
		Assert.True(aim.hairs.anchoredPosition.y < 0f);
		Assert.Equal("shot", SubGameControl.Instance.fsm.ActiveStateName);

		aim.zeroPosition = true;
		Scenes.RunFrames(200);
		Assert.False(aim.zeroPosition);
		// The comparison is exact field equality, so the return must land on identity itself and
		// not merely near it.
		Assert.Equal(Quaternion.identity, aim.anchor.localRotation);

		// Aiming up and left leaves angles that the engine reports near 360.
		SubGameControl.Instance.fsm.ActiveStateName = "shotInfo";
		Scenes.Touch(new Vector2(-200f, 100f), 30);
		aim.zeroPosition = true;
		Scenes.RunFrames(200);
		Assert.False(aim.zeroPosition);
		Assert.Equal(Quaternion.identity, aim.anchor.localRotation);
	}

	[Fact]
	public void AimIsHeldWithinMaxAngle()
	{
		Start(DCGameMode.AirGun, 0);
		Scenes.Touch(new Vector2(800f, -800f), 300);
		// The drag goes far past the limit. Yaw is expected to stop at 30 and pitch at 20,
		// compared to 2 decimal places.
		Assert.Equal(30f, aim.anchor.localEulerAngles.y, 2);
		Assert.Equal(20f, aim.anchor.localEulerAngles.x, 2);
	}

	[Fact]
	public void TouchesOutsideShotInfoOrWhileDisabledDoNothing()
	{
		Start(DCGameMode.AirGun, 0);
		SubGameControl.Instance.fsm.ActiveStateName = "result";
		Scenes.Touch(new Vector2(200f, 0f), 30);
		Assert.Equal("result", SubGameControl.Instance.fsm.ActiveStateName);
		Assert.Equal(Quaternion.identity, aim.anchor.localRotation);

		SubGameControl.Instance.fsm.ActiveStateName = "shotInfo";
		// Held in a local so the same instance is re-enabled.
		AimControl control = aim;
		control.SetActive(false);
		Scenes.Touch(new Vector2(200f, 0f), 30);
		Assert.Equal("shotInfo", SubGameControl.Instance.fsm.ActiveStateName);
		control.SetActive(true);
		Scenes.Touch(new Vector2(200f, 0f), 30);
		Assert.Equal("shot", SubGameControl.Instance.fsm.ActiveStateName);
	}

	[Fact]
	public void FieldCamShowsOneTab()
	{
		Start(DCGameMode.AirGun, 0);
		FieldSpec.Instance.ActiveFieldCam(1);
		// Only the tab at the given index is expected to stay active.
		Assert.Equal(new[] { false, true }, FieldSpec.Instance.camAnimTab.tabs.Select(t => t.activeSelf));
	}
}
