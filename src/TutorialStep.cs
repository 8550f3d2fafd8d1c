using System;

/// <summary>
/// A tutorial step: its text, and the game event it waits for before moving on (none: it waits for
/// Next).
/// </summary>
[Serializable]
public class TutorialStep
{
	public string _Name;
	public string _Text;
	public string _WaitForEvent;
}
