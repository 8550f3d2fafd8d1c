using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound channels grouped in pools. This build has no audio output: it keeps which pools are
/// playing and plays nothing.
/// </summary>
public class SnChannel
{
	static readonly HashSet<string> mPlayingPools = new HashSet<string>();

	public static void Play(AudioClip inClip, string inPool, bool inForce)
	{
		if (inClip != null)
			mPlayingPools.Add(inPool);
	}

	public static void StopPool(string inPool)
	{
		mPlayingPools.Remove(inPool);
	}
}
