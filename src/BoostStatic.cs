/*
 * Keeps a static name-keyed registry of boost definitions, each holding an icon, a description,
 * per-level values and per-level costs. Awake registers objects only while StartFlag.isStart is
 * set, OnEnable hides them, and MakeList builds a name-sorted list from the registry.
 */
using UnityEngine;


using System.Collections.Generic;

using System.Linq;



public class BoostStatic : MonoBehaviour {

	public static Dictionary<string, BoostStatic> dict;

	public static List<BoostStatic> list;



	[System.NonSerialized]

	public string itemId;

	public Sprite boostIcon;

	public string boostDescString;

	public bool isPercentage;

	public int[] boostValue;

	public DCCost[] boostCost;



	public void Awake() {
        if (!StartFlag.isStart)
                return;
        itemId = name;

		if (dict == null) {

			dict = new Dictionary<string, BoostStatic>();

		}



		// When two objects share a name, the one that registered first stays in the registry.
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
