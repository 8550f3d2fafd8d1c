// The example host: it does the engine's part. It loads the scene named on the command line, runs
// frames at a fixed step and reads typed commands until quit or the end of input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] inArgs)
	{
		// The scene builders are registered by name first, so that LoadScene can find the one that
		// is asked for.
		Scenes.Register();
		// If PLAYER_DATA is unset, DataFolder keeps its value.
		if (Environment.GetEnvironmentVariable("PLAYER_DATA") != null) EngineHost.DataFolder = Environment.GetEnvironmentVariable("PLAYER_DATA");
		// With no argument, the Battle scene loads.
		EngineHost.LoadScene(inArgs.Length > 0 ? inArgs[0] : "Battle");
		// One frame runs before the first print, so that Print has a frame's drawing to show.
		EngineHost.Frame();
		Print();
		string line;
		// The loop ends on quit or when ReadLine returns null at the end of input.
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries absorbs runs of spaces, and a blank line gives no words and is
			// skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
			case "quit":
				return;
			case "click":
				EngineHost.Click(Number(words[1]), Number(words[2]));
				break;
			case "key":
				// The key name is matched while ignoring case.
				EngineHost.HoldKey(Enum.Parse<KeyCode>(words[1], true), int.Parse(words[2]));
				break;
			case "scroll":
				EngineHost.Scroll(Number(words[1]));
				break;
			case "wait":
				EngineHost.Frames(int.Parse(words[1]));
				break;
			case "type":
				// The text is everything after the first "type", trimmed, so inner spaces are
				// kept: "type hello world" sends "hello world".
				EngineHost.Type(line.Substring(line.IndexOf("type") + 4).Trim());
				break;
			case "press":
				if (!Ui.Press(words[1])) Console.WriteLine("No widget " + words[1] + " to press.");
				break;
			case "hold":
				if (!Ui.Hold(words[1], int.Parse(words[2])))
				{
					Console.WriteLine("No widget " + words[1] + " to hold.");
					break;
				}
				// The print happens while the button is still down. After Release, continue skips
				// the print at the end of the loop.
				Print();
				Ui.Release(words[1]);
				continue;
			case "drag":
				if (!Ui.Drag(words[1], words[2])) Console.WriteLine("No widget " + words[1] + " to drag onto " + words[2] + ".");
				break;
			case "scene":
				EngineHost.LoadScene(words[1]);
				// A frame runs after the load, so the print shows the new scene.
				EngineHost.Frame();
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				// An unknown command prints nothing more.
				continue;
			}
			Print();
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same way in every locale.
	/// </summary>
	static float Number(string inText) { return float.Parse(inText, CultureInfo.InvariantCulture); }

	/// <summary>What OnGUI drew in the last frame, then each object with a renderer at its screen point.</summary>
	static void Print()
	{
		Console.WriteLine("-- drawn");
		foreach (GuiItem item in EngineHost.Drawn) Console.WriteLine("  " + item);
		Console.WriteLine("-- objects");
		foreach (GameObject o in EngineHost.Objects)
		{
			Renderer renderer = o.GetComponent<Renderer>();
			Vector2? point = EngineHost.ToScreen(o.transform.position);
			// An object is skipped if it has no renderer, a disabled renderer, an inactive
			// hierarchy or no screen point.
			if (renderer == null || !renderer.enabled || !o.activeInHierarchy || point == null) continue;
			TextMesh text = o.GetComponent<TextMesh>();
			// F0 rounds coordinates to whole numbers. The color appears only with a shared
			// material, and the text only with a TextMesh.
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at {1:F0} {2:F0} {3}{4}", o.name, point.Value.x, point.Value.y,
				renderer.sharedMaterial == null ? "" : renderer.sharedMaterial.color.ToString(), text == null ? "" : " \"" + text.text + "\""));
		}
		Console.WriteLine("-- widgets");
		foreach (KAWidget widget in Ui.Shown())
		{
			UILabel label = widget.GetComponent<UILabel>();
			Vector2 point = Ui.ScreenPoint(widget);
			// A label's text appears only when it is non-empty, and progress appears with two
			// decimals only when it is above zero.
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at {1:F0} {2:F0} \"{3}\"{4}{5}", widget.name, point.x, point.y, widget._Text,
				label != null && label.text != "" ? " \"" + label.text + "\"" : "", widget._ProgressLevel > 0 ? string.Format(CultureInfo.InvariantCulture, " {0:F2}", widget._ProgressLevel) : ""));
		}
	}
}
