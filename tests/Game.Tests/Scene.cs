using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene the way the example host does, with a change before it starts, and plays it.</summary>
public static class Scene
{
	public static void Load(string inName, Action inChange = null)
	{
		EngineHost.Reset();
		EngineHost.WriteToConsole = false;
		EngineHost.Seed(7);
		Scenes.Register();
		EngineHost.RegisterScene("Test", () =>
		{
			Scenes.Battle();
			if (inChange != null) inChange();
		});
		EngineHost.LoadScene(inName);
		EngineHost.Frame();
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
