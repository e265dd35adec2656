/// <summary>
/// Event ids raised when a coin, fix item or Nos item is collected.
/// </summary>
public enum CollectibleVfxEvents{
	CoinCollected, FixItemCollected, NosCollected
}
