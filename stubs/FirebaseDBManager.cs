// Stand-in for the online battle server: rooms live in this process's memory, one score list a room.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FirebaseDBManager : MonoBehaviour
{
	public static FirebaseDBManager Instance;
	public static Dictionary<string, List<float>> rooms = new Dictionary<string, List<float>>();
	public DCAction<string> OnVSPlayerChange;

	void Awake()
	{
		Instance = this;
	}

	public void RemoveBattlePart(string roomName)
	{
		rooms.Remove(roomName);
	}

	public void UpdateBattleScore(float score, Action<bool> done)
	{
		string roomName = DataClass.Instance.userData.roomName;
		if (!rooms.ContainsKey(roomName))
		{
			rooms[roomName] = new List<float>();
		}
		rooms[roomName].Add(score);
		done?.Invoke(true);
	}
}
