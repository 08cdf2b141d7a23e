/*
 * Checks what a boot sets up and what survives a save and a reload through Restart, which boots
 * again on the same save folder. The tests cover the static registries, the default user, the
 * removal of a battle room left in the save, and the once-a-day pass. They also cover the
 * Pacific-day check fed by a one-shot local HTTP page and the rating prompt's two answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void StartListsRegistriesGivesDefaultsAndSavesForTheNextRun()
	{
		// Item names are sorted, so only the set is checked. Seasons are checked in registry
		// order.
		Assert.Equal(new[] { "aGun01", "bullet01", "glove01", "license01", "scope01", "sGun01" }, ItemStatic.list.Select(i => i.name).OrderBy(n => n));
		Assert.Equal(new[] { "season00", "season01" }, SeasonStatic.list.Select(s => s.name));
		Assert.Equal(new[] { "slow", "zoom" }, BoostStatic.list.Select(b => b.itemId));
		Assert.Single(BgStatic.list);
		Assert.Equal(6, user.equippedItemList.Count);
		Assert.Equal(6, user.purchasedItemList.Count);
		Assert.True(user.airgunSeason.Single().isPlayable);
		Assert.True(user.shotgunSeason.Single().stageList.Single().isPlayable);

		user.Coin = 120;
		user.Bucks = 7;
		user.SetFlag("tutorial", 3);
		user.airgunSeason[0].stageList[0].maxScore = 52.5f;
		user.airgunSeason[0].stageList[0].missionClearFlag[1] = true;
		user.airgunSeason[0].stageList.Add(new StageData(DCGameMode.AirGun, 1, true));
		// Saving before Restart is what carries these values over, since Restart reloads from the
		// folder the constructor chose.
		data.SaveUserData();
		Restart(null);

		Assert.Equal(120, user.Coin);
		Assert.Equal(7, user.Bucks);
		Assert.Equal(3, user.GetFlag("tutorial"));
		var stages = user.airgunSeason.Single().stageList;
		Assert.Equal(2, stages.Count);
		Assert.Equal(52.5f, stages[0].maxScore);
		Assert.Equal(new[] { false, true, false }, stages[0].missionClearFlag);
		// The mission list was never set, yet a reloaded stage has three missions with SpecScore
		// second.
		Assert.Equal(3, stages[0].missionList.Count);
		Assert.Equal(MissionData.MissionType.SpecScore, stages[0].missionList[1].missionType);
		Assert.Equal(6, user.equippedItemList.Count);
	}

	[Fact]
	public void StartDropsTheBattleRoomLeftInTheSave()
	{
		// The room sits in the static rooms dictionary, and its name is saved in the user. The
		// next boot removes the entry.
		FirebaseDBManager.rooms["room7"] = new() { 9.5f };
		user.roomName = "room7";
		data.SaveUserData();
		Restart(null);
		Assert.False(FirebaseDBManager.rooms.ContainsKey("room7"));
	}

	[Fact]
	public void DayPassIsTrueOnceADay()
	{
		Assert.True(data.CheckDayPass());
		Assert.False(data.CheckDayPass());
		// Moving the stored date back a day makes the next call true again.
		user.lastAttendanceDate = DateTime.Today.AddDays(-1).ToOADate();
		Assert.True(data.CheckDayPass());
	}

	// A time page on this machine: answers each request with the given Date header.
	static string TimePage(DateTime utc)
	{
		// Port 0 lets the system pick a free port, which is read back for the URL.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() =>
		{
			using TcpClient client = listener.AcceptTcpClient();
			using NetworkStream stream = client.GetStream();
			// The request is read but not parsed. The "r" format writes the RFC 1123 date an HTTP
			// Date header uses.
			stream.Read(new byte[4096]);
			stream.Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + utc.ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
			listener.Stop();
		}) { IsBackground = true }.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
	}

	[Theory]
	[InlineData(-1, true)]
	[InlineData(0.25, false)]
	[InlineData(3, true)]
	public void PacificDayCheckStoresTheNewDayFromTheTimePage(double storedFromPageDay, bool newDay)
	{
		// The page says 20:00 UTC, which is 13:00 of the same day on the Pacific side.
		DateTime pageDay = new DateTime(2026, 3, 10);
		double stored = pageDay.AddDays(storedFromPageDay).ToOADate();
		user.lastAttendanceDatePDT = stored;
		data.SaveUserData();
		Restart(TimePage(pageDay.AddHours(20)));
		// Frames are polled with short sleeps, up to 500 times, until the time source is ready.
		for (int i = 0; i < 500 && !NTPTime.Instance.isReady; i++)
		{
			Scenes.RunFrames(1);
			Thread.Sleep(10);
		}
		Assert.True(NTPTime.Instance.isReady);
		Assert.Equal(newDay ? pageDay.ToOADate() : stored, user.lastAttendanceDatePDT, 6);
	}

	[Fact]
	public void PacificDayCheckWithoutAnswerWaitsFiveSecondsOrSkipsAnUnsetDate()
	{
		// With no page, a date that was never set stays 0.
		Scenes.RunFrames(400);
		Assert.Equal(0, user.lastAttendanceDatePDT);

		user.lastAttendanceDatePDT = DateTime.Today.AddDays(-2).ToOADate();
		data.UpdateDiffToPDTTime();
		// With no answer, the date two days back is still kept after 290 frames and is replaced
		// within 20 more.
		Scenes.RunFrames(290);
		Assert.Equal(DateTime.Today.AddDays(-2).ToOADate(), user.lastAttendanceDatePDT);
		Scenes.RunFrames(20);
		Assert.True(user.lastAttendanceDatePDT > DateTime.Today.AddDays(-2).ToOADate());
	}

	[Fact]
	public void ReviewPromptOpensAfterThreePlaysAndYesEndsItForGood()
	{
		ADSController.playCount = 2;
		// Two plays are not enough to open the prompt, but three are.
		data.CheckReview();
		Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());

		ADSController.playCount = 3;
		data.CheckReview();
		Dialogue dlg = UnityEngine.Object.FindObjectOfType<Dialogue>();
		Assert.Equal("UIAnchorOver", dlg.transform.parent.name);
		Assert.Equal("Enjoying the game?\nPlease rate us in the store.", dlg.messageText.text);
		Assert.Equal("Rate now", dlg.yesText.text);
		Assert.Equal("No, thanks", dlg.noText.text);

		StringWriter output = new StringWriter();
		// Console output is captured to see the OpenURL line that the "Rate now" button writes.
		// Standard output is then restored with AutoFlush.
		Console.SetOut(output);
		dlg.OnButton(0);
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());

		Restart(null);
		// The answer 2 is saved, and later checks open no dialog.
		Assert.Equal(2, SettingData.Instance.IsReview);
		data.CheckReview();
		Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());
	}

	[Fact]
	public void ReviewPromptNoRaisesTheAnswerAndRestartsTheCount()
	{
		ADSController.playCount = 3;
		data.CheckReview();
		// "No, thanks" sets the answer to 1, restarts the play count at 0 and closes the dialog.
		UnityEngine.Object.FindObjectOfType<Dialogue>().OnButton(1);
		Assert.Equal(1, SettingData.Instance.IsReview);
		Assert.Equal(0, ADSController.playCount);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());
	}
}
