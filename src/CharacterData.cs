/// <summary>
/// The opponent of a vs game.
/// </summary>
public class CharacterData
{
	public bool isBot;
	public bool isRandomBattle;

	public CharacterData(bool isBot, bool isRandomBattle)
	{
		this.isBot = isBot;
		this.isRandomBattle = isRandomBattle;
	}
}
