using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	/// <summary>A screen that opened the store, recording the messages it is sent.</summary>
	public class Opener : MonoBehaviour
	{
		public List<string> _Messages = new List<string>();

		/// <summary>
		/// Unity's messaging finds this method by name, so renaming it stops the recording.
		/// </summary>
		void OnIAPStoreClosed() { _Messages.Add("OnIAPStoreClosed"); }
	}

	static Opener Open(RuntimePlatform inPlatform)
	{
		Scene.Load("Puzzle");
		EngineHost.Platform = inPlatform;
		new GameObject("PfIAPManager").AddComponent<IAPManager>();
		return new GameObject("PfUiToolbar").AddComponent<Opener>();
	}

	/// <summary>A web build whose membership page has been opened and has answered that nothing was bought.</summary>
	static Opener OpenMembershipPage()
	{
		Opener opener = Open(RuntimePlatform.WebGLPlayer);
		PurchaseManager.PurchaseInit("member-1", IAPStoreCategory.MEMBERSHIP, opener.gameObject);
		EngineHost.Frame();
		return opener;
	}

	/// <summary>
	/// The end message is sent by name to the PurchaseManager object. The id chooses which branch
	/// the tests below follow.
	/// </summary>
	static void EndMembership(int inSubscriptionID) { GameObject.Find("PurchaseManager").SendMessage("EndMembershipPurchase", inSubscriptionID); }

	[Fact]
	public void InitPurchaseOpensTheStoreHereAndOnAMobileBuildWithNoStoreShowsItIsUnavailable()
	{
		Opener opener = Open(RuntimePlatform.LinuxPlayer);
		Assert.True(PurchaseManager.InitPurchase(IAPStoreCategory.GEMS, opener.gameObject));
		EngineHost.Frame();
		Assert.Equal(IAPStoreCategory.GEMS, Scene.Find<KAUIIAPStore>("PfUiIAPStore(Clone)")._IAPStoreCategory);
		Assert.True(Ui.Press("BtnBuy"));
		Assert.Equal("The purchase was not completed.", GameObject.Find("TxtStatus").GetComponent<KAWidget>()._Text);
		Assert.True(Ui.Press("BtnClose"));
		Assert.Equal(new[] { "OnIAPStoreClosed" }, opener._Messages);
		Assert.Null(GameObject.Find("PfUiIAPStore(Clone)"));

		opener = Open(RuntimePlatform.Android);
		PurchaseManager.SetMembershipEventHandler(id => {});
		// With no store on Android, InitPurchase returns false and clears the membership handler
		// that was set.
		Assert.False(PurchaseManager.InitPurchase(IAPStoreCategory.GEMS, opener.gameObject));
		Assert.Null(PurchaseManager.mMembershipEventCallback);
		Assert.Equal(IAPManager.pInstance._StoreUnavailableText._Text, GameObject.Find("TxtDialog").GetComponent<KAWidget>()._Text);
		Assert.True(Ui.Press("OKBtn"));
		Assert.Equal(new[] { "OnIAPStoreClosed" }, opener._Messages);
		// OK closes the dialog and still sends OnIAPStoreClosed exactly once.
		Assert.Null(GameObject.Find("Message"));
	}

	[Fact]
	public void PurchaseInitHandsOffToTheStandaloneStoreHereAndOpensThePageOnAWebBuild()
	{
		Opener opener = Open(RuntimePlatform.LinuxPlayer);
		PurchaseManager.PurchaseInit("gems-100", IAPStoreCategory.GEMS, opener.gameObject);
		EngineHost.Frame();
		Assert.Equal(new[] { "OnIAPStoreClosed" }, opener._Messages);
		Assert.Null(GameObject.Find("PfUiIAPStoreStandalone(Clone)"));
		// On a desktop build the standalone store closes at once, and the PurchaseManager object
		// is gone after one frame.
		Assert.Null(GameObject.Find("PurchaseManager"));

		opener = Open(RuntimePlatform.WebGLPlayer);
		GameServer.AddGems(50);
		PurchaseManager.PurchaseInit("gems-100", IAPStoreCategory.GEMS, opener.gameObject);
		// While the web page is open, audio is muted and full screen is left. The next frame
		// restores the volume and refreshes money to the 50 gems.
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Screen.fullScreen);
		Assert.Empty(opener._Messages);
		EngineHost.Frame();
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(50, Money.pCashCurrency);
		Assert.Equal(new[] { "OnIAPStoreClosed" }, opener._Messages);
	}

	[Fact]
	public void ABoughtMembershipWaitsForTheAccountReloadThenCallsEachHandlerOnce()
	{
		Opener opener = OpenMembershipPage();
		new GameObject("PfUiJoystick").AddComponent<UiJoystick>();
		List<int> calls = new List<int>();
		PurchaseManager.SetMembershipEventHandler(id => calls.Add(id));
		PurchaseManager.SetMembershipEventHandler(id => calls.Add(id * 10));

		EndMembership(1);
		Assert.True(SubscriptionInfo._MembershipPurchased);
		Assert.Equal("Loading", KAUICursorManager.pCursorName);
		Assert.False(AvAvatar.pInputEnabled);
		EngineHost.Frame();
		// One frame is not enough for the account reload, so no handler has run yet.
		Assert.Empty(calls);
		EngineHost.Frames(3);
		// Each handler runs once, in the order it was set: 1, then 1 * 10.
		Assert.Equal(new[] { 1, 10 }, calls);
		Assert.Equal("Arrow", KAUICursorManager.pCursorName);
		Assert.True(AvAvatar.pInputEnabled);
		Assert.Equal(2, opener._Messages.Count);
		Assert.False(SubscriptionInfo.pIsMember);

		EndMembership(1);
		EngineHost.Frames(4);
		// A second end with the same id calls nothing, because the handlers were used up by the
		// first.
		Assert.Equal(new[] { 1, 10 }, calls);
	}

	[Fact]
	public void MoneyIsRefreshedForAPositiveIdAndAnotherIdExitsAtOnce()
	{
		OpenMembershipPage();
		int before = Money.pCashCurrency;
		List<int> calls = new List<int>();
		PurchaseManager.SetMembershipEventHandler(id => calls.Add(id));
		GameServer.AddGems(30);
		EndMembership(0);
		// Id 0 calls the handler at once and leaves the money unrefreshed.
		Assert.Equal(before, Money.pCashCurrency);
		Assert.Equal(new[] { 0 }, calls);
		// The handler is set again because the call for id 0 used it up.
		PurchaseManager.SetMembershipEventHandler(id => calls.Add(id));
		EndMembership(2);
		Assert.Equal(30, Money.pCashCurrency);
		Assert.Equal(new[] { 0, 2 }, calls);
	}

	[Fact]
	public void InputIsReEnabledOnlyWhenThePurchaseDisabledIt()
	{
		Opener opener = OpenMembershipPage();
		AvAvatar.EnableAllInputs(false);
		EndMembership(1);
		EngineHost.Frames(4);
		Assert.Equal(2, opener._Messages.Count);
		// Input was disabled before the purchase, so the purchase leaves it disabled. The next
		// line restores it for later tests.
		Assert.False(AvAvatar.pInputEnabled);
		AvAvatar.EnableAllInputs(true);
	}
}
