/*
 * A yes-or-no dialogue. Init fills the texts and icon and keeps the callback and the two sound
 * names. OnButton plays the chosen sound, reports the answer and then destroys the dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Dialogue : MonoBehaviour {

	public Text titleText;
	public Image iconImage;
	public Text messageText;
	public Text yesText;
	public Text noText;

	Action<int> callback;
	string yesSound;
	string noSound;

	public void Init(string title, Sprite icon, string message, string yes, string no, Action<int> callback, bool flag, string yesSound, string noSound)
	{
		titleText.text = title;
		iconImage.sprite = icon;
		messageText.text = message;
		yesText.text = yes;
		noText.text = no;
		this.callback = callback;
		this.yesSound = yesSound;
		this.noSound = noSound;
	}

	/// <summary>
	/// The buttons' handler: 0 yes, 1 no. The dialogue closes after answering.
	/// </summary>
	public void OnButton(int num)
	{
		DCUtility.soundPopAtOrigin(num == 0 ? yesSound : noSound, false);
		// Init must run before any button press, since the answer goes to the callback that Init
		// stored.
		callback(num);
		Destroy(gameObject);
	}
}
