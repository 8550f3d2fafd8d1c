using UnityEngine;

/// <summary>
/// The generic message dialog: a text and Yes, No, OK and Close buttons, each sending its message to
/// the message object.
/// </summary>
public class KAUIGenericDB : KAUI
{
	public GameObject _MessageObject;
	public string _YesMessage;
	public string _NoMessage;
	public string _OKMessage;
	public string _CloseMessage;

	bool mDestroyOnClick;

	public void SetText(string inText, bool inLocalize)
	{
		FindItem("TxtDialog").SetText(inText);
	}

	/// <summary>
	/// Exclusive with the default mask.
	/// </summary>
	public void SetExclusive()
	{
		SetExclusive(new Color(0.5f, 0.5f, 0.5f, 0.5f));
	}

	public void SetDestroyOnClick(bool inDestroyOnClick)
	{
		mDestroyOnClick = inDestroyOnClick;
	}

	public void SetButtonVisibility(bool inYes, bool inNo, bool inOK, bool inClose)
	{
		FindItem("YesBtn").SetVisibility(inYes);
		FindItem("NoBtn").SetVisibility(inNo);
		FindItem("OKBtn").SetVisibility(inOK);
		FindItem("CloseBtn").SetVisibility(inClose);
	}

	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);

		string message = null;
		switch (inWidget.name)
		{
			case "YesBtn": message = _YesMessage; break;
			case "NoBtn": message = _NoMessage; break;
			case "OKBtn": message = _OKMessage; break;
			case "CloseBtn": message = _CloseMessage; break;
		}

		if (_MessageObject != null && !string.IsNullOrEmpty(message))
			_MessageObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);

		if (mDestroyOnClick)
			Destroy(gameObject);
	}
}
