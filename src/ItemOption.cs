/// <summary>
/// An item's extra effect and its size, such as a scope's zoom of 1.5.
/// </summary>
[System.Serializable]
public class ItemOption
{
	public enum OptionType
	{
		none,
		zoom,
		slow
	}

	public OptionType optionType;
	public float optionValue;
}
