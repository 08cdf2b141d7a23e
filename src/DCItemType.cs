/// <summary>
/// Item kinds: each ItemStatic holds one, and equipped items are queried by kind.
/// </summary>
public enum DCItemType
{
	Airgun,
	Shotgun,
	Scope,
	Glove,
	Bullet,
	License
}
