/// <summary>
/// The two game modes; stage missions and the character's outfit branch on them.
/// </summary>
public enum DCGameMode
{
	AirGun,
	ShotGun
}
