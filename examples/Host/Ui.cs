// The UI plug-in's part, done by the host: it finds the widgets that show and hands a click on a
// widget to its screen's OnClick.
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

	/// <summary>A click on the shown widget of that name, then a frame; false if none shows or another screen is exclusive.</summary>
	public static bool Press(string inName)
	{
		KAWidget widget = Shown().FirstOrDefault(w => w.name == inName);
		if (widget == null) return false;
		KAUI ui = ScreenOf(widget);
		if (KAUI.pExclusiveUI != null && KAUI.pExclusiveUI != ui) return false;
		ui.OnClick(widget);
		EngineHost.Frame();
		return true;
	}
}
