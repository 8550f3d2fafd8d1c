using UnityEngine;

/// <summary>
/// A UI screen. Its widgets are found by name with FindItem, and the UI plug-in hands a click on a
/// widget to OnClick. While an exclusive screen is up, only it takes clicks.
/// </summary>
public class KAUI : KAMonoBase
{
	public bool _Visible = true;

	static KAUI mExclusiveUI = null;

	KAUIState mState = KAUIState.INTERACT;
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

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// The screen takes clicks only while it is in the INTERACT state.
	/// </summary>
	public void SetState(KAUIState inState)
	{
		mState = inState;
	}

	public KAUIState GetState()
	{
		return mState;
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

	public virtual void OnPress(KAWidget inWidget, bool inIsPressed)
	{
	}

	public virtual void OnDrag(KAWidget inWidget, Vector2 inDelta)
	{
	}

	public virtual void OnDrop(KAWidget inDroppedWidget, KAWidget inTargetWidget)
	{
	}

	/// <summary>
	/// A copy of the widget beside it.
	/// </summary>
	public KAWidget DuplicateWidget(KAWidget inWidget)
	{
		KAWidget copy = Instantiate(inWidget);
		copy.transform.parent = inWidget.transform.parent;
		return copy;
	}

	/// <summary>
	/// Makes the widget one of this screen's, if it is not in it already.
	/// </summary>
	public void AddWidget(KAWidget inWidget)
	{
		for (Transform t = inWidget.transform; t != null; t = t.parent)
		{
			if (t == transform)
				return;
		}
		inWidget.transform.parent = transform;
	}

	public void RemoveWidget(KAWidget inWidget)
	{
		Destroy(inWidget.gameObject);
	}
}
