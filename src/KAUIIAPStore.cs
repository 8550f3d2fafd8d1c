using UnityEngine;

/// <summary>
/// The store screen for one category. A purchase goes through the billing service; closing the store
/// tells the message object.
/// </summary>
public class KAUIIAPStore : KAUI
{
	public IAPStoreCategory _IAPStoreCategory;
	public GameObject _MessageObject;

	void Start()
	{
		FindItem("TxtTitle").SetText(_IAPStoreCategory.ToString());
	}

	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);

		if (inWidget.name == "BtnBuy")
		{
			BillingStore.Purchase(_IAPStoreCategory.ToString(), OnPurchaseDone);
		}
		else if (inWidget.name == "BtnClose")
		{
			if (_MessageObject != null)
				_MessageObject.SendMessage("OnIAPStoreClosed", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}

	void OnPurchaseDone(bool inPaid)
	{
		if (inPaid)
			Money.UpdateMoneyFromServer();
		FindItem("TxtStatus").SetText(inPaid ? "Thank you for your purchase!" : "The purchase was not completed.");
	}
}
