/*
 * Once the start flag is set, background entries register themselves by object name in a shared
 * dictionary, then hide themselves when enabled. A duplicate name keeps the first registrant, and
 * MakeList rebuilds a name-sorted list from the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BgStatic : MonoBehaviour {
	public static List<BgStatic> list;
	public static Dictionary<string, BgStatic> dict;
	public GameObject bgPrefab;
	public LightmapData lightMapData;
	public Texture2D lightmapTex;
	public Sprite bgShowcaseSprite;

	void Awake(){
		if(!StartFlag.isStart)
		{
			return;
		}
		if(dict == null)
		{
			dict = new Dictionary<string, BgStatic>();
		}
		if(!dict.ContainsKey(gameObject.name))
		{
			dict.Add(gameObject.name, this);
		}
	}

	void OnEnable()
	{
		this.gameObject.SetActive(false);
	}

	public static void MakeList()
	{
		if(dict != null)
		{
			list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
		}
	}
}
