using UnityEngine;

/// <summary>
/// On the boot object, first in the scene: the data holders register only once isStart is set,
/// and Start runs after all of them have woken.
/// </summary>
public class StartFlag : MonoBehaviour {

	public static bool isStart;

	void Awake()
	{
		isStart = true;
		SettingData.Instance = DCFileManager.readFileBodyT<SettingData>("settingData");
	}

	void Start()
	{
		BgStatic.MakeList();
		BoostStatic.MakeList();
		DataClass.Instance.DataInit();
	}
}
