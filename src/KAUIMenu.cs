using UnityEngine;

/// <summary>
/// A screen of choices: a click on a widget sends the click message, with the widget's name, to the
/// message object.
/// </summary>
public class KAUIMenu : KAUI
{
	public GameObject _MessageObject;
	public string _ClickMessage;

	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);
		_MessageObject.SendMessage(_ClickMessage, inWidget.name);
	}
}
