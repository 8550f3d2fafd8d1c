/*
 * Wraps a connection check and sets one layer across a whole hierarchy.
 */
using UnityEngine;

public class UtUtilities
{
	public static bool IsConnectedToWWW()
	{
		return CydaVio.IsWWWConnected();
	}

	public static void SetLayerRecursively(GameObject inObject, int inLayer)
	{
		// Sets the parent first, then every descendant, depth first.
		inObject.layer = inLayer;
		foreach (Transform child in inObject.transform)
			SetLayerRecursively(child.gameObject, inLayer);
	}
}
