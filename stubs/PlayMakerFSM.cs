// Stand-in for the PlayMaker state machine component. The state graphs are scene data: the host
// declares the transitions it needs; an event with no transition from the active state is ignored.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class PlayMakerFSM : MonoBehaviour
	{
		public string ActiveStateName;
		Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();

		public void AddTransition(string from, string eventName, string to)
		{
			transitions[(from, eventName)] = to;
		}

		public void SendEvent(string eventName)
		{
			if (transitions.TryGetValue((ActiveStateName, eventName), out string to))
			{
				ActiveStateName = to;
			}
		}
	}
}
