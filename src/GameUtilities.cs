using UnityEngine;

public class GameUtilities
{
	/// <summary>
	/// A new generic dialog from the named prefab in Resources.
	/// </summary>
	public static KAUIGenericDB CreateKAUIGenericDB(string inPrefabName, string inName)
	{
		GameObject dialog = (GameObject)Object.Instantiate(RsResourceManager.LoadAssetFromResources(inPrefabName));
		dialog.name = inName;
		return dialog.GetComponent<KAUIGenericDB>();
	}
}
