// Stand-in for the web view plug-in: no page is shown. It keeps what it was given, and a page's
// message (CallFromJS, as the native side sends it) goes to the callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> mCallback;

	public string AdType { get; private set; }
	public string Guid { get; private set; }
	public bool Visible { get; private set; }
	public readonly List<string> Scripts = new List<string>();

	public void Init(string inAdType, string inGuid, Action<string> inCallback)
	{
		AdType = inAdType;
		Guid = inGuid;
		mCallback = inCallback;
	}

	public void SetVisibility(bool inVisible) { Visible = inVisible; }

	public void EvaluateJS(string inScript) { Scripts.Add(inScript); }

	public void CallFromJS(string inMessage)
	{
		if (mCallback != null) mCallback(inMessage);
	}
}
