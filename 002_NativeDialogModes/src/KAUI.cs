using UnityEngine;

/// <summary>
/// A UI screen. Its widgets are found by name with FindItem, and the UI plug-in hands a click on a
/// widget to OnClick. While an exclusive screen is up, only it takes clicks.
/// </summary>
public class KAUI : KAMonoBase
{
	public bool _Visible = true;

	static KAUI mExclusiveUI = null;

	int mPriority;
	Color mMaskColor;

	public static KAUI pExclusiveUI
	{
		get { return mExclusiveUI; }
	}

	public static void SetExclusive(KAUI inUI)
	{
		mExclusiveUI = inUI;
	}

	/// <summary>
	/// Makes this screen exclusive, drawn over the others behind a mask of this colour.
	/// </summary>
	public void SetExclusive(Color inMaskColor)
	{
		mMaskColor = inMaskColor;
		SetExclusive(this);
	}

	public void SetPriority(int inPriority)
	{
		mPriority = inPriority;
	}

	public KAWidget FindItem(string inName)
	{
		foreach (KAWidget widget in GetComponentsInChildren<KAWidget>(true))
		{
			if (widget.name == inName)
				return widget;
		}
		return null;
	}

	public virtual void SetVisibility(bool inVisible)
	{
		_Visible = inVisible;
	}

	public virtual bool GetVisibility()
	{
		return _Visible;
	}

	public virtual void OnClick(KAWidget inWidget)
	{
	}
}
