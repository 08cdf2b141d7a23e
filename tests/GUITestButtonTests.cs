/*
 * Simulates a press and release over each immediate-mode test button, then checks the music
 * channels, the volumes and the label text the buttons leave behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GUITestButtonTests : SceneTest
{
	/// <summary>
	/// GUI rects count y down from the top and the pointer counts up from the bottom, so the centre
	/// becomes Screen.height - rect.y - rect.height / 2. The button fires on the first released
	/// frame, and the second frame redraws the label.
	/// </summary>
	static void Click(string button)
	{
		Rect rect = GUI.drawn.First(d => d.text == button).rect;
		Input.mousePosition = new Vector3(rect.x + rect.width / 2, Screen.height - rect.y - rect.height / 2, 0f);
		Input.held = true;
		Scenes.RunFrames(1);
		Input.held = false;
		Scenes.RunFrames(2);
	}

	[Fact]
	public void ButtonsRunMusicAndAdsAndTheLabelShowsTheAnswers()
	{
		// Nine buttons and one label are expected, with the label drawn first.
		Assert.Equal(10, GUI.drawn.Count);
		Click("Play music");
		Assert.Equal("bgm", MusicManager.clips[0].name);
		Click("Play music 0");
		Assert.Equal(0f, MusicManager.volumes[0]);
		Click("Play music 1");
		Assert.Equal(1f, MusicManager.volumes[0]);
		Click("unity is ready?");
		Assert.Equal("is Ready ? False", GUI.drawn[0].text);
		Click("show unityads");
		Assert.Equal("show unity :False", GUI.drawn[0].text);
		foreach (string button in new[] { "RequestInterstitial", "ShowInterstitial", "RequestRewardVideo", "ShowRewardVideo" })
		{
			Click(button);
		}
		Assert.Equal("show unity :False", GUI.drawn[0].text);
	}
}
