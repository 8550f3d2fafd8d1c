using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene the way the example host does, with a change before it starts, and plays it.</summary>
public static class Scene
{
	static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action> { { "Battle", Scenes.Battle }, { "Puzzle", Scenes.Puzzle }, { "Farm", Scenes.Farm }, { "TalentTree", Scenes.TalentTree } };

	/// <summary>A new run with fresh saved data and server account, entered from another scene when one is named.</summary>
	public static void Load(string inName, Action inChange = null, string inFrom = null)
	{
		EngineHost.DataFolder = Directory.CreateTempSubdirectory().FullName;
		GameServer.Reset();
		Start(inFrom);
		if (inChange != null) EngineHost.RegisterScene(inName, () => { sBuilders[inName](); inChange(); });
		EngineHost.LoadScene(inName);
		EngineHost.Frame();
	}

	/// <summary>Another run of the host, with the data saved so far.</summary>
	public static void Restart(string inName)
	{
		Start(null);
		EngineHost.LoadScene(inName);
		EngineHost.Frame();
	}

	static void Start(string inFrom)
	{
		EngineHost.Reset();
		EngineHost.WriteToConsole = false;
		EngineHost.Seed(7);
		Scenes.Register();
		if (inFrom != null) EngineHost.LoadScene(inFrom);
	}

	public static T Find<T>(string inObject) { return GameObject.Find(inObject).GetComponent<T>(); }

	public static void Click(Vector3 inWorld)
	{
		Vector2 point = EngineHost.ToScreen(inWorld).Value;
		EngineHost.Click(point.x, point.y);
	}

	public static void Press(string inButton)
	{
		GuiItem button = EngineHost.Drawn.First(i => i.Kind == "button" && i.Text == inButton);
		EngineHost.Click(button.Rect.center.x, button.Rect.center.y);
	}

	public static bool Shows(string inText) { return EngineHost.Drawn.Any(i => i.Text == inText); }
}
