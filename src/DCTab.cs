using UnityEngine;

/// <summary>
/// Shows one of its tabs and hides the others.
/// </summary>
public class DCTab : MonoBehaviour {

	public GameObject[] tabs;

	public void TabSelect(int tabNum)
	{
		for(int i=0;i<tabs.Length;i++)
		{
			tabs[i].SetActive(i == tabNum);
		}
	}
}
