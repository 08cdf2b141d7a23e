using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One instance per item prefab, registered by GameObject name, the id that UserData keeps.
/// </summary>
public class ItemStatic : MonoBehaviour {

	public static Dictionary<string, ItemStatic> dict;

	public static List<ItemStatic> list;

	public DCItemType itemType;

	public GameObject playablePrefab;

	public Material playableMat;

	public ItemOption itemOption;

	public void Awake() {
		if (!StartFlag.isStart)
			return;

		if (dict == null) {
			dict = new Dictionary<string, ItemStatic>();
		}

		if (!dict.ContainsKey(gameObject.name)) {
			dict.Add(gameObject.name, this);
		}
	}

	void OnEnable() {
		gameObject.SetActive(false);
	}

	public static void MakeList(){
		if (dict != null) {
			list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
		}
	}
}
