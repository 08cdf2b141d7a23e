using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh run with its own save folder: the example's boot scene and its first frames.
/// </summary>
public abstract class SceneTest
{
	protected DataClass data;

	protected SceneTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooting-tests", Guid.NewGuid().ToString());
		Restart(null);
	}

	protected void Restart(string timeUrl)
	{
		Scenes.Boot(timeUrl);
		Scenes.RunFrames(2);
		data = DataClass.Instance;
	}

	protected UserData user => data.userData;
	protected GameData game => data.gameData;

	// Opens the stages of the recent season up to stageNum, as playing through them would.
	protected void OpenStages(DCGameMode mode, int seasonNum, int stageNum)
	{
		var stages = user.GetSeasonData(mode)[seasonNum].stageList;
		while (stages.Count <= stageNum)
		{
			stages.Add(new StageData(mode, stages.Count, true));
		}
	}
}
