using UnityEngine;

/// <summary>
/// Device settings, loaded at the start and saved on each change.
/// </summary>
[System.Serializable]
public class SettingData
{
	public static SettingData Instance;

	[SerializeField]
	int isReview;

	// 0 never asked, 1 declined once, 2 the store page was opened.
	public int IsReview
	{
		get
		{
			return isReview;
		}
		set
		{
			isReview = value;
			DCFileManager.writeCacheFile("settingData");
		}
	}
}
