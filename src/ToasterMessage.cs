/*
 * Shows a short notice: it sets its image and text and plays a sound, reached through the instance
 * stored on waking.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToasterMessage : MonoBehaviour {

	public static ToasterMessage Instance;

	public Image image;
	public Text message;

	void Awake()
	{
		Instance = this;
	}

	public void SetImageMessage(Sprite sprite, string text, string soundName)
	{
		image.sprite = sprite;
		message.text = text;
		DCUtility.soundPopAtOrigin(soundName, false);
	}
}
