using UnityEngine;

public class IAPController : MonoBehaviour
{
	/// <summary>
	/// Set when diamonds are bought; the next diamond spend reports it and clears it.
	/// </summary>
	public static bool diamondsJustPurchased = false;
}
