using UnityEngine;

/// <summary>
/// A UI widget that its screen (KAUI) finds by name; its text is what its label shows. Its position
/// is in the screen's units, from the middle of the screen.
/// </summary>
public class KAWidget : KAMonoBase
{
	public string _Text = string.Empty;
	public float _ProgressLevel;

	KAWidgetUserData mUserData;
	bool mInteractive = true;
	bool mAttachedToCursor;
	Vector2 mCursorOffset;
	Texture mTexture;

	public UISprite pBackground
	{
		get
		{
			UISprite background = GetComponent<UISprite>();
			return background != null ? background : gameObject.AddComponent<UISprite>();
		}
	}

	public UILabel GetLabel()
	{
		UILabel label = GetComponent<UILabel>();
		return label != null ? label : gameObject.AddComponent<UILabel>();
	}

	public virtual void SetText(string inText)
	{
		_Text = inText;
	}

	/// <summary>
	/// How full the widget's progress bar shows, from 0 to 1.
	/// </summary>
	public void SetProgressLevel(float inLevel)
	{
		_ProgressLevel = inLevel;
	}

	public virtual void SetVisibility(bool inVisible)
	{
		gameObject.SetActive(inVisible);
	}

	public void SetInteractive(bool inInteractive)
	{
		mInteractive = inInteractive;
	}

	public bool IsInteractive()
	{
		return mInteractive;
	}

	public KAWidgetUserData GetUserData()
	{
		return mUserData;
	}

	public void SetUserData(KAWidgetUserData inUserData)
	{
		mUserData = inUserData;
	}

	public KAWidget FindChildItem(string inName)
	{
		foreach (KAWidget widget in GetComponentsInChildren<KAWidget>(true))
		{
			if (widget != this && widget.name == inName)
				return widget;
		}
		return null;
	}

	public void AddChild(KAWidget inWidget)
	{
		inWidget.transform.parent = transform;
	}

	public void RemoveChildItem(KAWidget inWidget)
	{
		if (inWidget.transform.parent == transform)
			inWidget.transform.parent = null;
	}

	public void SetPosition(float inX, float inY)
	{
		transform.localPosition = new Vector3(inX, inY, transform.localPosition.z);
	}

	public Vector3 GetPosition()
	{
		return transform.localPosition;
	}

	public void SetTexture(Texture inTexture, bool inPixelPerfect, string inTextureName)
	{
		mTexture = inTexture;
	}

	/// <summary>
	/// The widget follows the mouse, this far from it, until it is detached.
	/// </summary>
	public void AttachToCursor(float inOffsetX, float inOffsetY)
	{
		mAttachedToCursor = true;
		mCursorOffset = new Vector2(inOffsetX, inOffsetY);
	}

	public void DetachFromCursor()
	{
		mAttachedToCursor = false;
	}

	void Update()
	{
		if (mAttachedToCursor)
			transform.position = new Vector3(Input.mousePosition.x - Screen.width / 2 + mCursorOffset.x, Input.mousePosition.y - Screen.height / 2 + mCursorOffset.y, transform.position.z);
	}
}
