// The UI plug-in's part, done by the host: it finds the widgets that show and hands a click, a press
// or a drag on a widget to its screen. Widget positions are in the screen's units from its middle,
// y up.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Ui
{
	public static KAUI ScreenOf(KAWidget inWidget)
	{
		for (Transform t = inWidget.transform; t != null; t = t.parent)
		{
			KAUI ui = t.GetComponent<KAUI>();
			if (ui != null) return ui;
		}
		return null;
	}

	/// <summary>The widgets that show: active, on a visible screen.</summary>
	public static IEnumerable<KAWidget> Shown()
	{
		return EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<KAWidget>())
			.Where(w => w != null && ScreenOf(w) != null && ScreenOf(w).GetVisibility()).ToList();
	}

	/// <summary>The GUI point (y down) of a widget.</summary>
	public static Vector2 ScreenPoint(KAWidget inWidget)
	{
		return new Vector2(inWidget.transform.position.x + Screen.width / 2, Screen.height / 2 - inWidget.transform.position.y);
	}

	/// <summary>The shown widget of that name, if it takes input: interactive, on a screen that interacts and that no other exclusive screen covers.</summary>
	static KAWidget Find(string inName)
	{
		KAWidget widget = Shown().FirstOrDefault(w => w.name == inName);
		if (widget == null || !widget.IsInteractive()) return null;
		KAUI ui = ScreenOf(widget);
		if (ui.GetState() != KAUIState.INTERACT || (KAUI.pExclusiveUI != null && KAUI.pExclusiveUI != ui)) return null;
		return widget;
	}

	/// <summary>A click on the widget: the button goes down on it and up, and its screen gets OnClick on the release; false if it takes no input.</summary>
	public static bool Press(string inName)
	{
		KAWidget widget = Find(inName);
		if (widget == null) return false;
		Vector2 point = ScreenPoint(widget);
		EngineHost.SetMouse(point.x, point.y, true);
		EngineHost.Frame();
		EngineHost.SetMouse(point.x, point.y, false);
		EngineHost.Frame();
		ScreenOf(widget).OnClick(widget);
		EngineHost.Frame();
		return true;
	}

	/// <summary>Holds the button down on the widget for that many frames; Release lets go.</summary>
	public static bool Hold(string inName, int inFrames)
	{
		KAWidget widget = Find(inName);
		if (widget == null) return false;
		ScreenOf(widget).OnPress(widget, true);
		EngineHost.Frames(inFrames);
		return true;
	}

	public static void Release(string inName)
	{
		KAWidget widget = Shown().First(w => w.name == inName);
		ScreenOf(widget).OnPress(widget, false);
		EngineHost.Frame();
	}

	/// <summary>Drags the widget onto the target widget and lets go there.</summary>
	public static bool Drag(string inName, string inTarget)
	{
		KAWidget widget = Find(inName), target = Shown().FirstOrDefault(w => w.name == inTarget);
		if (widget == null || target == null) return false;
		KAUI ui = ScreenOf(widget);
		Vector2 from = ScreenPoint(widget), to = ScreenPoint(target);
		EngineHost.SetMouse(from.x, from.y, true);
		EngineHost.Frame();
		ui.OnPress(widget, true);
		EngineHost.SetMouse(to.x, to.y, true);
		ui.OnDrag(widget, new Vector2(to.x - from.x, from.y - to.y));
		EngineHost.Frame();
		ui.OnDrop(widget, target);
		ui.OnPress(widget, false);
		EngineHost.SetMouse(to.x, to.y, false);
		EngineHost.Frames(2);
		return true;
	}
}
