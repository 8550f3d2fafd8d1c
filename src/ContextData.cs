using System;

/// <summary>
/// A context menu action of an item, with the name it shows.
/// </summary>
[Serializable]
public class ContextData
{
	public string _Name;
	public LocaleString _DisplayName;
	public ContextDataUIType _UIType;
}
