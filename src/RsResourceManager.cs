using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's resources and data files, and keeps the previous and current scene names.
/// </summary>
public class RsResourceManager
{
	static string mLastLevel = string.Empty;

	public static string pLastLevel
	{
		get { return mLastLevel; }
	}

	public static string pCurrentLevel
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	[RuntimeInitializeOnLoadMethod]
	static void Init()
	{
		SceneManager.activeSceneChanged += (previous, next) => mLastLevel = previous.name;
	}

	public static UnityEngine.Object LoadAssetFromResources(string inName)
	{
		return Resources.Load(inName);
	}

	/// <summary>
	/// Reads a data file shipped in the build's Resources folder and hands its text to the handler,
	/// or reports an error when it is missing.
	/// </summary>
	public static void Load(string inURL, RsResourceEventHandler inHandler, object inUserData = null)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", inURL);
		if (File.Exists(path))
			inHandler(inURL, RsResourceLoadEvent.COMPLETE, 1, File.ReadAllText(path), inUserData);
		else
			inHandler(inURL, RsResourceLoadEvent.ERROR, 0, null, inUserData);
	}
}
