/*
 * Finds a sprite by name among those set on it; an unknown name gives null.
 */
using UnityEngine;

public class SpriteProvider : MonoBehaviour {

	public static SpriteProvider Instance;

	public Sprite[] sprites;

	void Awake()
	{
		Instance = this;
	}

	public Sprite GetSprite(string spriteName)
	{
		return System.Array.Find(sprites, sprite => sprite.name == spriteName);
	}
}
