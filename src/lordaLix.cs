/*
 * Shows an ad web view and links its page to Unity: init creates, sets up and shows the view,
 * destroy removes the view component, and xClose goes back to the first scene. Call init before
 * destroy, since destroy uses the field init sets.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class lordaLix : MonoBehaviour
{
	public WebViewObject	webViewObject;
	public virtual void init(object adType,object guid)
	{
		webViewObject = ((WebViewObject)new GameObject("WebViewObject").AddComponent("WebViewObject"));
		// Both arguments are coerced to strings, and messages the page sends back are only logged.
		webViewObject.Init(((string)(RuntimeServices.Coerce(adType, typeof(string)))),((string)(RuntimeServices.Coerce(guid, typeof(string)))),(msg) => {
			Debug.Log("CallFromJS[" + msg + "]");
		});
		webViewObject.SetVisibility(true);
		{
			RuntimePlatform platform = Application.platform;
			// On macOS and iOS, the page gets a window.Unity.call that signals by briefly adding
			// an iframe whose src uses the unity: scheme.
			if (platform == RuntimePlatform.OSXEditor || 
			    platform == RuntimePlatform.OSXPlayer || 
			    platform == RuntimePlatform.IPhonePlayer)
			{
				webViewObject.EvaluateJS("window.addEventListener('load', function() {" +
					"\twindow.Unity = {" +
					"\t\tcall:function(msg) {" +
					"\t\t\tvar iframe = document.createElement('IFRAME');" +
					"\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
					"\t\t\tdocument.documentElement.appendChild(iframe);" +
					"\t\t\tiframe.parentNode.removeChild(iframe);" +
					"\t\t\tiframe = null;" +
					"\t\t}" +
					"\t}" +
					"}, false);");
			}
		}
		// This runs on every platform, so each click on the loaded page calls
		// Unity.call('clicked').
		webViewObject.EvaluateJS("window.addEventListener('load', function() {" +
			"\twindow.addEventListener('click', function() {" +
			"\t\tUnity.call('clicked');" +
			"\t}, false);" +
			"}, false);");
	}
	public virtual void destroy()
	{
		UnityEngine.Object.Destroy(webViewObject);
	}
	public virtual void xClose()
	{
		Application.LoadLevel(0);
	}
	public virtual void Main()
	{
	}
	public lordaLix()
	{
	}
}
