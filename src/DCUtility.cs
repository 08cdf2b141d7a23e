using UnityEngine;

public static class DCUtility
{
	public static void soundPopAtOrigin(string soundName, bool loop)
	{
		AudioSource source = new GameObject(soundName).AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(soundName);
		source.loop = loop;
		source.Play();
	}

	/// <summary>
	/// Empties the point, places a copy of prefab under it and returns the copy.
	/// </summary>
	public static Transform FillObject(this Transform point, GameObject prefab, bool worldPositionStays)
	{
		for(int i=point.childCount-1;i>=0;i--)
		{
			Object.Destroy(point.GetChild(i).gameObject);
		}
		return Object.Instantiate(prefab, point, worldPositionStays).transform;
	}
}
