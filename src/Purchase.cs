/*
 * Holds the purchase settings and a global blocked-levels flag, stored in PlayerPrefs as 1 or 0
 * under a key with no player prefix. IsBlocked reads a missing key as false.
 */
using UnityEngine;

public class Purchase : MonoBehaviour
{
	public static string UNBLOCK_PRODUCT_IDENTIFIER = "YOUR_UNBLOCK_PRODUCT_IDENTIFIER";
	public static int OPERATION_PURCHASE_TIME_OUT_SECONDS = 120;

	private const string BLOCKED_NAME = "BlockedLevels";

	public static void SetBlocked(bool locked)
	{
		PlayerPrefs.SetInt(BLOCKED_NAME, locked ? 1 : 0);
	}
	
	public static bool IsBlocked()
	{
		return (1 == PlayerPrefs.GetInt(BLOCKED_NAME));
	}

	public static bool HasBlocked()
	{
		return PlayerPrefs.HasKey(BLOCKED_NAME);
	}
}
