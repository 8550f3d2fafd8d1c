/*
 * Tests two service components added at run time in the Battle scene. The first test checks that
 * KAOpenBack hands the Android live code to the shared OpenBack instance, and that a component
 * with no codes leaves the code alone. The second follows a lordaLix web view through its life:
 * init, a page message, destroy, and xClose returning to Battle.
 */
using OpenBackUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void OpenBackGetsTheAndroidLiveCodeAndAnEmptyCodeIsSkipped()
	{
		Scene.Load("Battle");
		KAOpenBack openBack = new GameObject("OpenBack").AddComponent<KAOpenBack>();
		openBack._AndroidLive = "live-code";
		openBack._IOSLive = "ios-code";
		EngineHost.Frame();
		Assert.Equal("live-code", OpenBack.SharedInstance.AppCode);

		new GameObject("OpenBackEmpty").AddComponent<KAOpenBack>();
		EngineHost.Frame();
		// The second component has no codes set, so the shared app code keeps its earlier value.
		Assert.Equal("live-code", OpenBack.SharedInstance.AppCode);
	}

	[Fact]
	public void TheWebViewAdOpensLogsPageMessagesAndClosesBackToTheFirstScene()
	{
		Scene.Load("Battle");
		lordaLix ad = new GameObject("Ad").AddComponent<lordaLix>();
		ad.init("banner", 42);
		WebViewObject view = ad.webViewObject;
		Assert.Equal("WebViewObject", view.name);
		// The integer id passed to init becomes the view's Guid as text.
		Assert.Equal("42", view.Guid);
		Assert.True(view.Visible);
		Assert.Single(view.Scripts);
		view.CallFromJS("clicked");
		Assert.Contains("CallFromJS[clicked]", EngineHost.Log);

		ad.destroy();
		EngineHost.Frame();
		// Unity's overloaded equality reports the destroyed view as null once the frame has run.
		Assert.True(view == null);
		ad.xClose();
		EngineHost.Frame();
		Assert.Equal("Battle", SceneManager.GetActiveScene().name);
	}
}
