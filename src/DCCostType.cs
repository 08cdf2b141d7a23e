/// <summary>
/// Kinds of DCCost: two currencies, free and notAvailable.
/// </summary>
public enum DCCostType
{
	bucks,
	coin,
	free,
	notAvailable
}
