using UnityEngine;

public class PrefabProvider : MonoBehaviour {

	public static PrefabProvider Instance;

	public GameObject[] prefabs;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Places a copy of the named prefab under parent, or under the object named parentName when
	/// parent is null.
	/// </summary>
	public GameObject InstancePrefab(string prefabName, Transform parent, string parentName)
	{
		if(parent == null)
		{
			parent = GameObject.Find(parentName).transform;
		}
		GameObject prefab = System.Array.Find(prefabs, p => p.name == prefabName);
		return Instantiate(prefab, parent, false);
	}
}
