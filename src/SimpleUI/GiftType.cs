namespace SimpleUI
{
	/// <summary>
	/// The value is the index of the gift's sprite in GiftSystem.particleSprites.
	/// </summary>
	public enum GiftType
	{
		Coin,
		Diamond
	}
}
