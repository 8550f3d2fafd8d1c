using UnityEngine;

/// <summary>
/// A UI widget that its screen (KAUI) finds by name; its text is what its label shows.
/// </summary>
public class KAWidget : KAMonoBase
{
	public string _Text = string.Empty;

	public virtual void SetText(string inText)
	{
		_Text = inText;
	}

	public virtual void SetVisibility(bool inVisible)
	{
		gameObject.SetActive(inVisible);
	}
}
