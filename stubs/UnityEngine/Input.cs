// Stand-in for the Unity engine (UnityEngine): input, time, screen and the immediate-mode GUI.
// The host sets the input for each frame through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> sLastHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>();
		internal static readonly bool[] sMouseHeld = new bool[3];
		static readonly bool[] sMouseLast = new bool[3], sMouseDown = new bool[3], sMouseUp = new bool[3];
		internal static Vector3 sMousePosition;
		internal static float sScroll;
		internal static string sInputString = string.Empty;

		/// <summary>Works out what went down or up since the last frame.</summary>
		internal static void BeginFrame()
		{
			sDown.Clear();
			foreach (KeyCode key in sHeld) if (!sLastHeld.Contains(key)) sDown.Add(key);
			sLastHeld.Clear();
			sLastHeld.UnionWith(sHeld);
			for (int i = 0; i < 3; i++)
			{
				sMouseDown[i] = sMouseHeld[i] && !sMouseLast[i];
				sMouseUp[i] = !sMouseHeld[i] && sMouseLast[i];
				sMouseLast[i] = sMouseHeld[i];
			}
		}

		internal static void Clear()
		{
			sHeld.Clear(); sLastHeld.Clear(); sDown.Clear();
			for (int i = 0; i < 3; i++) sMouseHeld[i] = sMouseLast[i] = sMouseDown[i] = sMouseUp[i] = false;
			sScroll = 0;
			sInputString = string.Empty;
		}

		public static bool GetKey(KeyCode inKey) { return sHeld.Contains(inKey); }

		public static bool GetMouseButton(int inButton) { return sMouseHeld[inButton]; }

		public static bool GetMouseButtonDown(int inButton) { return sMouseDown[inButton]; }

		public static bool GetMouseButtonUp(int inButton) { return sMouseUp[inButton]; }

		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static string inputString { get { return sInputString; } }

		/// <summary>
		/// Any axis name but "Mouse ScrollWheel" gives 0 in this stub, unlike Unity, which throws
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string inAxisName) { return inAxisName == "Mouse ScrollWheel" ? sScroll : 0; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1 / 30f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 600;
		public static bool fullScreen = true;
	}

	/// <summary>What OnGUI drew this frame, for the host to print.</summary>
	public sealed class GuiItem
	{
		public string Kind;
		public Rect Rect;
		public string Text;

		public override string ToString() { return Kind + " " + Rect + " " + Text; }
	}

	public static class GUI
	{
		internal static readonly List<GuiItem> sDrawn = new List<GuiItem>();

		public static void Label(Rect inPosition, string inText) { sDrawn.Add(new GuiItem { Kind = "label", Rect = inPosition, Text = inText }); }

		/// <summary>True on the frame of a left-button press inside the rect (y grows downward).</summary>
		public static bool Button(Rect inPosition, string inText)
		{
			sDrawn.Add(new GuiItem { Kind = "button", Rect = inPosition, Text = inText });
			// True on the frame the left button goes down, unlike Unity, whose GUI.Button reports
			// a click when the button is released over it.
			return Input.GetMouseButtonDown(0) && inPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
}
