using System;

/// <summary>
/// A text shown to the player; this build has one locale, so the text is its own translation.
/// </summary>
[Serializable]
public class LocaleString
{
	public string _Text;

	public LocaleString()
	{
	}

	public LocaleString(string inText)
	{
		_Text = inText;
	}

	public string GetLocalizedString()
	{
		return _Text;
	}
}
