using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and plays one air-gun qualify stage by touch. An optional argument gives the
/// time page's address.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Boot(args.Length > 0 ? args[0] : null);
		Scenes.RunFrames(2);
		DataClass data = DataClass.Instance;

		Scenes.SelectStage(DCGameMode.AirGun, 0, 0);
		Scenes.Game();
		data.GameQualifyStart();

		// The hit test is not among the scripts: the host scores each shot from its own list.
		float[] scores = { 10.4f, 9.6f, 9.2f, 10.1f, 9.8f, 10.6f };
		for (int i = 0; data.QualifyShotCondition() == 0; i++)
		{
			Scenes.Touch(new Vector2(30f * i - 60f, -40f), 20);
			Console.WriteLine("Shot " + (i + 1) + " (" + SubGameControl.Instance.fsm.ActiveStateName + "): " + scores[i]);
			data.gameData.scoreboardList[0].SetScore(scores[i]);
			data.ShotResult();
			SubGameControl.Instance.fsm.SendEvent("NEXT");
		}

		Console.WriteLine(data.WinLoseCondition() == 1 ? "Stage cleared" : "Stage failed");
		data.GameQualifyEnd();
		Console.WriteLine("Total " + data.gameData.GetTotalScore() + ", coins " + data.userData.Coin);
		Console.WriteLine("Stages: " + string.Join(", ", data.userData.airgunSeason[0].stageList.Select(s => s.stageNum + (s.isPlayable ? " open" : " locked") + " best " + s.maxScore)));
		Console.WriteLine("Missions cleared: " + data.gameData.currentStageData.missionClearFlag.Count(clear => clear) + "/3");
		Console.WriteLine("Saved to " + Path.Combine(Application.persistentDataPath, "userData"));
	}
}
