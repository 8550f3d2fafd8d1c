using UnityEngine;

/// <summary>
/// A UI widget that its screen (KAUI) finds by name; its text is what its label shows.
/// </summary>
public class KAWidget : KAMonoBase
{
	public string _Text = string.Empty;
	public float _ProgressLevel;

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
}
